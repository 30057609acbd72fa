using UnityEngine;

/// <summary>
/// A statue of a top-ranked player in the playground: it keeps the rank and shows the player's
/// name on the label under it, if the statue has one.
/// </summary>
public class RankingStatue : MonoBehaviour
{
    public int mRank;
    public string mName;

    public void Init(int rank, string name)
    {
        mRank = rank;
        mName = name;
        UILabel label = GetComponentInChildren<UILabel>();
        if (label != null)
        {
            label.text = name;
        }
    }
}
