// Stand-in for the Unity engine: WWW (file:// paths and 127.0.0.1 URLs) and AssetBundle (a folder of assets read like Resources).
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Downloads a file:// path or an http(s) URL in the background; a coroutine that yields it resumes when it is done.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<byte[]> m_Task;
        AssetBundle m_Bundle;

        public WWW(string url)
        {
            this.url = url;
            m_Task = Fetch(url);
        }

        static Task<byte[]> Fetch(string url)
        {
            if (string.IsNullOrEmpty(url)) return Task.FromException<byte[]>(new ArgumentException("empty URL"));
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = new Uri(url).LocalPath;
                return Task.Run(() => File.ReadAllBytes(path));
            }
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                return s_Http.GetByteArrayAsync(url);
            return Task.Run(() => File.ReadAllBytes(url));
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public string url { get; private set; }
        public bool isDone { get { return m_Task.IsCompleted; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error
        {
            get
            {
                if (!isDone || !m_Task.IsFaulted) return null;
                Exception e = m_Task.Exception?.GetBaseException();
                return e != null ? e.Message : "error";
            }
        }
        public byte[] bytes { get { return isDone && !m_Task.IsFaulted ? m_Task.Result : new byte[0]; } }
        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        /// <summary>The bundle at the local path the URL names (a folder of assets; see AssetBundle).</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (m_Bundle != null) return m_Bundle;
                string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
                return m_Bundle = AssetBundle.CreateFromFile(path);
            }
        }
        public void Dispose() { }
    }

    /// <summary>
    /// A bundle is a folder of assets in the forms Resources reads (text files, prefab views): the bundle file
    /// "x.unity3d" is the folder "x.unity3d" or "x". mainAsset is the first asset in it by name.
    /// </summary>
    public class AssetBundle : Object
    {
        readonly string m_Folder;
        AssetBundle(string folder) { m_Folder = folder; name = Path.GetFileName(folder); }

        public static AssetBundle CreateFromFile(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (Directory.Exists(path)) return new AssetBundle(path);
            string bare = Path.ChangeExtension(path, null);
            return Directory.Exists(bare) ? new AssetBundle(bare) : null;
        }

        public Object mainAsset
        {
            get
            {
                Object[] all = Resources.LoadAllFrom(m_Folder, "", typeof(Object));
                return all.Length > 0 ? all[0] : null;
            }
        }
        public Object Load(string name) { return Resources.LoadFrom(m_Folder, name, typeof(Object)); }
        public Object Load(string name, Type type) { return Resources.LoadFrom(m_Folder, name, type); }
        public bool Contains(string name) { return Load(name) != null; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
