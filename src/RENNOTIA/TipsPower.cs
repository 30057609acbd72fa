/*
 * Shows combat-power change and VIP level-up feedback by spawning effect prefabs and a clone of
 * the mContainer template under this panel. Each spawned object gets a DestorySelfPwer component
 * whose methods are scheduled by name with Invoke, so cleanup and sound run on timers rather than
 * through the panel. The template is hidden on enable and again before each spawn, so only clones
 * are seen. SetTipText instead animates the panel's own container and hides the panel after 1.2
 * seconds.
 */
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// Helper attached to spawned objects; its methods take no arguments, so they can be scheduled
    /// by name with MonoBehaviour.Invoke.
    /// </summary>
    public class DestorySelfPwer : MonoBehaviour
    {
        public void HideEffect()
        {
            gameObject.SetActive(false);
            NGUITools.Destroy(gameObject);
        }

        public int fromValue;
        public int toValue;
        public void JinjieHideEffect()
        {
            gameObject.SetActive(false);
            // The power-change tip is shown only when fromValue was set to a nonzero value before
            // this runs.
            if(fromValue != 0)
            {
                Tips.SetTipsPowerChangeValue(fromValue, toValue);
            }
            NGUITools.Destroy(gameObject);
        }
        public void DelayTipsPower()
        {
            Tips.SetTipsPowerChangeValue(fromValue, toValue);
        }
        public void PlaySound()
        {
            CoreEntry.gAudioMgr.PlayUISound(100064, gameObject);
        }
    }

    public class TipsPower : PanelBase
    {
        public UILabel mContent;
        public GameObject mContainer;
        public GameObject mEffect;
        public GameObject mEffect1;

        void Start()
        {
        }

        void OnEnable()
        {
            // mContainer is the template that SetTipChangeValue clones, so the original stays
            // hidden.
            mContainer.SetActive(false);
        }

        void test()
        {
            SetTipChangeValue(0, 100000);
        }

        void OnDisable()
        {
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Show(bool enable)
        {
            base.Show(enable);
        }

        void setFloat(float f)
        {
            mContent.text = Mathf.RoundToInt(f).ToString();
        }

        /// <summary>
        /// 设置tips
        /// </summary>
        /// <param name="text">提示</param>
        public void SetTipText(string text)
        {
            // Turning mEffect off before turning it back on below makes it go through activation
            // again, even if it was still active from a previous tip.
            mEffect.SetActive(false);

            mContent.text = text;

            // The container starts at zero scale and grows to full size over 0.2 seconds.
            mContainer.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            TweenScale ts = TweenScale.Begin(mContainer.gameObject, 0.2f, new Vector3(1.0f, 1.0f, 1.0f));
            ts.PlayForward();

            mEffect.SetActive(true);
            
            // The panel hides itself 1.2 seconds later through OnReturnButton.
            Invoke("OnReturnButton", 1.2f);
        }

        public void SetTipChangeValue(float from, float to)
        {
            mContainer.SetActive(false);

            //大大升级特效
            GameObject effect = GameObject.Instantiate(CoreEntry.gResLoader.Load("Effect/ui/uf_zhandouli", 0, string.Empty, true)) as GameObject;
            effect.transform.localPosition = new Vector3(0, 0, 0);
            effect.transform.parent = transform;
            // The position is set again after reparenting because changing parent keeps the world
            // position, so only this assignment puts the effect at the panel origin.
            effect.transform.localPosition = new Vector3(0, 0, 0);
            effect.transform.localScale = new Vector3(1, 1, 1);
            // A render queue of 4000 is applied to the effect. The effect and the clone below are
            // both destroyed after 1.2 seconds.
            effect.AddComponent<SetRanderQueue>().renderQueue = 4000;
            effect.SetActive(true);
            effect.AddComponent(typeof(DestorySelfPwer));
            DestorySelfPwer test = effect.GetComponent<DestorySelfPwer>();
            test.Invoke("HideEffect", 1.2f);

            // Each call works on its own clone of the hidden template, so several changes can
            // overlap, each with its own labels and timers. The sound is delayed by 0.1 seconds.
            GameObject container = GameObject.Instantiate(mContainer) as GameObject;
            container.transform.parent = transform;
            container.SetActive(true);
            container.transform.localPosition = new Vector3(0, 0, 0);
            container.transform.localScale = new Vector3(1, 1, 1);
            container.AddComponent(typeof(DestorySelfPwer));
            test = container.GetComponent<DestorySelfPwer>();
            test.Invoke("HideEffect", 1.2f);
            test.Invoke("PlaySound", 0.1f);

            // These child paths must exist in the mContainer template; a missing one yields null
            // and the following GetComponent call throws.
            Transform real = container.transform.FindChild("GameObjectContent/Content");
            UILabel label1 = container.transform.FindChild("GameObjectChangeValue/ChangeValue1").GetComponent<UILabel>();
            UILabel label2 = container.transform.FindChild("GameObjectChangeValue/ChangeValue2").GetComponent<UILabel>();
            label1.text = "+" + Mathf.Abs(Mathf.RoundToInt(from) - Mathf.RoundToInt(to)).ToString();
            label2.text = "-" + Mathf.Abs(Mathf.RoundToInt(from) - Mathf.RoundToInt(to)).ToString();
            // The difference uses rounded values. From 1000 to 1250 gives -250, so the
            // wjxq_jtx_icon sprite and "+250" show. From 1250 to 1000 shows "-250", and equal
            // values take the else branch and show "-0".
            if (Mathf.RoundToInt(from) - Mathf.RoundToInt(to) < 0)
            {
                container.transform.FindChild("arrow").GetComponent<UISprite>().spriteName = "wjxq_jtx_icon";
                label1.gameObject.SetActive(true);
                label2.gameObject.SetActive(false);
            }
            else
            {
                container.transform.FindChild("arrow").GetComponent<UISprite>().spriteName = "wjxq_hs_little_icon";
                label1.gameObject.SetActive(false);
                label2.gameObject.SetActive(true);
            }
            // Content shows the new total, rounded.
            real.GetComponent<UILabel>().text = Mathf.RoundToInt(to).ToString();
        }

        public void PlayerVipLevelUpEffect()
        {
            mContainer.SetActive(false);

            GameObject effect = GameObject.Instantiate(CoreEntry.gResLoader.Load("Effect/ui/uf_vip_LevelUp", 0, string.Empty, true)) as GameObject;
            effect.transform.parent = transform;
            // The VIP effect sits 100 units above the panel origin and is removed after 1.2
            // seconds.
            effect.transform.localPosition = new Vector3(0, 100, 0);
            effect.transform.localScale = Vector3.one;
            effect.AddComponent<SetRanderQueue>().renderQueue = 4000;
            effect.SetActive(true);
            effect.AddComponent(typeof(DestorySelfPwer));
            DestorySelfPwer test = effect.GetComponent<DestorySelfPwer>();
            test.Invoke("HideEffect", 1.2f);

            CoreEntry.gAudioMgr.PlayUISound(300016, effect);
        }

        void TweenUpNumberEffect()
        {
        }

        public override void Hide(bool disable)
        {
            base.Hide(disable);
        }

        public void OnReturnButton()
        {
            Hide(true);
        }
    }
}
