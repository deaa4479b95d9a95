// Stand-in for the Unity engine (UnityEngine): WWW, a plain HTTP GET done when it is constructed.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public WWW(string url)
        {
            Host.Print("WWW GET " + url);
            try
            {
                var uri = new Uri(url);
                bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : client.GetByteArrayAsync(uri).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
                Host.Print("WWW error " + url + ": " + error);
            }
        }

        /// <summary>
        /// Always true: the constructor blocks until the request ends, where Unity's WWW finishes
        /// over later frames.
        /// </summary>
        public bool isDone { get { return true; } }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }

        public override bool keepWaiting { get { return !isDone; } }
    }
}
