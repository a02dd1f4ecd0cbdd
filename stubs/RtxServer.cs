// Stand-in for the RTX server: an HttpListener on 127.0.0.1 that takes the GB2312 form posted to
// /sendnotify.cgi (MessageService, WebUtils.SendRTX), decodes it and keeps each one received.
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace Stubs
{
    public sealed class RtxServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public ConcurrentQueue<NameValueCollection> Received { get; } = new ConcurrentQueue<NameValueCollection>();

        public RtxServer(int port)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception) when (!listener.IsListening)
            {
                return;
            }
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.ASCII))
            {
                if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/sendnotify.cgi")
                {
                    Received.Enqueue(HttpUtility.ParseQueryString(reader.ReadToEnd(), Encoding.GetEncoding("GB2312")));
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
            }
            context.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
