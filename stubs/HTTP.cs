// Stand-in for the UniWeb HTTP library: a real HTTP request; Send() gives what a coroutine yields
// on until the answer is in. A failed connection sets exception; any status gives a response.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace HTTP
{
    public class Headers
    {
        internal readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public void Set(string name, string value) => values[name] = value;
    }

    public class Response
    {
        public int status;
        public string Text;
    }

    public class Request
    {
        private readonly string method, url;
        public Headers headers = new Headers();
        public Response response;
        public Exception exception;

        public Request(string method, string url)
        {
            this.method = method;
            this.url = url;
        }

        public YieldInstruction Send() => new Sending(Run());

        private async Task Run()
        {
            HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url) { Content = new ByteArrayContent(new byte[0]) };
            foreach (KeyValuePair<string, string> h in headers.values)
            {
                if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value)) message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
            }
            try
            {
                using HttpResponseMessage answer = await WWW.client.SendAsync(message);
                response = new Response { status = (int)answer.StatusCode, Text = await answer.Content.ReadAsStringAsync() };
            }
            catch (Exception e)
            {
                exception = e;
            }
        }

        private sealed class Sending : YieldInstruction
        {
            private readonly Task task;

            public Sending(Task task) { this.task = task; }

            /// <summary>
            /// Each check blocks the calling thread for up to 30 seconds while the request runs,
            /// and a timeout only means waiting again; UniWeb itself sends on a worker thread
            /// without holding up the frame.
            /// </summary>
            internal override bool keepWaiting => !task.Wait(TimeSpan.FromSeconds(30));
        }
    }
}
