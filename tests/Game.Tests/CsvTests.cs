/*
 * Loads the game's config tables from the repo's Resources folder through EngineLoop.Init and
 * checks lookups by number key and by text key, both directions of the awakening-stone map, and
 * what a missing row or table gives. The constructor walks up from the test binary's folder to
 * find that Resources folder before each test. The "Engine" collection keeps these tests from
 * running alongside the others that share the engine's singletons.
 */
using System.IO;
using Configs;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The config tables, loaded from the data files under the repo's Resources/Config.</summary>
    [Collection("Engine")]
    public class CsvTests
    {
        public CsvTests()
        {
            string dir = System.AppContext.BaseDirectory;
            // Climbs one parent per pass until a folder holding Resources/Config is found; past
            // the root, GetDirectoryName gives null and Path.Combine then throws
            // ArgumentNullException.
            while (!Directory.Exists(Path.Combine(dir, "Resources", "Config")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            // The second argument is a fixed folder under the system temp path, so every run of
            // these tests shares it.
            EngineLoop.Init(Path.Combine(dir, "Resources"), Path.Combine(Path.GetTempPath(), "GameTestsData"));
        }

        [Fact]
        public void RoleSelectionCardsComeFromGlobalConfigAndCardTable()
        {
            GlobalConfigure global = CsvMgr.GetGlobalConfig();
            Assert.Equal(new[] { 101, 102, 103 }, global.LoginCard);

            // Index 1 is the second login card, 102 by the assert above.
            Card card = CsvLoader.GetRecordCard(global.LoginCard[1]);
            Assert.Equal("武将二", card.name);
            Assert.Equal(2002, card.creatureID);
            Assert.Equal((sbyte)2, card.cardCamp);
        }

        [Fact]
        public void TextKeyRowIsFoundByItsKey()
        {
            // The star-attribute table is keyed by text such as "1001_2", not by a number.
            Assert.Equal(240, CsvLoader.GetRecordCardStarAttr("1001_2").maxHPAdd);
        }

        [Fact]
        public void AwakeningStonesMapBothWaysFromTheirDataBaseTable()
        {
            Assert.NotNull(RENNOTIA.HeroWakeupMgr.Instance);

            // Item 5002 maps to buff 802 and buff 801 back to item 5001, so both lookups are read
            // from the same table.
            Assert.Equal(5002, RENNOTIA.HeroWakeupMgr.GetItemByBuff(802));
            Assert.Equal(801, RENNOTIA.HeroWakeupMgr.GetBuffByItem(5001));
            Assert.Equal(2, CsvMgr.Instance.loadFile("Awakenskill").Count);
        }

        [Fact]
        public void MissingIdIsLoggedAndGivesNullAndMissingTableGivesNull()
        {
            // The engine's log hook is saved so the finally block puts it back even when the
            // assert fails, and later tests log as before.
            System.Action<object> log = RENNOTIA.LogMgr.UnityLog;
            string logged = null;
            // Only the last message is kept, so the asserts below check the one about the missing
            // row.
            RENNOTIA.LogMgr.UnityLog = message => logged = (string)message;
            try
            {
                Assert.Null(CsvLoader.GetRecordCard(999));
            }
            finally
            {
                RENNOTIA.LogMgr.UnityLog = log;
            }
            Assert.Contains("Card.csv", logged);
            Assert.Contains("999", logged);
            // An unknown table name gives null instead of an empty list.
            Assert.Null(CsvMgr.Instance.loadFile("NoSuchTable"));
        }
    }
}
