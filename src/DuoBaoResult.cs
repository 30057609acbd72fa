/*
 * Plays a UI sound whenever the result view is enabled. Its return button hides the view and then
 * calls GameMgr.QuitGame.
 */
using UnityEngine;
using RENNOTIA;

public class DuoBaoResult : MonoBehaviour 
{
    public UIButton m_ButtonReturn;
    public GameObject m_FailBox;
    public GameObject m_WinBox;
    public UILabel m_LabelMainAward;
    public UILabel m_LabelSubAward;
    public FanPai m_FanPai;

	void Start () 
	{
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
	}

    void OnEnable()
    {
        CoreEntry.gAudioMgr.PlayUISound(300037);
    }

	void Update () 
	{
	
	}

    private void OnReturnClick(GameObject obj) 
	{
        this.gameObject.SetActive(false);
        GameMgr.QuitGame();
    }
}
