 /*
  * Fills a result panel after an equipment level-up. The caller sets the static mIndex, mOldLevel
  * and mNewLevel and then calls SetUpSuccessInfo. That method writes the old level and the gain
  * into two text lists, then appends attribute text built from two copies of the item that differ
  * only in level.
  */
 using UnityEngine;
 using RENNOTIA;
 
 public class EquipUpSuccessPanel : PanelBase
{
     public static ulong mIndex;
     public static int mOldLevel;
     public static int mNewLevel;

 
     public UITextList mAttrList;
     public UITextList mChangeAttrList;
     


     void Start () {
 	}

     void OnEnable()
     {
     }

     public void SetUpSuccessInfo()
     {
         // A missing bag item logs an error and leaves both lists as they were.
         ItemDataInfo info = BagMgr.Instance.GetItemByIndex(mIndex);
         if (info == null)
         {
             LogMgr.UnityError("检查升级物品");
             return;
         }

         
             mAttrList.Clear();
             mChangeAttrList.Clear();
             mAttrList.Add("Lv." + mOldLevel.ToString() + "\n");
             // For example, old level 10 and new level 13 give "Lv.10" and "+3".
             mChangeAttrList.Add("+"+(mNewLevel - mOldLevel).ToString()+"\n");
        

         ItemDataInfo oldIteminfo = new ItemDataInfo();
         oldIteminfo.ItemConfig = info.ItemConfig;
         oldIteminfo.ItemEquipAttr.mLevel = info.ItemEquipAttr.mLevel;
         oldIteminfo.ItemEquipAttr.mRoleID = info.ItemEquipAttr.mRoleID;
         oldIteminfo.ItemEquipAttr.mStarLevel = info.ItemEquipAttr.mStarLevel;
         // Level is assigned twice and this later assignment wins, so the copy carries mOldLevel
         // rather than the bag item's own level.
         oldIteminfo.ItemEquipAttr.mLevel = mOldLevel;
         
         ItemDataInfo newIteminfo = new ItemDataInfo();
         newIteminfo.ItemConfig = info.ItemConfig;
         newIteminfo.ItemEquipAttr.mLevel = info.ItemEquipAttr.mLevel;
         newIteminfo.ItemEquipAttr.mRoleID = info.ItemEquipAttr.mRoleID;
         newIteminfo.ItemEquipAttr.mStarLevel = info.ItemEquipAttr.mStarLevel;
         newIteminfo.ItemEquipAttr.mLevel = mNewLevel;

         // Element 0 of the result goes to the attribute list and element 1 to the change list.
         string[] infoString = oldIteminfo.MakeAttrStringStyle3(newIteminfo);

         mAttrList.Add(infoString[0]);
         mChangeAttrList.Add(infoString[1]);
        
     }

     public void OnReturn()
     {
         this.gameObject.SetActive(false);
     }
}
