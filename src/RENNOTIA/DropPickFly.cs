/*
 * Moves one pooled pick-flight effect from a world drop position toward a HUD anchor. Initialize
 * turns the UI-space endpoint into a world point along the main camera's view ray, at the same
 * distance from the camera as the start. Update eases the effect toward that point, with a rate
 * that speeds up each frame. On arrival it hides and recycles itself, then sends the gold-and-item
 * change event carrying its type and param1. DropMgr.PlayPickEffect sets the fields before calling
 * Initialize.
 */
using UnityEngine;

namespace RENNOTIA
{
	public class DropPickFly : MonoBehaviour {
        
        public DropMgr.DROP_TYPE type;
        public int DropDataInfoparam1;
        
        private UnityEngine.Vector3 m_startPos;
        private UnityEngine.Vector3 m_uiEndPos;
        private GameObjectPool m_ObjectPool = null;

        private UnityEngine.Ray worldRay;
        float fDis;

        float dropTimeScale = 3f;

        public UnityEngine.Vector3 startPos
        {
            set
            {
                m_startPos = value;
            }
        }

        public UnityEngine.Vector3 uiEndPos
        {
            set
            {
                m_uiEndPos = value;
            }
        }

        public GameObjectPool objectPool
        {
            set
            {
                m_ObjectPool = value;
            }
        }
        
        /// <summary>
        /// The object is detached from any parent so that localPosition equals world position,
        /// which Update relies on.
        /// </summary>
        public void Initialize()
		{
            gameObject.transform.parent = null;

            gameObject.transform.localPosition = new Vector3(0,0,0);
            gameObject.transform.localRotation = new Quaternion(0, 0, 0, 1);
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            
            gameObject.transform.position = m_startPos;

            // fDis fixes how far from the main camera the target sits; the ray stays fixed, but
            // Update recomputes the target from the camera's current position.
            fDis = UnityEngine.Vector3.Distance(m_startPos, Camera.main.transform.position);
            UnityEngine.Vector3 pos = FrameManager.FM.uiCamera.WorldToScreenPoint(m_uiEndPos);
            worldRay = Camera.main.ScreenPointToRay(pos);
            m_uiEndPos = Camera.main.transform.position + worldRay.direction.normalized * fDis;

            dropTimeScale = 3;
		}

		void Start () {
		}
		
		/// <summary>
		/// Each frame moves deltaTime×scale of the remaining distance, and the scale grows by 0.075
		/// per frame starting at 3. Within 0.1 units the effect is deactivated.
		/// </summary>
		void Update () {

            m_uiEndPos = Camera.main.transform.position + worldRay.direction.normalized * fDis;
            UnityEngine.Vector3 endPos = m_uiEndPos;
            UnityEngine.Vector3 curV3 = endPos - gameObject.transform.localPosition;
            float fMag = curV3.magnitude;
            curV3.Normalize();
            float fDist = 0.1f;
            if (fDist < fMag)
            {
                gameObject.transform.localPosition = UnityEngine.Vector3.Lerp(gameObject.transform.localPosition, m_uiEndPos, UnityEngine.Time.deltaTime * dropTimeScale);
                dropTimeScale += 0.075f;
            }
			else
			{
                gameObject.SetActive(false);
				// Recycling and the UI change event only happen when a pool was assigned.
				if(m_ObjectPool != null)
				{
					m_ObjectPool.RecyclePrefabInstance(gameObject);
                    EventToUI.SetArg(UIEventArg.Arg1, type);
                    EventToUI.SetArg(UIEventArg.Arg2, DropDataInfoparam1);
                    EventToUI.SendEvent("UI_GoldAndItemChange");
				}
			}
		}
	}

}
