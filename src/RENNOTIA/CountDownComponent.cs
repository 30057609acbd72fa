using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// A timer on a fight object: time seconds after InitTimer it calls the callback once with the
    /// object given to InitTimer and this component's GameObject. ClearTimer stops it.
    /// </summary>
    public class CountDownComponent : MonoBehaviour
    {
        public delegate void CountDownCallback(object obj, GameObject gameObj);

        private float mLeftTime;
        private object mParam;
        private CountDownCallback mCallback;

        public void InitTimer(float time, object obj, CountDownCallback callback)
        {
            mLeftTime = time;
            mParam = obj;
            mCallback = callback;
        }

        public void ClearTimer()
        {
            mCallback = null;
            mParam = null;
        }

        void Update()
        {
            if (mCallback == null)
            {
                return;
            }
            mLeftTime -= Time.deltaTime;
            if (mLeftTime <= 0f)
            {
                CountDownCallback callback = mCallback;
                object param = mParam;
                ClearTimer();
                callback(param, gameObject);
            }
        }
    }
}
