/*
 * Result panel shown after a boss fight. UpdatePanel or UpdateGuildBossPanel fill the honor
 * reward, boss HP slider, damage percentage and damage total from the boss data managers, and the
 * continue button closes the result UI and quits the game. Each time the panel is enabled, clicks
 * are ignored for half a second.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using RENNOTIA;

public class WorldBossResult : MonoBehaviour
{
    #region ui
    public UILabel JinduLabel;
    public UILabel ShangHaiLabel;
    public UILabel RongyuLabel;
    public UISlider BloodSliderBar;
    public UILabel SliderLabel;
    public GameObject ContinueBtn;
    #endregion

    bool EnableClick;

    void Start ()
    {

        UIEventListener.Get ( ContinueBtn ).onClick = OnBtnOk;
    }

    void OnEnable ()
    {
        EnableClick = false;

        // Restarted on every enable, so each showing begins with a 0.5 second window in which
        // OnBtnOk does nothing.
        StartCoroutine ( EnableClickForTime () );
    }

    IEnumerator EnableClickForTime ()
    {

        yield return new WaitForSeconds ( 0.5f );

        EnableClick = true;

    }

    public void UpdatePanel ( MsgData_sSynFuBenResultAndLevelChange data )
    {
        // The honor label is left unchanged when the award has no item with id 6639.
        MsgData_stFuBenAwardItem awad = data.award.item.FirstOrDefault ( C => C.itemid == 6639 );

        if ( awad != null )
        {
            CommonTools.SetText ( RongyuLabel, awad.count );
        }

        BloodSliderBar.value = WorldBossDataMGr.Instance.GetNewBossSliderValue ();

        // Shows the raw slider value times 100 with no number formatting, unlike the distance
        // label.
        CommonTools.SetText ( SliderLabel, string.Format ( "{0}%", BloodSliderBar.value * 100 ) );

        CommonTools.SetText ( JinduLabel, WorldBossDataMGr.Instance.GetBossSliderDistanceValue () );

        CommonTools.SetText ( ShangHaiLabel, WorldBossDataMGr.Instance.DamageInt.Get () );
    }

    public void UpdateGuildBossPanel ( MsgData_sSynFuBenResultAndLevelChange data )
    {
        MsgData_stFuBenAwardItem awad = data.award.item.FirstOrDefault ( C => C.itemid == 6639 );

        if ( awad != null )
        {
            CommonTools.SetText ( RongyuLabel, awad.count );
        }

        BloodSliderBar.value = GuildDataMgr.Instance.GetNewBossSliderValue ();

        CommonTools.SetText ( SliderLabel, string.Format ( "{0}%", BloodSliderBar.value * 100 ) );

        CommonTools.SetText ( JinduLabel, GuildDataMgr.Instance.GetBossSliderDistanceValue () );

        // The damage total still comes from the world-boss manager, while the slider values come
        // from the guild manager.
        CommonTools.SetText ( ShangHaiLabel, WorldBossDataMGr.Instance.DamageInt.Get () );
    }

    void OnBtnOk ( GameObject go )
    {
        if ( !EnableClick )
            return;


        gameObject.SetActive ( false );

        FrameManager.FM.DestroyUIByName ( "StageResult/PanelResult1" );


        GameMgr.QuitGame ();


    }



}
