// The start of the game: does what the Unity engine does when the player opens the game, and no more.
using System;
using System.IO;
using UnityEngine;

namespace Launcher
{
    /// <summary>
    /// Starts the game as Unity would: points the engine at the repository's Resources folder and a
    /// data folder, then puts up what the first scene holds: the objects of its view (FirstScene: the
    /// "logic" object, its music source and LoginMgr) and the boot object with CoreEntry.
    /// The game's own code does the rest.
    /// Types of the game are looked up by name, so a part of it that is not built yet is skipped.
    /// </summary>
    public static class Boot
    {
        public const string CoreEntryType = "RENNOTIA.CoreEntry";
        /// <summary>The first scene: the objects of its view (Resources/Scenes/LoginUI, when there is one) come up with those below.</summary>
        public const string FirstScene = "LoginUI";

        /// <summary>
        /// The repository's top folder: the first folder holding Game.sln above the working folder,
        /// else above the program's own folder; null when there is none.
        /// </summary>
        public static string FindRepoRoot()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (File.Exists(Path.Combine(dir.FullName, "Game.sln")))
                    {
                        return dir.FullName;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Points the engine at the folders and creates the first scene's objects; returns the boot
        /// object (null when CoreEntry is not in the build).
        /// </summary>
        public static GameObject Start(string resourcesRoot, string dataRoot)
        {
            EngineLoop.Init(resourcesRoot, dataRoot);
            Type coreEntry = FindType(CoreEntryType);
            if (coreEntry == null)
            {
                Console.Error.WriteLine("launcher: " + CoreEntryType + " is not in the build");
                return null;
            }
            EngineLoop.PutUpScene(FirstScene);
            GameObject boot = new GameObject("CoreEntry");
            boot.AddComponent(coreEntry);
            return boot;
        }

        /// <summary>A type by its full name in the game's or a stand-in's assembly; null when none has it.</summary>
        public static Type FindType(string fullName)
        {
            foreach (string assemblyName in new[] { "Game", "NGUI", "UnityEngine" })
            {
                Type byName = Type.GetType(fullName + ", " + assemblyName, false);
                if (byName != null)
                {
                    return byName;
                }
            }
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(fullName, false);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }
    }
}
