using System.Collections.Generic;
using System.Text;
using LitJson;
using RENNOTIA;

namespace StoryDlg
{
    /// <summary>
    /// The story dialogues by id, read by Init from the data file Data/StoryDlg (a JSON array of
    /// StoryDlgInfo, through FileReaderProxy), and the listeners told when a dialogue starts and
    /// when it ends.
    /// </summary>
    public class StoryDlgManager
    {
        public const string DATA_PATH = "Data/StoryDlg";

        public delegate void StoryStartDelegate();
        public delegate void StoryEndDelegate(int storyId);

        private static StoryDlgManager s_instance;
        private Dictionary<int, StoryDlgInfo> m_stories = new Dictionary<int, StoryDlgInfo>();
        private StoryStartDelegate m_onStart;
        private StoryEndDelegate m_onEnd;

        public static StoryDlgManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new StoryDlgManager();
                }
                return s_instance;
            }
        }

        /// <summary>(Re)reads the dialogues; a missing file leaves none.</summary>
        public void Init()
        {
            m_stories.Clear();
            byte[] bytes = FileReaderProxy.ReadFile(DATA_PATH);
            if (bytes == null)
            {
                return;
            }
            foreach (StoryDlgInfo info in JsonMapper.ToObject<List<StoryDlgInfo>>(Encoding.UTF8.GetString(bytes)))
            {
                m_stories[info.ID] = info;
            }
        }

        public StoryDlgInfo GetStoryInfoByID(int id)
        {
            StoryDlgInfo info;
            return m_stories.TryGetValue(id, out info) ? info : null;
        }

        public void AddStoryStartListener(StoryStartDelegate listener)
        {
            m_onStart += listener;
        }

        public void AddStoryEndListener(StoryEndDelegate listener)
        {
            m_onEnd += listener;
        }

        /// <summary>Called by the dialogue panel when a dialogue begins.</summary>
        public void NotifyStoryStart()
        {
            if (m_onStart != null)
            {
                m_onStart();
            }
        }

        /// <summary>Called by the dialogue panel when a dialogue is over or stopped.</summary>
        public void NotifyStoryEnd(int storyId)
        {
            if (m_onEnd != null)
            {
                m_onEnd(storyId);
            }
        }
    }
}
