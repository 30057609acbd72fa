/*
 * Drives one slot of a draw result. While its quality frame is held, the slot shows an item tip
 * for mItemId and hides it on release. CancelAnimation stops the spin and plays the first effect;
 * after 0.6 seconds Switcheffect replaces it with a second effect tinted by quality.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class ChoukaItem : MonoBehaviour
    {
        public UISprite mQuality;
        public UISprite mIcon;
        public UILabel mNumber;
        public UILabel mName;
        public UISprite mCard;
        public GameObject mEffect1;
        public GameObject mEffect2;
        public int mItemId = 0;

        void Start()
        {
            mEffect1.SetActive(false);
            mEffect2.SetActive(false);
            UIEventListener.Get(mQuality.gameObject).onPress = OnItemPress;
        }

        public void OnItemPress(GameObject obj, bool state)
        {
            if (mItemId == 0)//未抽到卡牌
            {
                return;
            }
            if (state)
            {
                ItemTips handler = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips", true, 0);
                Vector3 pos = mIcon.gameObject.transform.position;
                // Slots above the screen centre put the tip at a fixed y of -0.4; lower slots
                // place it 0.2 above the icon.
                if (pos.y > 0)
                {
                    pos.y = -0.4f;
                }
                else
                {
                    pos.y = pos.y + 0.2f;
                }
                handler.SetDetail(pos, mItemId);
            }
            else
            {
                MainPanelMgr.Instance.HideDialog("ItemTips", true);
            }

        }

        public void CancelAnimation()
        {
            NcRotation rotation = gameObject.GetComponent<NcRotation>();
            GameObject.Destroy(rotation);
            // The rotation is reset to the identity once the spin component is removed.
            gameObject.transform.localRotation = Quaternion.identity;
            mEffect1.SetActive(true);

            // Invoke finds the method by name, so renaming Switcheffect silently stops this
            // delayed call.
            Invoke("Switcheffect", 0.6f);
        }

        public void Switcheffect()
        {
            int nQ = 0;
            // Quality is read from the sprite name. A non-numeric name leaves nQ at 0, which keeps
            // the second effect hidden, since only qualities above 2 show it.
            int.TryParse(mQuality.spriteName, out nQ);

            mEffect1.SetActive(false);
            mEffect2.SetActive(nQ > 2);
            UIWidget widget = mEffect2.GetComponent<UIWidget>();
            widget.color = ItemCommonFunc.GetWidgetColor(nQ);
        }
    }
}
