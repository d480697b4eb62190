// Stand-in for the Unity engine's WWW: a real HTTP GET. A coroutine that yields on it resumes once
// the answer is in (the frame waits for it, so runs are repeatable).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : YieldInstruction
    {
        internal static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        private readonly Task<(string text, string error)> request;

        public WWW(string url)
        {
            request = Get(url);
        }

        private static async Task<(string, string)> Get(string url)
        {
            try
            {
                using HttpResponseMessage response = await client.GetAsync(url);
                string body = await response.Content.ReadAsStringAsync();
                return (body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
            }
            catch (Exception e)
            {
                return (string.Empty, e.Message);
            }
        }

        public bool isDone => request.IsCompleted;

        public string text => request.Result.text;

        public string error => request.Result.error;

        internal override bool keepWaiting => !request.Wait(TimeSpan.FromSeconds(30));
    }
}
