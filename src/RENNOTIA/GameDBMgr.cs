using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>A place where an actor appears: position and facing (Euler angles).</summary>
    public class SpawnPlayer
    {
        public Vector3 pos;
        public Vector3 angle;
    }

    /// <summary>A monster placed in a scene; disabled ones are not spawned.</summary>
    public class SpawnMonster
    {
        public int resID;
        public bool enable;
        public Vector3 pos;
        public Vector3 angle;
        /// <summary>The wave it comes with, from 1 (the map's monsters that come after the earlier waves fell).</summary>
        public int wave = 1;
    }

    /// <summary>How a skill class is shown: the prefab of its effect object, and the steps (damage ...) of its cast.</summary>
    public class SkillClassDisplayDesc
    {
        public int ID;
        public string prefabPath;
        public List<ISkillCellData> castStageDataList = new List<ISkillCellData>();
    }

    /// <summary>
    /// The game's scene database: where players, enemies and monsters appear on each map, and the
    /// display of the skill classes. loadDatas reads the text asset Data/GameDB, one record a line,
    /// fields split by blanks, '#' starting a comment:
    ///   player|enemy|other|challenge MAPID X Y Z AX AY AZ   (spawn points of a map, in order)
    ///   monster MAPID RESID ENABLE(0/1) X Y Z AX AY AZ [WAVE] (monsters placed on a map; WAVE from 1, 1 when not given)
    ///   skilldisplay ID PREFABPATH                         (skill class display)
    /// The points asked for without a map are those of the map being played (MainRole.mapid).
    /// </summary>
    public class GameDBMgr
    {
        public const string DB_PATH = "Data/GameDB";

        private Dictionary<string, Dictionary<int, List<SpawnPlayer>>> m_spawnPoints = new Dictionary<string, Dictionary<int, List<SpawnPlayer>>>();
        private Dictionary<int, List<SpawnMonster>> m_monsters = new Dictionary<int, List<SpawnMonster>>();
        private Dictionary<int, SkillClassDisplayDesc> m_skillDisplays = new Dictionary<int, SkillClassDisplayDesc>();

        /// <summary>
        /// (Re)reads the database; the argument is not used by the plain data file. A missing file
        /// leaves everything empty.
        /// </summary>
        public void loadDatas(int type = 0)
        {
            m_spawnPoints.Clear();
            m_monsters.Clear();
            m_skillDisplays.Clear();
            TextAsset asset = CoreEntry.gResLoader.Load(DB_PATH, typeof(TextAsset), 0, string.Empty) as TextAsset;
            if (asset == null)
            {
                return;
            }
            foreach (string rawLine in asset.text.Split('\n'))
            {
                string line = rawLine;
                int comment = line.IndexOf('#');
                if (comment >= 0)
                {
                    line = line.Substring(0, comment);
                }
                string[] f = line.Split(new char[] { ' ', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0)
                {
                    continue;
                }
                switch (f[0])
                {
                    case "monster":
                        SpawnMonster monster = new SpawnMonster();
                        monster.resID = int.Parse(f[2]);
                        monster.enable = f[3] != "0";
                        monster.pos = ReadVector(f, 4);
                        monster.angle = ReadVector(f, 7);
                        if (f.Length > 10) monster.wave = int.Parse(f[10]);
                        GetList(m_monsters, int.Parse(f[1])).Add(monster);
                        break;
                    case "skilldisplay":
                        SkillClassDisplayDesc display = new SkillClassDisplayDesc();
                        display.ID = int.Parse(f[1]);
                        display.prefabPath = f[2];
                        m_skillDisplays[display.ID] = display;
                        break;
                    default:
                        SpawnPlayer point = new SpawnPlayer();
                        point.pos = ReadVector(f, 2);
                        point.angle = ReadVector(f, 5);
                        Dictionary<int, List<SpawnPlayer>> byMap;
                        if (!m_spawnPoints.TryGetValue(f[0], out byMap))
                        {
                            byMap = new Dictionary<int, List<SpawnPlayer>>();
                            m_spawnPoints[f[0]] = byMap;
                        }
                        GetList(byMap, int.Parse(f[1])).Add(point);
                        break;
                }
            }
        }

        /// <summary>The first player spawn point of the current map; null when it has none.</summary>
        public SpawnPlayer PlayerSpawnPoint
        {
            get { return First(GetPoints("player")); }
        }

        /// <summary>The first enemy spawn point of the current map; null when it has none.</summary>
        public SpawnPlayer EnemyPlayerSpawnPoint
        {
            get { return First(GetPoints("enemy")); }
        }

        /// <summary>Where the other players of the current map may appear.</summary>
        public List<SpawnPlayer> OtherPlayerSpawnPointList
        {
            get { return GetPoints("other"); }
        }

        /// <summary>The team's spawn points on the current map.</summary>
        public SpawnPlayer[] GetSpawnPlayerPos()
        {
            return GetPoints("player").ToArray();
        }

        /// <summary>The challenged team's spawn points on the current map.</summary>
        public SpawnPlayer[] GetSpawnChallengePlayerPos()
        {
            return GetPoints("challenge").ToArray();
        }

        public SpawnMonster[] GetSpawnMonsterInfo(int mapId)
        {
            List<SpawnMonster> list;
            return m_monsters.TryGetValue(mapId, out list) ? list.ToArray() : new SpawnMonster[0];
        }

        public SkillClassDisplayDesc GetSkillClassDisplayDesc(int id)
        {
            SkillClassDisplayDesc desc;
            return m_skillDisplays.TryGetValue(id, out desc) ? desc : null;
        }

        /// <summary>
        /// Starts the combo order of the skill again from its first step; the plain database keeps
        /// no combo order, so there is nothing to reset.
        /// </summary>
        public void ResetComposeSkillOrder(int skillID)
        {
        }

        private List<SpawnPlayer> GetPoints(string kind)
        {
            Dictionary<int, List<SpawnPlayer>> byMap;
            List<SpawnPlayer> list;
            if (m_spawnPoints.TryGetValue(kind, out byMap) && byMap.TryGetValue(MainRole.Instance.mapid, out list))
            {
                return list;
            }
            return new List<SpawnPlayer>();
        }

        private static SpawnPlayer First(List<SpawnPlayer> list)
        {
            return list.Count > 0 ? list[0] : null;
        }

        private static List<T> GetList<T>(Dictionary<int, List<T>> map, int key)
        {
            List<T> list;
            if (!map.TryGetValue(key, out list))
            {
                list = new List<T>();
                map[key] = list;
            }
            return list;
        }

        private static Vector3 ReadVector(string[] f, int start)
        {
            return new Vector3(float.Parse(f[start], CultureInfo.InvariantCulture),
                float.Parse(f[start + 1], CultureInfo.InvariantCulture),
                float.Parse(f[start + 2], CultureInfo.InvariantCulture));
        }
    }
}
