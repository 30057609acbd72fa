using System;
using UnityEngine;

namespace RENNOTIA
{
    public enum LogLevel
    {
        INFO,
        WARNING,
        ERROR,
    }

    /// <summary>
    /// Kind of a line sent to the debug console (ShellMgr.DebugLog).
    /// </summary>
    public enum LOG_TYPE
    {
        LOG_INFO,
        LOG_WARNING,
        LOG_ERROR,
    }

    /// <summary>
    /// The game's logging front: static helpers that write to Unity's log, the debug switches the
    /// client reads, and a component (CoreEntry.gLogMgr) that also runs shared coroutines.
    /// </summary>
    public partial class LogMgr : MonoBehaviour
    {
        /// <summary>Loads through asset bundles when true; the plain Resources folder otherwise.</summary>
        public static bool useAssetBoundle = false;
        /// <summary>GM tools (fps display, cheats) are shown while on.</summary>
        public static bool GMSwitch = false;
        public static bool isDebug = false;
        /// <summary>Activities count as open without asking the server while on.</summary>
        public static bool isDebugActivity = false;

        /// <summary>
        /// The main log outputs; they are delegates so a build can point them elsewhere (and
        /// callers may Invoke them).
        /// </summary>
        public static Action<object> UnityLog = Debug.Log;
        public static Action<object> UnityWarning = Debug.LogWarning;
        public static Action<object> UnityError = Debug.LogError;

        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void DebugLog(object message)
        {
            if (isDebug)
            {
                Debug.Log(message);
            }
        }

        public static void LogWarning(object message)
        {
            Debug.LogWarning(message);
        }

        public static void WarningLog(object message)
        {
            Debug.LogWarning(message);
        }

        public static void LogError(object message)
        {
            Debug.LogError(message);
        }

        public static void ErrorLog(object message)
        {
            Debug.LogError(message);
        }

        /// <summary>
        /// A tagged line, e.g. Log(LogLevel.ERROR, "SkillComboMgr", "...") writes "[SkillComboMgr] ..."
        /// as an error.
        /// </summary>
        public void Log(LogLevel level, string tag, string message)
        {
            string line = "[" + tag + "] " + message;
            switch (level)
            {
                case LogLevel.ERROR:
                    Debug.LogError(line);
                    break;
                case LogLevel.WARNING:
                    Debug.LogWarning(line);
                    break;
                default:
                    Debug.Log(line);
                    break;
            }
        }
    }
}
