// Stand-in for the SMTP server that MailHelper sends through (System.Net.Mail.SmtpClient): a minimal
// SMTP sink on 127.0.0.1 that speaks EHLO/HELO, AUTH LOGIN, MAIL, RCPT, DATA and QUIT, and keeps
// each message's text as received (headers and encoded body, dot-stuffing undone).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Stubs
{
    public sealed class SmtpSink : IDisposable
    {
        private readonly TcpListener listener;

        public ConcurrentQueue<string> Messages { get; } = new ConcurrentQueue<string>();

        public SmtpSink(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                using (client)
                using (var reader = new StreamReader(client.GetStream(), Encoding.UTF8))
                using (var writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true })
                {
                    Talk(reader, writer);
                }
            }
        }

        private void Talk(StreamReader reader, StreamWriter writer)
        {
            writer.WriteLine("220 127.0.0.1 SMTP sink");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string verb = line.Split(' ')[0].ToUpperInvariant();
                if (verb == "EHLO")
                {
                    writer.WriteLine("250-127.0.0.1");
                    writer.WriteLine("250 AUTH LOGIN");
                }
                else if (verb == "AUTH")
                {
                    // "AUTH LOGIN" may carry the user name; then the password follows.
                    if (line.Split(' ').Length < 3)
                    {
                        writer.WriteLine("334 VXNlcm5hbWU6");
                        reader.ReadLine();
                    }
                    writer.WriteLine("334 UGFzc3dvcmQ6");
                    reader.ReadLine();
                    // Any user name and password are accepted without a check, unlike a real SMTP
                    // server, which refuses wrong credentials.
                    writer.WriteLine("235 2.7.0 Authentication successful");
                }
                else if (verb == "DATA")
                {
                    writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    var message = new StringBuilder();
                    while ((line = reader.ReadLine()) != null && line != ".")
                    {
                        message.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                    }
                    Messages.Enqueue(message.ToString());
                    writer.WriteLine("250 OK");
                }
                else if (verb == "QUIT")
                {
                    writer.WriteLine("221 Bye");
                    return;
                }
                else
                {
                    // HELO, MAIL, RCPT, RSET and NOOP
                    writer.WriteLine("250 OK");
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
