/*
 * Fills a text row for one wing skill slot. It shows the slot number counted from 1, plus a name
 * and description chosen by the same three cases as the slot icons: locked, empty, or holding a
 * skill.
 */
using UnityEngine;

public class WSPSkillItem : MonoBehaviour
{
    public UILabel mSkillIndex;
    public UILabel mSkillName;
    public UILabel mSkillDesc;

    public void UpdateData(int wingID, int index, bool isOpen, ulong skillID)
    {
        mSkillIndex.text = string.Format("技能槽{0}", index + 1);

        if (!isOpen)
        {
            Configs.Wing wDesc = null;
            // For a locked slot, walks forward from the next wing id to the first record whose
            // skillnum reaches index + 1, then names that record as the one that unlocks the slot.
            // Running off the table shows a fixed not-open text.
            int wLevel = wingID + 1;
            while (true)
            {
                wDesc = Configs.CsvLoader.GetRecordWing(wLevel);
                if (wDesc == null)
                {
                    break;
                }

                if (wDesc.skillnum >= index + 1)
                {
                    break;
                }
                ++wLevel;
            }

            if(wDesc == null)
            {
                mSkillName.text = "未开启";
            }
            else
            {
                mSkillName.text = string.Format("进阶到{0}后开启", wDesc.name);
            }
            mSkillDesc.text = string.Empty;
        }
        else
        {
            if (skillID == 0)
            {
                mSkillName.text = "未装备";
                mSkillDesc.text = string.Empty;
            }
            else
            {
                RENNOTIA.ItemDataInfo item = RENNOTIA.BagMgr.Instance.GetItemByIndex(skillID);
                if (item != null)
                {
                    Configs.SkillDesc sDesc = Configs.CsvLoader.GetRecordSkillDesc(item.ItemEquipAttr.mRefineExp);
                    if (sDesc != null)
                    {
                        mSkillName.text = sDesc.name;
                        mSkillDesc.text = sDesc.desc;
                        // The early return keeps the found skill's text; a missing item or record
                        // falls through and blanks both labels.
                        return;
                    }
                }
                mSkillName.text = string.Empty;
                mSkillDesc.text = string.Empty;
            }
        }
    }
}
