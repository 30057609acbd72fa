/*
 * Boots the game from the repository's Resources folder into an empty temporary data folder, runs
 * the launcher's start frames and checks that the login panel is active and on screen. The
 * collection declared here makes every test that joins "Engine" run one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The tests that drive the engine stand-in's frame loop; they share it, so they run one at a time.</summary>
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection
    {
    }

    [Collection("Engine")]
    public class StartTests
    {
        [Fact]
        public void TheStartThroughCoreEntryShowsTheLoginPanel()
        {
            string root = Launcher.Boot.FindRepoRoot();
            // A GUID-named folder keeps each run's saved data apart. The finally block removes it
            // with everything in it.
            string data = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));
            try
            {
                Assert.NotNull(Launcher.Boot.Start(Path.Combine(root, "Resources"), data));
                Launcher.Program.RunFrames(Launcher.Program.StartFrames);

                GameObject login = Launcher.Commands.Find("UIRoot/LoginPanel");
                Assert.NotNull(login);
                Assert.True(login.activeInHierarchy);
                Assert.Contains("UIRoot/LoginPanel", Launcher.Commands.Screen());
            }
            finally
            {
                // The engine is stopped in finally, so a failed assertion still leaves the shared
                // loop stopped for the next test.
                EngineLoop.Quit();
                Directory.Delete(data, true);
            }
        }
    }
}
