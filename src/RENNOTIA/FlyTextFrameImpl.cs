/*
 * Shows floating combat numbers and texts, such as damage, crits and healing, for the owner actor
 * bound through Init. OnFlyTextEvent accepts only events whose Arg1 is this frame's own
 * GameObject. It maps the event name to a FlyType and passes Arg2 to Add, which takes a pooled
 * entry, picks a font and prefix by type and writes the negated value. Each frame, Update asks the
 * FlyTextAnimCurve component for position, alpha and scale at the entry's age, pins the label's
 * parent at the owner's bind point in UI space, and pools the entry once its curve has ended. Ages
 * use realtimeSinceStartup, so animation is unaffected by TimeScale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
	public class FlyTextFrameImpl : MonoBehaviour 
	{
			/// <summary>
			/// One floating text: its timing, anchor, jitter, type, value and the label that shows
			/// it.
			/// </summary>
			protected class Entry
        {
            /// <summary>
            /// realtimeSinceStartup when the entry was taken; its age drives every curve lookup in
            /// Update.
            /// </summary>
            public float movementStart;
            /// <summary>
            /// Owner's bind point in UI world space, captured once when the entry is taken and not
            /// updated as the owner moves.
            /// </summary>
            public Vector3 actorBindPos;
            /// <summary>
            /// Random offset added to the curve position, spreading texts that start together.
            /// </summary>
            public Vector2 startPos;
            public FlyType eFlyType;
            /// <summary>
            /// Stored negated: an input of 120 becomes -120.
            /// </summary>
            public float val;
            public UILabel label;
        }

        /// <summary>
        /// Name of the owner's child used as the anchor in ActorBindPos2UI.
        /// </summary>
        public string sBindName = "E_top";
        /// <summary>
        /// Multiplies both the curve offset and the curve scale.
        /// </summary>
        public float m_scale = 1.5f;

        private GameObject owner;

    	private List<Entry> mList = new List<Entry>();
    	private List<Entry> mUnused = new List<Entry>();
		
		  public UIFont MonsterNormalFont;
        public UIFont MonsterCritFont;
        public UIFont PlayerNormalFont;
        public UIFont FontAddHp;
        public UIFont MonsterComboFont;
        public UILabel.Effect effect;
        
        private Camera uiCamera;
        private int counter;

        //飘动画曲线
        private FlyTextAnimCurve flyTextAnimCurve;
		
		public enum FlyType
		{
			FlyMonster,
			FlyPlayer,
			FlyCrit,
			FlyAddHp,
			FlyBonce,
			FlyMonsterMiss,
			FlyPlayerMiss
		}
		
		 /// <summary>
		 /// Orders entries by start time, oldest first.
		 /// </summary>
		 private static int Comparison (Entry a, Entry b)
		    {
		        if (a.movementStart < b.movementStart) {
		            return -1;
		        }
		        if (a.movementStart > b.movementStart) {
		            return 1;
		        }
		        return 0;            
		    }
		
		private void Start () 
    	{
             uiCamera = FrameManager.FM.uiCamera;
             flyTextAnimCurve = gameObject.GetComponent<FlyTextAnimCurve>();

            EventToUI.RegisterEvent("EU_MONSTERFLYTEXT", new UIOnEvent(OnFlyTextEvent));
            EventToUI.RegisterEvent("EU_PLAYERFLYTEXT", new UIOnEvent(OnFlyTextEvent));
            EventToUI.RegisterEvent("EU_CRITFLYTEXT", new UIOnEvent(OnFlyTextEvent));
            EventToUI.RegisterEvent("EU_AddHp", new UIOnEvent(OnFlyTextEvent));
        }

        private void OnDestroy()
        {
            EventToUI.UnRegisterEvent("EU_MONSTERFLYTEXT", new UIOnEvent(OnFlyTextEvent));
            EventToUI.UnRegisterEvent("EU_PLAYERFLYTEXT", new UIOnEvent(OnFlyTextEvent));
            EventToUI.UnRegisterEvent("EU_CRITFLYTEXT", new UIOnEvent(OnFlyTextEvent));
            EventToUI.UnRegisterEvent("EU_AddHp", new UIOnEvent(OnFlyTextEvent));
        }

        // 绑定属于那个GameObject
        public void Init(GameObject actor)
        {
            // A null actor keeps the previous owner; with no owner, ActorBindPos2UI returns the
            // zero vector.
            if (actor != null)
            {
                owner = actor;
            }
        }

        public void OnFlyTextEvent()
        {
            GameObject target = (GameObject)EventToUI.GetArg(UIEventArg.Arg1);
            // Every instance registers the same handlers, so this check limits each event to the
            // frame named in Arg1.
            if (target == gameObject)
            {                
                FlyType type = FlyType.FlyMonster;
                // -1 means no tag; for monster text, an int Arg3 of 0 or 1 selects a prefix line
                // in Add.
                int extraArg = -1;
                if (EventToUI.sEvent.CompareTo("EU_PLAYERFLYTEXT") == 0)
                {
                    type = FlyType.FlyPlayer;
                }
                else if (EventToUI.sEvent.CompareTo("EU_CRITFLYTEXT") == 0)
                {
                    type = FlyType.FlyCrit;
                }
                else if (EventToUI.sEvent.CompareTo("EU_AddHp") == 0)
                {
                    type = FlyType.FlyAddHp;
                }
                else if (EventToUI.sEvent.CompareTo("EU_MonsterMiss") == 0)
                {
                    type = FlyType.FlyMonsterMiss;
                }
                else if (EventToUI.sEvent.CompareTo("EU_MONSTERFLYTEXT") == 0)
                {
                    object obj = EventToUI.GetArg(UIEventArg.Arg3);

                    if(obj is int)
                    {
                        extraArg = (int)obj;
                    }

                }
                if (EventToUI.sEvent.CompareTo("EU_PlayerMiss") == 0)
				{
					type = FlyType.FlyPlayerMiss;
				}
                Add(EventToUI.GetArg(UIEventArg.Arg2), type, extraArg);
            }
        }

        private Vector2 GetDisturbPos()
        {
            // Integer Range excludes its max, so i is -1 or 0 and j runs from -5 to 4; for example
            // i = -1 and j = 2 give (-5.5, 1.0).
            int i = UnityEngine.Random.Range(0, 2) - 1;
            int j = UnityEngine.Random.Range(0, 10) - 5;

            return new Vector2(i * 5.5f, j * 0.5f);
        }

        private Vector3 ActorBindPos2UI()
        {
            Vector3 TempVec = new Vector3(0.0f, 0.0f, 0.0f);
            if( uiCamera != null && owner != null)
            {
                GameObject bindObj = owner.transform.FindChild(sBindName).gameObject;
                if (bindObj)
                {
                    // Main camera to screen, then screen to the UI camera's world space, with z
                    // flattened to 0.
                    Vector3 pos = Camera.main.WorldToScreenPoint(bindObj.transform.position);
                    TempVec = uiCamera.ScreenToWorldPoint(pos);

                    TempVec = new Vector3(TempVec.x, TempVec.y, 0.0f);
                }
            }

            return TempVec;
        }
		
		private Entry Create () 
		{
			if (mUnused.Count > 0)
			{
				Entry ent1 = mUnused[mUnused.Count - 1];
				mUnused.RemoveAt(mUnused.Count - 1);
                ent1.movementStart = Time.realtimeSinceStartup;
                
                ent1.actorBindPos = ActorBindPos2UI();
                ent1.startPos = GetDisturbPos();

                // A reused label gets the next free depth, so it draws above labels already
                // showing.
                ent1.label.depth = NGUITools.CalculateNextDepth(gameObject);
                // Pooled entries are shown and hidden through the parent object that Create made
                // for the label.
                NGUITools.SetActive(ent1.label.transform.parent.gameObject, true);
				mList.Add(ent1);
				return ent1;
			}

			Entry ent = new Entry();
			ent.movementStart = Time.realtimeSinceStartup;
            ent.actorBindPos = ActorBindPos2UI();

            ent.startPos = GetDisturbPos();


            // Each label gets its own parent: Update places the parent at the anchor and animates
            // the label in the parent's local space.
            GameObject go = new GameObject();
            go.transform.parent = gameObject.transform;
            go.name = "FlyLabelParent";
            NGUITools.SetLayer(go, gameObject.layer);
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;


            ent.label = NGUITools.AddWidget<UILabel>(go);
            ent.label.pivot   = UIWidget.Pivot.TopLeft;
            NGUITools.SetLayer(ent.label.gameObject, gameObject.layer);
			ent.label.name =  counter.ToString();		
			ent.label.effectStyle = effect;				
			ent.label.overflowMethod = UILabel.Overflow.ResizeFreely;

			mList.Add(ent);
			
			counter++;
			
			return ent;
		}
		
		private void Delete (Entry ent) 
		{
			mList.Remove(ent);
			mUnused.Add(ent);
            NGUITools.SetActive(ent.label.transform.parent.gameObject, false);
		}

        // 添加飘血
        public void Add(object obj, FlyType eFlyType, int arg3)
        {
            // A disabled frame drops new texts.
            if (enabled == false)
            {
                return;
            }

            float Now = Time.realtimeSinceStartup;
            bool bHasValue = false;

            float val = 0;

            string sDef = string.Empty;

            Entry ent = Create();
            ent.eFlyType = eFlyType;

            if (obj is float)
            {
                bHasValue = true;
                val = (float)obj;
            }
            else if (obj is int)
            {
                bHasValue = true;
                val = (int)obj;
            }
            else if (obj is string)
            {
                ent.label.transform.localPosition += new Vector3(100, 0, 0);
            }




            // A zero value returns the entry taken by Create to the pool and shows nothing.
            if (bHasValue == true && val == 0)
            {
                Delete(ent);
                return;
            }

            FlyType eType = (FlyType)eFlyType;
            switch (eType)
            {
                case FlyType.FlyMonster:
                    ent.label.font = MonsterNormalFont;
                    // arg3 of 0 or 1 puts a prefix line above the number; any other value adds
                    // none.
                    if(arg3 == 0)
                    {
                        sDef = "物理减免\n";
                    }
                    else if(arg3 == 1)
                    {
                        sDef = "法术减免\n";
                    }
                    else{
                        sDef = string.Empty;
                    }
                    break;
                case FlyType.FlyPlayer:
                    ent.label.font = PlayerNormalFont;
                    break;
                case FlyType.FlyCrit:
                    sDef = "暴";
                    ent.label.bitmapFont = MonsterCritFont;
                    break;
                case FlyType.FlyAddHp:
                    ent.label.font = FontAddHp;
                    break;
                default: break;
            }

            // With the sign rule below, an input of 120 shows "-120" and an input of -50 shows
            // "+50".
            ent.val = -val;

            if (bHasValue)
            {
                ent.label.text = sDef + (ent.val < 0 ? Mathf.RoundToInt(ent.val).ToString() : "+" + Mathf.RoundToInt(ent.val));
            }
            else
            {
                ent.label.text = sDef + obj.ToString();
            }

            // Keeps mList in start-time order.
            mList.Sort(Comparison);
        }

		/// <summary>
		/// Hides live labels while the frame is disabled and drops entries whose label no longer
		/// exists; Update re-enables the survivors.
		/// </summary>
		private void OnDisable () 
		{
			int i = mList.Count;
			while(i > 0) {
				Entry ent = mList[--i];
				
				if(ent.label != null) {
					ent.label.enabled = false;
				} else {
					mList.RemoveAt(i);
				}
			}
		}
		
		private void Update ()
        {

            float now = Time.realtimeSinceStartup;	

			// Walks backwards so Delete can remove the current entry without skipping others.
			int i = mList.Count;
			while(i > 0)
			{
				Entry ent = mList[--i];
				float delta = now - ent.movementStart;

                float xPos = 0.0f;
                float yPos = 0.0f;

                flyTextAnimCurve.GetAnimationPosByType(ent.eFlyType, delta, ref xPos, ref yPos);

                // 更新动画状态
                ent.label.transform.parent.transform.position = ent.actorBindPos;
                ent.label.cachedTransform.localPosition = new Vector3(xPos + ent.startPos.x, yPos + ent.startPos.y, 0) * m_scale;
                
                ent.label.alpha = flyTextAnimCurve.GetAnimationAlphaByType(ent.eFlyType, delta);
                float scale = flyTextAnimCurve.GetAnimationScaleByType(ent.eFlyType, delta) * m_scale;
                ent.label.cachedTransform.localScale = new Vector3(scale, scale, scale);

                // Each entry lives as long as its type's curve length from FlyTextAnimCurve.
                float endTime = flyTextAnimCurve.GetAnimationCurveEndTime(ent.eFlyType);
				
				// Past endTime the entry returns to the pool; before that its label is enabled
				// again, undoing OnDisable.
				if (delta > endTime)
				{
					Delete(ent);
				}
				else
				{
					ent.label.enabled = true;
				}
			}
		}
	}
}
