/*
 * Attaches one wing model to the object this component sits on. ShowWing resolves an item's wing
 * config, swaps the previous wing for a new instance, scales it and moves it to a fixed layer.
 * OnDestroy removes the wing along with its owner, and GetChildTransform searches the owner's
 * hierarchy by name.
 */
using UnityEngine;

/// <summary>
/// 接受实体上面的翅膀显示
/// </summary>
public class ActorWing : MonoBehaviour {
    //翅膀
    private GameObject mWingObj = null;
    public ActorWing()
    {

    }
    /// <summary>
    /// 扩展翅膀显示功能
    /// </summary>
    /// <param name="wingGuid"></param>
    public void ShowWing(ulong wingGuid)
    {
        RENNOTIA.ItemDataInfo wingInfo = RENNOTIA.BagMgr.Instance.GetItemByIndex(wingGuid);
        Configs.Wing wing = null;
        
        if (wingInfo != null)
        {
            // The config key is category times 1000 plus equip level, e.g. category 3 at level 5
            // gives 3005. If the item or the record is missing, the current wing is left in place.
            wing = Configs.CsvLoader.GetRecordWing(wingInfo.SmallCategory * 1000 + wingInfo.ItemEquipAttr.mLevel);
        }
        if (wing != null)
        {
            if (mWingObj != null)
            {
                GameObject.DestroyObject(mWingObj);
            }
            mWingObj = CommonTools.LoadResouce<GameObject>(wing.show);
            if (mWingObj != null) 
            {
                Transform root = this.transform;
                if (root == null)
                {
                    root = transform;
                }
                // AddChild instantiates the loaded prefab under root, so from here the field holds
                // the scene copy, not the asset.
                mWingObj = NGUITools.AddChild(root.gameObject, mWingObj);
                mWingObj.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
            }
        }

        //改变翅膀的层级
        if (mWingObj != null)
        {
            Transform[] tsfArray = mWingObj.transform.GetComponentsInChildren<Transform>();
            foreach (Transform temp in tsfArray)
            {
                temp.gameObject.layer = 22;
            }

           
        }
        
    }

    void OnDestroy()
    {
        if (mWingObj != null)
        {
            GameObject.DestroyObject(mWingObj);
        }
    }

    /// <summary>
    /// 返回指定名字的Transform
    /// </summary>
    /// <param name="transformName"></param>
    /// <returns></returns>
    public Transform GetChildTransform(string transformName)
    {
        // Only active objects are returned, the owner included, and the first name match in
        // hierarchy order wins.
        Transform[] children = this.gameObject.GetComponentsInChildren<Transform>();
        for (int k = 0; k < children.Length; k++)
        {
            if (children[k].name.Equals(transformName)) 
            {
                return children[k];
            }
        }
        return null;
    }
}
