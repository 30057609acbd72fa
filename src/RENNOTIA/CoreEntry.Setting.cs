using System.Text;
using LitJson;

namespace RENNOTIA
{
    public partial class CoreEntry
    {
        /// <summary>
        /// Reads back the player's settings that SettingItem saves: "SoundConfig" (music, effects,
        /// quality as "True|False|True") and "PushConfig" (a JSON array of {id, value}); a missing file
        /// leaves the defaults.
        /// </summary>
        static partial void LoadSetting()
        {
            byte[] sound = NGUITools.Load("SoundConfig");
            if (sound != null)
            {
                string[] values = Encoding.UTF8.GetString(sound).Split('|');
                bool music, eax, quality;
                if (values.Length == 3 && bool.TryParse(values[0], out music) && bool.TryParse(values[1], out eax) && bool.TryParse(values[2], out quality))
                {
                    cfg_bMusicToggle = music;
                    cfg_bEaxToggle = eax;
                    cfg_bQualityToggle = quality;
                }
            }

            byte[] pushConfig = NGUITools.Load("PushConfig");
            if (pushConfig != null)
            {
                JsonData list = JsonMapper.ToObject(Encoding.UTF8.GetString(pushConfig));
                for (int i = 0; i < list.Count; i++)
                {
                    cfg_bPushToggles[(int)list[i]["id"]] = (bool)list[i]["value"];
                }
            }
        }
    }
}
