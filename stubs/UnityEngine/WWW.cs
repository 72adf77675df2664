// Stand-in of the Unity engine: WWW fetches its URL with HttpClient, through the proxy that
// http_proxy names, so that a run points it at a listener on this machine.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        readonly Task task;

        public WWW(string url) { task = Fetch(url); }

        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>Null on success, the failure's text otherwise.</summary>
        public string error { get { return task.IsFaulted ? task.Exception.GetBaseException().Message : null; } }

        static async Task Fetch(string url)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            var handler = new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy != null ? new WebProxy(proxy) : null };
            using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
                (await client.GetAsync(url)).EnsureSuccessStatusCode();
        }
    }
}
