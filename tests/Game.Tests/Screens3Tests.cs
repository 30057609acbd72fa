extern alias server;
using System;
using System.IO;
using System.Threading;
using RENNOTIA;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The stages and game modes (issue 13): each mode's first screen opened as the game opens it,
    /// after a login against the game server's stand-in, and its buttons pressed.
    /// </summary>
    [Collection("Engine")]
    public class Screens3Tests
    {
        /// <summary>A started game, logged in with a new role in the main city.</summary>
        internal sealed class Game : IDisposable
        {
            public readonly server::GameServer.Server Server = new server::GameServer.Server(0);
            private readonly string mData = Path.Combine(Path.GetTempPath(), "GameTests-" + Guid.NewGuid().ToString("N"));

            public Game(int level = 1)
            {
                Server.Start();
                Launcher.Boot.Start(Path.Combine(Launcher.Boot.FindRepoRoot(), "Resources"), mData);
                Launcher.Program.RunFrames(Launcher.Program.StartFrames);
                // The login screen's own path is the login part's; here the role logs in as the net layer does.
                GameObject login = Launcher.Commands.Find("UIRoot/LoginPanel");
                if (login != null) UnityEngine.Object.Destroy(login);
                Launcher.Program.RunFrames(1);
                NetLogicLogin.Instance.host = "127.0.0.1";
                NetLogicLogin.Instance.port = Server.Port;
                NetLogicLogin.Instance.username = "s3" + Guid.NewGuid().ToString("N").Substring(0, 8);
                NetLogicLogin.Instance.password = NetCommon.GetMd5Hash("secret");
                NetLogicLogin.Instance.connectLogin();
                Until(() => NetLogicActor.Instance.m_actorRandomName.Length > 0);
                NetLogicActor.Instance.sendCreateActor(1, NetLogicActor.Instance.m_actorRandomName, 1);
                Until(() => MainRole.Instance.mapid == 1);
                Frames(30);
                MainRole.Instance.level = level;
            }

            /// <summary>Runs frames until done holds or five seconds pass.</summary>
            public void Until(Func<bool> done)
            {
                DateTime end = DateTime.Now.AddSeconds(5);
                while (!done() && DateTime.Now < end)
                {
                    Launcher.Program.RunFrames(1);
                    Thread.Sleep(2);
                }
                Assert.True(done());
            }

            public void Frames(int n)
            {
                for (int i = 0; i < n; i++)
                {
                    Launcher.Program.RunFrames(1);
                    Thread.Sleep(1);
                }
            }

            public void Dispose()
            {
                EngineLoop.Quit();
                Server.Stop();
                try { Directory.Delete(mData, true); } catch (IOException) { }
            }
        }
    }
}
