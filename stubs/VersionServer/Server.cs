// Stands in for the game's version server: a small HTTP server on 127.0.0.1 that serves
// ElemensionalRift/erkcvc.xml. It answers plain requests and requests sent to it as a proxy
// (an absolute URL in the request line), so the game's own URL reaches it through http_proxy.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace VersionServer
{
    public class Server : IDisposable
    {
        public const string c_sPath = "/ElemensionalRift/erkcvc.xml";
        readonly TcpListener m_Listener;
        readonly Func<string> m_Document;
        readonly CancellationTokenSource m_Stop = new CancellationTokenSource();

        public int Port { get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; } }

        public Server(int a_iPort, Func<string> a_Document)
        {
            m_Document = a_Document;
            m_Listener = new TcpListener(IPAddress.Loopback, a_iPort);
            m_Listener.Start();
            Task.Run(Accept);
        }

        async Task Accept()
        {
            while (!m_Stop.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await m_Listener.AcceptTcpClientAsync(m_Stop.Token); }
                catch (Exception) { return; }
                _ = Task.Run(() => Answer(client));
            }
        }

        void Answer(TcpClient a_Client)
        {
            using (a_Client)
            using (NetworkStream stream = a_Client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine() ?? "";
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                string[] parts = requestLine.Split(' ');
                string target = parts.Length > 1 ? parts[1] : "";
                // A proxy request names the whole URL; keep its path.
                Uri absolute;
                if (Uri.TryCreate(target, UriKind.Absolute, out absolute)) target = absolute.AbsolutePath;
                int status = 404;
                string body = "Not found";
                if (parts[0] == "GET" && target == c_sPath)
                {
                    status = 200;
                    body = m_Document();
                }
                byte[] content = Encoding.UTF8.GetBytes(body);
                string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\n" +
                              "Content-Type: " + (status == 200 ? "text/xml" : "text/plain") + "; charset=utf-8\r\n" +
                              "Content-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(content, 0, content.Length);
            }
        }

        public void Dispose()
        {
            m_Stop.Cancel();
            m_Listener.Stop();
        }
    }
}
