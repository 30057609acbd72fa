/*
 * Builds a scrollable list of nine breakthrough talents for the current card, with unlocked
 * entries in bright colours and locked ones greyed. Data arrives through OnRefreshData, which
 * stores the card and redraws only while the object is active. OnEnable replays the stored card,
 * so data set while the tab was hidden appears once it is shown.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class CIDTianFu : CIDToggleBase {

    public UIGrid m_grid;
    public UIScrollView m_scroll;

    private string prefabPath = "UI/Prefabs/CardInfo/CardInfoDetail/TianFuItem";
       /// <summary>
       /// Both arrays are sized to match the nine rows that loadItemList creates, and each rebuild
       /// overwrites them.
       /// </summary>
       public UILabel[] m_names = new UILabel[9];
    public UILabel[] m_desc = new UILabel[9];

    // Use this for initialization
    void Start() {
        
    }

	void OnEnable () {
		if(CardAttr != null)
        {
            this.OnRefreshData(CardAttr);
		}
    }

    void OnDisable()
    {

    }

    void DelayRefreshExp()
    {
        this.OnRefreshData(CardAttr);
    }

    public override void OnRefreshData(BaseAttr attr)
    {
        // The cast yields null for any BaseAttr that is not a PlayerAttr, and OnEnable then skips
        // redrawing.
        CardAttr = attr as PlayerAttr;
		if(!this.gameObject.activeSelf)
		{
			return ;
		}
		LogMgr.UnityLog (" CUUplevel   OnRefreshData");
		loadItemList ();
    }

    void loadItemList()
    {
        int great =  CardAttr.TuPoLevel;
        // Existing rows are cleared first so that repeated refreshes do not stack duplicate rows.
        m_grid.DestroyAll();
        GameObject prefab = CoreEntry.gResLoader.Load(prefabPath, 0, string.Empty, true) as GameObject;
        Vector2 vec = prefab.GetComponent<UIWidget>().localSize;
        vec.y = vec.y;
        m_grid.cellHeight = vec.y;
        m_grid.cellWidth = vec.x;
        for (int i = 0; i < 9; i++)
        {
            var go = GameObject.Instantiate(prefab) as GameObject;
            NGUITools.SetChild(m_grid.gameObject, go);
            go.SetActive(true);
            m_names[i] = go.transform.Find("name").GetComponent<UILabel>();
            m_desc[i] = go.transform.Find("desc").GetComponent<UILabel>();


            CardBreakthrough cardInfo = CardMgr.Instance.getCardBreakthrough( CardAttr.CardRecord.cardJob , i + 1 );
            CardBreakthroughSpecial special = CardMgr.Instance.getCardBreakthroughSpecial(CardAttr.ResID , i+1);
			string color = string.Empty;
			// Row i stands for breakthrough level i + 1. With TuPoLevel 3, rows 0 to 2 get the
			// bright prefixes and rows 3 to 8 get the grey prefix.
			if(great >= i + 1)
			{
                m_names[i].text = "[ffe266]" + special.name;
                m_desc[i].text = "[aeccff]" +  special.desc + string.Format("(突破+{0}) 激活",  i+1 );

            }
            else
            {
                color = "[6983b0]";   
                m_names[i].text = color +  special.name ;
                m_desc[i].text = color + special.desc + string.Format("(突破+{0}) 激活" , i + 1);
            }
		}
		// The grid is laid out before the scroll view resets, so the scroll position reflects the
		// final grid.
		m_grid.Reposition ();
        m_scroll.ResetPosition();
    }


}
