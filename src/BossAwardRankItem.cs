/*
 * A row of flip cards that play a flip without any server exchange. Init activates the row and
 * wires every card in m_fanpai to OnFanPaiClick. The click starts FanPaiAnimation, which turns the
 * card to face -Z over 0.3 s. It then turns the card back toward +Z and removes the cover.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Configs;
using LitJson;
using RENNOTIA;

public class BossAwardRankItem : BaseDragChild
{
    [SerializeField]
    public UILabel m_Labelname;
    [SerializeField]
    public UILabel m_Labellevel;
    [SerializeField]
    public UISprite m_Spritequality;
    [SerializeField]
    public UISprite m_icon;

    #region MyRegion
    [SerializeField]
    public UIGrid m_grid;
    [SerializeField]
    public AwardFanPaiItem[] m_fanpai;
    #endregion
    
    
    public override void Init(object data)
    {
        gameObject.SetActive(true);
        for(int i=0;i<m_fanpai.Length;i++)
            UIEventListener.Get(m_fanpai[i].gameObject).onClick = OnFanPaiClick;
    }


    public void OnFanPaiClick(GameObject cardObj)
    {
        StartCoroutine(FanPaiAnimation(cardObj));
    }

    IEnumerator FanPaiAnimation(GameObject cardObj)
    {
        AwardFanPaiItem fanpaiItem = cardObj.GetComponent<AwardFanPaiItem>();
        TweenRotation.Begin(cardObj, 0.3f, Quaternion.LookRotation(new Vector3(0f, 0f, -1f)));
        yield return new WaitForSeconds(0.3f);
        TweenRotation.Begin(cardObj, 0.3f, Quaternion.LookRotation(new Vector3(0f, 0f, 1f)));
        // The shield is hidden 0.15 s into the 0.3 s return turn, halfway through rather than at
        // its end.
        yield return new WaitForSeconds(0.15f);
        fanpaiItem.m_spriteShield.gameObject.SetActive(false);
    }


}
