// Stand-in for the rest of UnityEngine the game calls: WWW (file and web reads), GUILayout (the
// editor buttons host/ can press), and the Android bridge with its stand-in Java classes.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly byte[] data;
        public string error { get; }
        public WWW(string url)
        {
            try { data = Web.Fetch(url); }
            catch (Exception e) { error = e.Message; }
        }
        public override bool keepWaiting => false;
        public bool isDone => true;
        public byte[] bytes => data;
        public string text => data == null ? "" : System.Text.Encoding.UTF8.GetString(data);
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                if (data != null) t.LoadImage(data);
                return t;
            }
        }
        public void Dispose() { }
    }

    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        /// <summary>True on the OnGUI pass where host/ presses the button with this label.</summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            if (!Engine.inGui || Engine.PendingGuiButton != text) return false;
            // The press is used by the first button under it, as IMGUI uses the event.
            Engine.PendingGuiButton = null;
            Engine.Output("[gui] " + text);
            return true;
        }
    }
}

namespace StandIn
{
    public static class Web
    {
        static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        /// <summary>Set by host/ (--server): a server on this machine (e.g. http://127.0.0.1:8080) that answers for every web host the game names; null: the hosts themselves.</summary>
        public static string Server;
        /// <summary>Reads a file:// or http(s) URL; throws with the reason when it can't.</summary>
        public static byte[] Fetch(string url)
        {
            if (url.StartsWith("file://"))
            {
                string path = url.Substring("file://".Length);
                while (path.StartsWith("//")) path = path.Substring(1);
                return System.IO.File.ReadAllBytes(path);
            }
            if (Server != null) url = Server.TrimEnd('/') + new Uri(url).PathAndQuery;
            var resp = client.GetAsync(url).GetAwaiter().GetResult();
            if (!resp.IsSuccessStatusCode) throw new System.Net.Http.HttpRequestException("HTTP/1.1 " + (int)resp.StatusCode, null, resp.StatusCode);
            return resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
        }
    }
}
