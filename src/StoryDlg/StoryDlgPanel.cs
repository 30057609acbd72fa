using System.Collections;
using UnityEngine;

namespace StoryDlg
{
    /// <summary>
    /// Shows a story dialogue line by line: the speaker's name and words in the labels found under
    /// this object ("SpeakerName", "Words"), each line for its IntervalTime, then hides itself and
    /// tells StoryDlgManager the story ended. The stop button ends it at once.
    /// </summary>
    public class StoryDlgPanel : MonoBehaviour
    {
        public enum StoryDlgType
        {
            Normal,
            Login,
        }

        private StoryDlgInfo m_info;
        private Coroutine m_playing;

        public void OnTriggerStory(StoryDlgInfo info)
        {
            if (m_playing != null)
            {
                StopCoroutine(m_playing);
            }
            m_info = info;
            gameObject.SetActive(true);
            StoryDlgManager.Instance.NotifyStoryStart();
            m_playing = StartCoroutine(Play(info));
        }

        public void OnStopBtnClicked()
        {
            if (m_playing != null)
            {
                StopCoroutine(m_playing);
            }
            Finish();
        }

        private IEnumerator Play(StoryDlgInfo info)
        {
            foreach (StoryDlgItem item in info.StoryItems)
            {
                SetLabel("SpeakerName", item.SpeakerName);
                SetLabel("Words", item.Words);
                yield return new WaitForSeconds(item.IntervalTime);
            }
            yield return new WaitForSeconds(info.IntervalTime);
            Finish();
        }

        private void Finish()
        {
            m_playing = null;
            if (m_info == null)
            {
                return;
            }
            int storyId = m_info.ID;
            m_info = null;
            gameObject.SetActive(false);
            StoryDlgManager.Instance.NotifyStoryEnd(storyId);
        }

        private void SetLabel(string childName, string text)
        {
            foreach (UILabel label in GetComponentsInChildren<UILabel>(true))
            {
                if (label.name == childName)
                {
                    label.text = text;
                }
            }
        }
    }
}
