/*
 * Moves an assigned camera from a start point toward an end point at a fixed speed once StartMove
 * is called, then stops and runs an optional callback. OnEnable puts the camera back at the start
 * point, and Update advances it each frame only while the move flag is set.
 */
using UnityEngine;

public class JJCAroundCamera : MonoBehaviour {
    public GameObject m_Camera;
    public Vector3 m_StartPosition = new Vector3(-34.85f, 15f, 55.34f);
    public Vector3 m_EndPosition = new Vector3(-17.77f, 15f, 55.34f);

    public float m_MoveSpeed = 8f;

    public delegate void CallBack();
    private CallBack m_EndCallback;

    private bool m_Go;

    void Start()
    {
        
    }

    void OnEnable()
    {
        m_Camera.transform.position = m_StartPosition;
    }

    public void StartMove(CallBack callback = null)
    {
        m_EndCallback = callback;
        m_Go = true;
    }

    void Update()
    {
        if (m_Go)
        {
            Vector3 moveDir = (m_EndPosition - m_StartPosition);
            moveDir.Normalize();
            Vector3 curPos = m_Camera.transform.position;
            Vector3 newPos = curPos + Time.deltaTime * m_MoveSpeed * moveDir;
            // A negative dot product means the predicted next position lies past the end point, so
            // the move ends here and the camera keeps its current position.
            float dot = Vector3.Dot((m_EndPosition - newPos).normalized, moveDir);
            if (dot < 0)
            {
                m_Go = false;
                if (null != m_EndCallback)
                    m_EndCallback();
                return;
            }
            
            // The step is speed times frame time along x; at 8 units per second and a 0.02 s frame
            // that is 0.16 units.
            m_Camera.transform.position = new Vector3(curPos.x + Time.deltaTime * m_MoveSpeed, curPos.y, curPos.z);
        }
    }
}
