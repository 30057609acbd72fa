/*
 * Shows one skill's icon on a card-info button and pops up a skill description while the button is
 * held. SetSkillID stores the id and refreshes the icon through UpdateSkillIcon. UpdateSkillIcon
 * takes the icon name from the SkillComboDesc table. If the table has no icon, it swaps the icon
 * child for the disabled child, and it always resets the cooldown widgets.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class CardInfoSKillButton : MonoBehaviour
    {
        public UISprite Sprite_CD;
        public UILabel labelCDCountDown;
        public GameObject m_disableSprite;

        private int skillID;

        /// <summary>
        /// Scans the table rows in order and takes the first row whose skillID matches, returning
        /// null when none does. Replacing "\0" with null strips embedded NUL characters from the
        /// icon name.
        /// </summary>
        private string GetSkillIcon(int iSkillID)
        {
            string strReturn = null;
            CsvTable dt = CsvMgr.Instance.loadFile("SkillComboDesc");
            foreach (object o in dt.mList)
            {
                Configs.SkillComboDesc record_single = o as Configs.SkillComboDesc;
                if (iSkillID == record_single.skillID)
                {
                    strReturn = record_single.skillIcon.Replace("\0", null);
                    break;
                }
            }

            Configs.SkillDesc skillDesc = Configs.CsvLoader.GetRecordSkillDesc(iSkillID);

            return strReturn;
        }

        void Awake()
        {
            // The button must have a child named Sprite_Disable, because the .gameObject access
            // here has nothing to fall back on.
            m_disableSprite=this.transform.Find("Sprite_Disable").gameObject;
            // onPress fires with true on press-down and false on release, so the description
            // dialog appears at the button's world position only while it is held.
            UIEventListener.Get(gameObject).onPress = OnPress_skillButton;
        }

        void OnPress_skillButton(GameObject go, bool isPress)
        {
            if (isPress)
            {
                ZhuZhanSkillDescDialog.Show(skillID, go.transform.position);
            }
            else
            {
                ZhuZhanSkillDescDialog.Hide();
            }
        }

        void Start()
        {
        }

        void OnEnable()
        {

        }

        void OnDisable()
        {

        }
        void OnDestroy()
        { 
        }

        void RegisterEvent()
        {

        }

        public void UnRegisterEvent()
        {

        }

        void UpdateSkillIcon()
        {
            string icon = GetSkillIcon(skillID);

            if (icon != null)
            {
                UISprite skillIcon = this.transform.Find("Sprite_Skill_Icon").gameObject.GetComponent<UISprite>();
                skillIcon.spriteName = icon;
            }
            else
            {
                // m_disableSprite is this same Sprite_Disable child, so the SetActive(false) a few
                // lines below runs after this and leaves it hidden in either branch.
                this.transform.Find("Sprite_Disable").gameObject.SetActive(true);
                this.transform.Find("Sprite_Skill_Icon").gameObject.SetActive(false);
            }

            Configs.SkillDesc record_single2 = Configs.CsvLoader.GetRecordSkillDesc(skillID);
            if (m_disableSprite != null)
            {
                m_disableSprite.SetActive(false);
            }

            // The cooldown overlay is reset to full and hidden, along with its countdown label,
            // each time a skill is assigned.
            Sprite_CD.fillAmount = 1;
            Sprite_CD.enabled = false;
            labelCDCountDown.enabled = false;
        }

        /// <summary>
        /// Callers must call this after every skill change, since nothing else updates the icon.
        /// </summary>
        public void SetSkillID(int id)
        {
            skillID = id;
            UpdateSkillIcon();
        }

        public void OnClick()
        {
        }
    }
}
