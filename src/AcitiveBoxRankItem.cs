/*
 * Renders one reward tier row of the box ranking list. Init, called with a rank config, writes the
 * rank or rank range label and rebuilds the award grid. AddItem adds one icon per non-zero item,
 * loading the item prefab, scaling it to 0.7 and setting its icon, count and quality frame from
 * the item description table.
 */
using UnityEngine;
using RENNOTIA;
using Configs;


	public class AcitiveBoxRankItem : BaseDragChild
	{	

		public UILabel  m_rankLabel;		
		public UIGrid	m_AwardGrid;

		private void Awake()
		{
		    
		}

		

        public override void Init(object data)
        {

			MsgData_stGodCardBoxRankCfg info = data as MsgData_stGodCardBoxRankCfg;


			// Clears icons left over from a previous use of this row before adding the new ones.
			m_AwardGrid.DestroyAll();

			// Shows a single place when the start and end ranks match, and a range otherwise.
			if (info.startrank == info.endrank)
			{
				m_rankLabel.text = string.Format("第{0}名",info.startrank);
			}
			else
			{
				m_rankLabel.text = string.Format("第{0}-{1}名",info.startrank,info.endrank);
			}

			for (int j = 0; j < info.awarditem.Count; j++)
			{
				if (info.awarditem[j].itemid == 0)
				{
					continue;
				}
				AddItem(info.awarditem[j].itemid,info.awarditem[j].itemcnt);	
				
			}
		 
            this.gameObject.SetActive(true);
        }


        /// <summary>
        /// Returns early, leaving no icon or a half-set one, if the prefab, its CommonItem or the
        /// item description is missing.
        /// </summary>
        public void AddItem(int id, int num)
        {
            GameObject obj = NGUITools.AddChild(m_AwardGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/OperationalActivityPanel/AcitiveBox/CommonItem", typeof(GameObject), 0.0f, string.Empty) as GameObject);
            if (obj == null)
            {
                return;
            }
            obj.transform.localScale = 0.7f*Vector3.one;

            CommonItem awardItem = obj.GetComponent<CommonItem>();
            if (awardItem == null)
            {
                return;
            }

            ItemDesc itemdesc = CsvLoader.GetRecordItemDesc(id);
            if (itemdesc == null)
            {
                return;
            }

            ItemCommonFunc.SetIconBySplitName(ref awardItem.m_SpriteIcon,itemdesc.itemIcon);

            // Counts above 10000 are shown in units of ten thousand with integer division, so
            // 25000 shows as x2 with the suffix and exactly 10000 shows as x10000.
            if (num > 10000)
            {
                awardItem.m_LabelNumber.text = "x" + (num/10000).ToString() + "万";
            }
            else
            {
                awardItem.m_LabelNumber.text = "x" + num.ToString();
            }
            awardItem.m_SpriteHit.gameObject.SetActive(false);
            awardItem.m_TextureQuality.gameObject.SetActive(false);
            awardItem.m_TextureQualityfang.gameObject.SetActive(false);
            // The quality colour is applied only when the quality lies within the enum's white to
            // max range, which keeps the colour map lookup within the qualities the enum defines.
            if (itemdesc.itemQuality >= (int)MsgData_Item.Item_Quality.QUALITY_WHITE && itemdesc.itemQuality <= (int)MsgData_Item.Item_Quality.QUALITY_MAX)
            {
                    awardItem.m_TextureQuality.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemdesc.itemQuality];
                    awardItem.m_TextureQualityfang.color = ItemConstNameMap.cQuartyCommonNameColorMap[itemdesc.itemQuality];

            }


            // Card chips use the raw quality number as the sprite name; other items get their
            // frame from the shared helper.
            if (itemdesc.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
            {
                awardItem.m_SpriteQuality.spriteName = itemdesc.itemQuality.ToString();
            }
            else
            {
                ItemCommonFunc.setQuartyByItemDesc(ref awardItem.m_SpriteQuality, itemdesc, string.Empty);

            }
            awardItem.m_LabelName.text = string.Empty;
            awardItem.m_Id = id;
            // Asks the grid to lay out the new child again.
            m_AwardGrid.repositionNow = true;
        }

	}
