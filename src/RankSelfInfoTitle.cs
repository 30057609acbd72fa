/*
 * Header showing the local player's own entry for the selected ranking. ShowRankData first
 * switches which labels are visible for the rank type, then writes the ranking, combat power,
 * total stars or guild name into them. Rank types the switch does not list keep their previous
 * text.
 */
using UnityEngine;
using RENNOTIA;

public class RankSelfInfoTitle : MonoBehaviour
{
    UILabel mRankLabel;
    UILabel mForceLabel;
    UILabel mStarLabel;

    void Awake()
    {
        mRankLabel = transform.FindChild("Label_Left").GetComponent<UILabel>();
        mForceLabel = transform.FindChild("Label_Right").GetComponent<UILabel>();
        mStarLabel = transform.FindChild("Label_Star").GetComponent<UILabel>();
          
    }

    /// <summary>
    /// Clears the rank and power text each time the header is enabled. The star label keeps its
    /// value until the next star ranking.
    /// </summary>
    void OnEnable()
    {
        mRankLabel.SetText(string.Empty);
        mForceLabel.SetText(string.Empty);
    }

    public void ShowRankData(RankType type, mRankData data)
    {
        SwithComponentActive(type);

        switch (type)
        {
            case RankType.mTeamForceRank:{
                // Power comes from CardMgr, not from the rank data.
                mRankLabel.SetText("我的排名:   " + data.nMyRanking);
                mForceLabel.SetText("战力:" + CardMgr.Instance.getFightPower());
                break;
            }
            case RankType.mPassLevelStarRank:
                {
                    mRankLabel.SetText("我的排名:   " + data.nMyRanking);

                    // The star total is computed locally from cleared instance stars, not taken
                    // from the rank data.
                    int nAllStar = FbPassMgr.Instance.GetAllCommonFbPassStar();
                    mStarLabel.SetText(nAllStar.ToString());
                    break;
                }
            case RankType.mPvPRank:
                {
                    mRankLabel.SetText("我的排名:   " + data.nMyRanking);
                    mForceLabel.SetText(string.Empty);
                    break;
                }
            // The guild label appears when both the guild id is set and guild info is present.
            case RankType.mArmyGroupOffer:
                {
                    // 如果还没有军团，那就用策划要求的格式是用他　
                    if (MainRole.Instance.guildid != 0 && GuildDataMgr.Instance.GuildInfo != null)
                        mRankLabel.SetText("我的军团:   " + GuildDataMgr.Instance.GuildInfo.guildname);
                    else
                        mRankLabel.SetText("我的军团:   未加入");
                    // A ranking of 0 means the player is not on the board, so the unranked text is
                    // shown instead.
                    mForceLabel.SetText( (data.nMyRanking != 0) ? ("我的排名：" + data.nMyRanking) : "未入榜");
                    break;
                }
            case RankType.PvpRongYuAwardRank:
                {
                    mRankLabel.SetText((data.nMyRanking != 0) ? ("我的排名：" + data.nMyRanking) : "未入榜");
                } 
                break;
                
                // SwithComponentActive also hides the power label for this type, so clearing it
                // here only matters when it is shown again.
                case RankType.mConquerTheWorld:
                {
                   mRankLabel.SetText((data.nMyRanking != 0) ? ("我的排名：" + data.nMyRanking) : "未入榜");
                    mForceLabel.SetText(string.Empty);
                }
                break;
        }
    }

    void SwithComponentActive(RankType type)
    {
        GameObject tab = mForceLabel.gameObject;
        // The power label is visible for three types only, and the star label only for the star
        // ranking. Each call sets both, whatever type came before.
        tab.SetActive(type == RankType.mTeamForceRank ||
            type == RankType.mPvPRank ||
            type == RankType.mArmyGroupOffer);//策划需求，军团珍宝榜跟组队最强榜在右上角都显示个排名
        mStarLabel.gameObject.SetActive(type == RankType.mPassLevelStarRank);
    }
}
