// Stand-in for UnityEngine.WWW: a real HTTP GET through HttpClient; a coroutine that yields it waits until the download ends.
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        /// <summary>Stand-in only: the HTTP proxy downloads go through (e.g. "http://127.0.0.1:8080"); null takes the system's (HTTP_PROXY).</summary>
        public static string proxy;
        static WWW() => Host.HostReset += () => proxy = null;

        readonly Task download;
        public string url { get; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string error { get; private set; }
        public bool isDone => download.IsCompleted;
        public override bool keepWaiting => !isDone;
        public string text => Encoding.UTF8.GetString(bytes);
        /// <summary>No image decoding here: a placeholder texture named after the address.</summary>
        public Texture2D texture => new Texture2D { name = url };

        public WWW(string url)
        {
            this.url = url;
            download = Get(proxy);
        }

        async Task Get(string through)
        {
            try
            {
                using var handler = new HttpClientHandler();
                if (through != null) handler.Proxy = new WebProxy(through);
                using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
                using var response = await client.GetAsync(url);
                bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }
    }
}
