/*
 * Moves this object's local position from the shared static mFrom to mto over the span given to
 * StartMove, then from mto on to mto1 over one more span of the same length, and puts it back at
 * mFrom on destroy.
 */
using UnityEngine;
public class ModelCameral : MonoBehaviour
{
 
    private float mLastTime;
    private float mDuration;
    public Vector3 mto = new Vector3(0.5451658f, -2.885148f, -7.90136f);
    public Vector3 mto1 = new Vector3(4.13f, -2.885148f, -8.71f);
    public float dampSpeed = 1;
    public static Vector3 mFrom = new Vector3(0.5451645f, -2.885148f, -15.86209f);
	// Use this for initialization
	void Awake () {
        
	}
    void start()
    {
    }
    public void StartMove(float scale)
    {
        
        mLastTime = Time.time;
        mDuration = scale;
    }
	
	// Update is called once per frame
	void Update () {
        
        if ((Time.time - mLastTime) / mDuration <= 1)
        {
            transform.localPosition = Vector3.Lerp(mFrom, mto, (Time.time - mLastTime) / mDuration);
        }
        else
        {
            // In the second leg t is the ratio minus one: with duration 2 and 3 seconds elapsed, t
            // is 0.5. Lerp clamps t, so the object stops at mto1.
            transform.localPosition = Vector3.Lerp(mto, mto1, (Time.time - mLastTime) / mDuration - 1);
        }
	}
    void OnDestroy()
    {
        transform.localPosition = mFrom;
    }
}
