/*
 * Shows the full award table in a pop-up whose background pops in with a scale animation each time
 * the GameObject is enabled. Once that animation ends, it builds one row per record of the
 * "Nanmanruqin" table, each with a level-range label and a child grid of item icons. The return
 * button clears the rows, shrinks the background and then deactivates the GameObject, so the next
 * enable rebuilds everything from the table. Both animations run as coroutines on this component
 * in fixed 0.1 second steps.
 */
using UnityEngine;
using System.Collections;

public class NanManAllAwardPanel : MonoBehaviour
{
    public GameObject m_SmallBG = null;
    public UIGrid m_GridAllAward = null;

    public delegate void VoidDelegate(GameObject go);
    public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        // Starts at one tenth size so the pop-in grows from almost nothing; Z stays at 1 so the
        // widget is not flattened.
        obj.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
        StartCoroutine(TweenAnimationShow(obj, finishCallback));
    }

    /// <summary>
    /// Runs three 0.1 second tweens to 1.1, then 0.9, then 1.0, giving an overshoot-and-settle
    /// bounce of about 0.3 seconds before the callback fires.
    /// </summary>
    IEnumerator TweenAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        TweenScale.Begin(obj, 0.1f, new Vector3(1.1f, 1.1f, 1.0f));
        yield return new WaitForSeconds(0.1f);
        TweenScale.Begin(obj, 0.1f, new Vector3(0.9f, 0.9f, 1.0f));
        yield return new WaitForSeconds(0.1f);
        TweenScale.Begin(obj, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
        yield return new WaitForSeconds(0.1f);
        if (finishCallback != null)
        {
            finishCallback(obj);
        }
    }

    public void StartTweenScaleHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        StartCoroutine(TweenAnimationHide(obj, finishCallback));
    }

    IEnumerator TweenAnimationHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        // Shrinks from whatever scale the object has now back to one tenth, then calls the
        // callback after one 0.1 second step.
        TweenScale.Begin(obj, 0.1f, new Vector3(0.1f, 0.1f, 1.0f));
        yield return new WaitForSeconds(0.1f);
        if (finishCallback != null)
        {
            finishCallback(obj);
        }
    }

    private void OnEnable()
    {
        // Clears rows left from an earlier opening; new rows are only built after the show
        // animation finishes.
        m_GridAllAward.DestroyAll();
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
    }
    void OnShowFinish(GameObject obj)
    {
        CsvTable tb = CsvMgr.Instance.getTable("Nanmanruqin");
        // Requests record ids 1 through Count inclusive, so with 3 table rows it loads ids 1, 2
        // and 3.
        for (int i = 1; i < tb.Count + 1; ++i)
        {
            Configs.Nanmanruqin record = Configs.CsvLoader.GetRecordNanmanruqin(i);
            GameObject itemObj = NGUITools.AddChild(m_GridAllAward.gameObject, (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/NanMan/NanManAllAwardItem", typeof(GameObject)));
            NanManAllAwardItem item = itemObj.GetComponent<NanManAllAwardItem>();
            // A record with levelmin 10 and levelmax 19 shows "10-19".
            item.m_LabelLevel.text = record.levelmin + "-" + record.levelmax;
            item.m_GridAward.DestroyAll();
            // itemid and itemcnt are read in parallel by k; an id with no ItemDesc is skipped, so
            // that row shows fewer icons.
            for (int k = 0; k < record.itemid.Length; ++k)
            {
                Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(record.itemid[k]);
                if (itemDesc != null)
                {
                    GameObject goItem = NGUITools.AddChild(item.m_GridAward.gameObject, (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem", typeof(GameObject)));
                    CommonItem commonItem = goItem.GetComponent<CommonItem>();
                    RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref commonItem.m_SpriteIcon, itemDesc.itemIcon);
                    commonItem.m_SpriteQuality.spriteName = itemDesc.itemQuality.ToString();
                    // The hit marker is hidden because this list only displays rewards.
                    commonItem.m_SpriteHit.gameObject.SetActive(false);
                    commonItem.m_LabelNumber.text = record.itemcnt[k].ToString();
                    commonItem.m_LabelName.text = RENNOTIA.ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + itemDesc.itemName;
                    commonItem.m_Id = itemDesc.itemID;
                }
            }
            // Asks the row's grid to lay out its newly added icons.
            item.m_GridAward.repositionNow = true;
        }
        // Lays out the outer grid once, after every row has been added.
        m_GridAllAward.repositionNow = true;
    }

    private void OnDisable()
    {
    }

    public void OnReturnClick()
    {
        // Empties the list before shrinking so the background closes without rows.
        m_GridAllAward.DestroyAll();
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }
    void OnHideFinish(GameObject obj)
    {
        // Deactivating leads to OnEnable on the next activation, which rebuilds the list.
        this.gameObject.SetActive(false);
    }
}
