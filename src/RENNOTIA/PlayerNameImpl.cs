/*
 * Shows a floating name plate for a scene actor: a green name label, an optional guild label and
 * an optional VIP effect, kept over the actor's bind point on screen. Create loads the prefab,
 * parents it under the player-names panel and calls Init, which relies on Awake having already
 * found the labels. Update alternates the VIP effect and the guild label on an eight-second cycle.
 * LateUpdate hides the plate beyond a fixed distance from the main player and otherwise projects
 * the bind point through the main camera into the UI camera's space. Clicking opens a view dialog
 * for actors other than the main role.
 */
using System;
using UnityEngine;

namespace RENNOTIA
{
    public class PlayerNameImpl:MonoBehaviour
    {
        /// <summary>
        /// Set by Init; null when the plate was made from a bare name, which makes OnBtnClick do
        /// nothing.
        /// </summary>
        private MsgData_sActorViewActorData m_ActorViewData;
        public UnityEngine.GameObject m_frontGrid;
        private UnityEngine.GameObject m_Vip;
        public UISprite m_bloodSprite;
        public float YOffset;

        public MsgData_sActorViewActorData ActorViewData
        {
            get { return m_ActorViewData; }
            set { m_ActorViewData = value; }
        }
        public UnityEngine.GameObject Vip
        {
            get { return m_Vip; }
            set { m_Vip = value; }
        }
        private UILabel m_LabelName;
        public UILabel LabelName
        {
            get
            {
                return m_LabelName;
            }
            set
            {
                m_LabelName = value;
            }
        }
        private UILabel m_LabelGuild;
        public UILabel LabelGuild
        {
            get
            {
                return m_LabelGuild;
            }
            set
            {
                m_LabelGuild = value;
            }
        }

        private UnityEngine.GameObject m_owner;
        public UnityEngine.GameObject Owner {
            get
            {
                return m_owner;
            }
            set
            {
                m_owner = value;
            }
        }
        /// <summary>
        /// Distance from the main player within which the plate shows; LateUpdate compares squared
        /// lengths, so 6 becomes 36.
        /// </summary>
        private float showDistance = 6f;

        private UnityEngine.Camera uiCamera;

        UnityEngine.BoxCollider m_boxCollider;
        private bool m_Show;
        /// <summary>
        /// Seconds into the 8-second VIP/guild cycle; Update advances it and resets it to zero once
        /// it reaches 8.
        /// </summary>
        private float m_GapTime;

        /// <summary>
        /// Name of the child transform on the owner whose position the plate follows.
        /// </summary>
        public static string bloodBindName = "E_top";
        GameObject bloodBindObj = null;


        /// <summary>
        /// Time.time of the last position write in LateUpdate, used to limit far or barely moving
        /// plates to about one write per second.
        /// </summary>
        private float lastUpdateTime = 0f;
        // Use this for initialization
        void Awake()
        {
            uiCamera = FrameManager.FM.uiCamera;
            // Labels are found by object name among this object and its children; Awake runs while
            // the prefab is instantiated, so this happens before Create calls Init.
            m_LabelName = FindComponentDeepSearch<UILabel>("LabelName");
            m_LabelGuild = FindComponentDeepSearch<UILabel>("LabelGuild");

            if (m_boxCollider == null)
            {
                m_boxCollider = this.transform.GetComponentInChildren<UnityEngine.BoxCollider>();
            }
            // Both labels start blank so nothing shows until Init fills them.
            m_LabelName.text = string.Empty;
            m_LabelGuild.text = string.Empty;
        }

        public static string prefabPath = "UI/Prefabs/MainCity/PlayerHead";

        //创建名字对象
        public static UnityEngine.GameObject Create(UnityEngine.GameObject attechObj, string name, float yOffset,
            MsgData_sActorViewActorData actorViewData = null)
        {
            // Returns null without creating anything if the prefab does not load or the panel
            // frame is not found; the prefab must carry a PlayerNameImpl component.
            UnityEngine.Object nameTemplate = CoreEntry.gResLoader.Load(prefabPath);

            if (nameTemplate != null)
            {
                UnityEngine.GameObject panelNames = null;
                FrameManager.FM.QueryFrameWithName( "MainCity/PanelPlayerNames",out panelNames);

                if (panelNames == null)
                {
                    return null;
                }
                UnityEngine.GameObject newNameObj = NGUITools.AddChild(panelNames, (UnityEngine.GameObject)nameTemplate);

                PlayerNameImpl imple = newNameObj.GetComponent<PlayerNameImpl>();

                imple.Init(attechObj, name, yOffset, actorViewData);

                return newNameObj;
            }

            return null;
        }

        void OnDestroy()
        {
            
        }

        public void Init(UnityEngine.GameObject monster, string name, float yOffset, MsgData_sActorViewActorData actorViewData = null)
        {
            // With no owner or an empty name nothing is set, and the labels stay blank from Awake.
            if (monster != null && name.Length > 0)
            {
                YOffset = yOffset;
                m_owner = monster;
                // The owner must have a child named by bloodBindName; that transform is the anchor
                // LateUpdate projects each frame.
                bloodBindObj = m_owner.transform.FindChild(bloodBindName).gameObject;

                if (actorViewData != null)
                {
                    // Guild names of one character or less show nothing; for example "Ab" becomes
                    // "[00ff00]<Ab>", where the bracketed hex is NGUI's green color tag.
                    if (actorViewData.guildname != null && actorViewData.guildname.Length > 1)
                    {
                        m_LabelGuild.text = "[00ff00]" + string.Format("<{0}>", actorViewData.guildname);
                    }
                    else
                    {
                        m_LabelGuild.text = string.Empty;
                    }

                    // Example: actorname "Kai" at level 30 gives "Kai  lv.30" in green.
                    m_LabelName.text = "[00ff00]" + string.Format("{0}  lv.{1}", actorViewData.actorname, actorViewData.level);

                    //vip等级的渲染

                    if (actorViewData.viplevel > 0)
                    {
                        // The VIP effect is parented to the name label 30 units above it and keeps
                        // the template's world scale; Update and LateUpdate later toggle and move
                        // it.
                        UnityEngine.GameObject m_template = (UnityEngine.GameObject)CoreEntry.gResLoader.Load("Effect/ui/uf_vip");

                        Vip = NGUITools.AddChild(m_LabelName.gameObject, m_template);
                        Vip.transform.localPosition = new Vector3(0f, 30f, 0f);
                        Vip.transform.localScale = m_template.transform.lossyScale;
                    }
                }
                else
                {
                    m_LabelGuild.text = string.Empty;
                    m_LabelName.text = "[00ff00]" + name;
                }
                m_ActorViewData = actorViewData;
            }
        }
        //点击玩家查看
        public void OnBtnClick()
        {
            // Only actors with view data that are not the main role open the dialog, so clicking
            // one's own plate does nothing.
            if (m_ActorViewData != null && m_ActorViewData.actorid != (long)MainRole.Instance.actorid)
            {
                DialogViewPlayer dialog = MainPanelMgr.Instance.ShowDialog("DialogViewPlayer", true, 0) as DialogViewPlayer;
                dialog.ActorViewData = m_ActorViewData;
            }
        }

        //判断是否显示出来
        void Update()
        {

            // Cycle: below 4 seconds the VIP effect shows and the guild label hides, between 4 and
            // 8 the reverse, and at 8 or more the timer resets; the activeInHierarchy checks avoid
            // calling SetActive every frame.
            if (m_GapTime > 4f && m_GapTime < 8f)
            {
                if (Vip != null && Vip.activeInHierarchy)
                {
                    Vip.SetActive(false);
                }
                if (m_LabelGuild.gameObject.activeInHierarchy == false)
                {
                    m_LabelGuild.gameObject.SetActive(true);
                }
            }
            else if (m_GapTime >= 8)
            {
                m_GapTime = 0;
            }
            else
            {
                if (Vip != null && Vip.activeInHierarchy == false)
                {
                    Vip.SetActive(true);
                }
                if (m_LabelGuild.gameObject.activeInHierarchy)
                {
                    m_LabelGuild.gameObject.SetActive(false);
                }
            }
            m_GapTime += Time.deltaTime;
        }

        /// <summary>
        /// Projects the bind point like LateUpdate but without YOffset, distance hiding or
        /// throttling, and uses Camera.main rather than CoreEntry's main camera.
        /// </summary>
        private void UpdatePositionImmediate()
        {
            if (uiCamera != null && m_owner != null && bloodBindObj)
            {
                //计算插入点同屏幕的插入点（以防止attachobj为空）
                UnityEngine.Vector3 screenPos = Camera.main.WorldToScreenPoint(bloodBindObj.transform.position);
                //计算ui相机的插入点
                UnityEngine.Vector3 uiAttachPos = uiCamera.ScreenToWorldPoint(screenPos);
                // Only x and y come from the projection; the plate keeps its own z in UI space.
                UnityEngine.Vector3 localPos = transform.position;
                localPos.x = uiAttachPos.x;
                localPos.y = uiAttachPos.y;
                this.transform.position = localPos;

            }
        }

        void LateUpdate()
        {
            // Runs after the frame's movement so the plate tracks the owner's current position;
            // nothing happens until Init has set the owner and bind object.
            if (uiCamera != null && m_owner != null && bloodBindObj!=null)
            {
                Camera mainCamera = CoreEntry.GetMainCamera();


                if (CoreEntry.gTeamMgr.MainPlayer == null)
                {
                    return;
                }

                // Example: an owner 5 units from the main player gives sqrMagnitude 25, under 36,
                // so the plate shows; at 7 units, 49 hides it.
                Vector3 tmp = m_owner.transform.position - CoreEntry.gTeamMgr.MainPlayer.transform.position;
                float length = tmp.sqrMagnitude;

                if (length > showDistance * showDistance)
                {
                    // Out of range, the label is made transparent and unclickable rather than
                    // deactivated, and the VIP effect is pushed far off screen, so Update's cycle
                    // keeps running.
                    m_LabelName.alpha = 0;
                    m_Show = false;
                    m_boxCollider.enabled = false;
                    if (Vip != null)
                    {
                        Vip.transform.localPosition = new Vector3(0f, 50000f, 0f);
                    }
                    return;
                }


                m_Show = true;
                m_boxCollider.enabled = true;
                m_LabelName.alpha = 1;
                if (Vip != null)
                {
                    Vip.transform.localPosition = new Vector3(0f, 30f,0f);
                }

                // When the camera is more than 40 units (1600 squared) from the bind point,
                // position writes are limited to one per second after the last write.
                if (mainCamera != null && bloodBindObj!=null)
                {
                    Vector3 tmp0 = mainCamera.transform.position - bloodBindObj.transform.position;
                    if (tmp0.sqrMagnitude > 1600 && Time.time - lastUpdateTime < 1)
                    {
                        return;
                    }
                }
                
                //计算插入点同屏幕的插入点（以防止attachobj为空）
                Vector3 screenPos = mainCamera.WorldToScreenPoint(bloodBindObj.transform.position);
                //计算ui相机的插入点
                Vector3 uiAttachPos = uiCamera.ScreenToWorldPoint(screenPos);

                m_lastBindPos = bloodBindObj.transform.position;
                
                // uiAttachPos comes from projecting the bind point through the game camera to
                // screen pixels and back through the UI camera; x and y replace this transform's,
                // with YOffset added to y, while z is kept.
                Vector3 localPos = transform.position;
                localPos.x = uiAttachPos.x;
                localPos.y = uiAttachPos.y + YOffset;
                // Moves under 0.01 units (0.0001 squared) are skipped unless a second has passed
                // since the last write, which resets the throttle timer below.
                if ((this.transform.position - localPos).sqrMagnitude < 0.0001f && Time.time - lastUpdateTime < 1)
                {
                    return;
                }
                this.transform.position = localPos;

                lastUpdateTime = Time.time;

                
                return;
            }
        }

        Vector3 m_lastBindPos = Vector3.zero;

        /// <summary>
        /// Searches this object and its children (GetComponentsInChildren without includeInactive,
        /// so inactive ones are left out) and returns the first whose object name compares equal to
        /// name, or null.
        /// </summary>
        public T FindComponentDeepSearch<T>( string name ) where T : UnityEngine.Component
        {
            T[] var_array = transform.GetComponentsInChildren<T>();

            for( int i = 0; i < var_array.Length; ++i )
            {
                if( var_array[i].name.CompareTo( name ) == 0  )
                {
                    return var_array[i];
                }
            }
            return null;
        }



        float m_CurHpRatio;
    }
}
