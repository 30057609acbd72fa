/*
 * Coroutine that never completes on devices reporting 512 MB of memory or less; it shows a dialog
 * whose button quits the application.
 */
using UnityEngine;
using System.Collections;

namespace RENNOTIA
{
    public class SystemChecker : MonoBehaviour
    {

        void Start()
        {

        }

        public IEnumerator Check()
        {
            if (SystemInfo.systemMemorySize <= 512)
            {
                string content = "当前设备内存：" + SystemInfo.systemMemorySize.ToString() + "M, 请使用大于512M的设备";
                TipsDialog.SetSingleText_Original(gameObject, content, "确定", onClose);

                // Waiting forever stops any coroutine that yields on Check from continuing. For
                // example, a device reporting 512 stops here and one reporting 513 passes.
                while (true)
                {
                    yield return new WaitForSeconds(1.0f);
                }
            }

            yield return null;
        }

        void onClose()
        {
            Application.Quit();
        }
    }
}
