// Stand-in for the game server: the command line, and the HTTP files (server list, version, notices).
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// GameServer [--port N] [--http-port N] [--www DIR] [--level N]: TCP on 127.0.0.1:N (0 or none picks a
        /// free port up to 32767, which the client's Int16 port fields can carry), HTTP on
        /// 127.0.0.1 from DIR (default: the www folder beside the program); new roles start at level N (default 1). Prints the ports, then
        /// serves until standard input closes or reads "quit".
        /// </summary>
        public static int Main(string[] args)
        {
            int port = 0;
            int httpPort = -1;
            string www = Path.Combine(AppContext.BaseDirectory, "www");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--http-port": httpPort = int.Parse(args[i + 1]); break;
                    case "--www": www = args[i + 1]; break;
                    case "--level": Server.StartLevel = int.Parse(args[i + 1]); break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            Server server = new Server(port);
            server.Start();
            HttpFiles http = null;
            if (httpPort >= 0)
            {
                http = new HttpFiles(httpPort, www);
                http.Start();
            }
            Console.WriteLine("tcp 127.0.0.1:{0}{1}", server.Port, http != null ? " http 127.0.0.1:" + http.Port : string.Empty);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
            }
            server.Stop();
            if (http != null) http.Stop();
            return 0;
        }
    }

    /// <summary>
    /// Serves the files under a folder by their path, e.g. /gonggao/GongGaoContext.xml; a missing
    /// file answers 404.
    /// </summary>
    public class HttpFiles
    {
        private readonly HttpListener mListener = new HttpListener();
        private readonly string mRoot;
        public int Port { get; private set; }

        public HttpFiles(int port, string root)
        {
            mRoot = Path.GetFullPath(root);
            Port = port != 0 ? port : Server.FreePort();
            mListener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", Port));
        }

        public void Start()
        {
            mListener.Start();
            Thread t = new Thread(Loop);
            t.IsBackground = true;
            t.Start();
        }

        public void Stop()
        {
            mListener.Close();
        }

        private void Loop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = mListener.GetContext(); }
                catch (Exception) { return; }
                string path = Path.GetFullPath(Path.Combine(mRoot, Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/')));
                if (path.StartsWith(mRoot) && File.Exists(path))
                {
                    byte[] data = File.ReadAllBytes(path);
                    ctx.Response.ContentLength64 = data.Length;
                    ctx.Response.OutputStream.Write(data, 0, data.Length);
                }
                else
                {
                    ctx.Response.StatusCode = 404;
                }
                ctx.Response.Close();
            }
        }
    }
}
