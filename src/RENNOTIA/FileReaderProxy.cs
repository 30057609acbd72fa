namespace RENNOTIA
{
    /// <summary>Reads a data file by path; null when it is missing.</summary>
    public delegate byte[] delegate_ReadFile(string path);

    /// <summary>
    /// Where the game's table readers get their files: a handler registered at start (the story
    /// triggers register one that reads through the resource loader).
    /// </summary>
    public static class FileReaderProxy
    {
        private static delegate_ReadFile s_handler;

        public static void RegisterReadFileHandler(delegate_ReadFile handler)
        {
            s_handler = handler;
        }

        /// <summary>The file's bytes through the registered handler; null without one.</summary>
        public static byte[] ReadFile(string path)
        {
            return s_handler != null ? s_handler(path) : null;
        }
    }

    /// <summary>The folder that data paths are relative to.</summary>
    public static class HomePath
    {
        public static string CurHomePath = string.Empty;
    }
}
