// Stand-in for the weather.gov servers, which can't be reached here: a small HTTP server on
// 127.0.0.1 that takes requests in proxy form (the whole address in the request line) and answers
// by path whatever the host, so that http_proxy=http://127.0.0.1:PORT points the program's fixed
// weather.gov addresses at it. The answers are computed in Answers.cs from StandInData.xml.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace WeatherGovStandIn
{
    public class StandInServer
    {
        private readonly Answers answers;
        private TcpListener listener;

        /// <summary>
        /// Reads StandInData.xml from beside the assembly.
        /// </summary>
        public StandInServer()
        {
            XmlDocument data = new XmlDocument();
            data.Load(Path.Combine(Path.GetDirectoryName(typeof(StandInServer).Assembly.Location), "StandInData.xml"));
            answers = new Answers(data);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// Listens on 127.0.0.1 at the port (0 takes a free one) and answers on background threads.
        /// </summary>
        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread accept = new Thread(AcceptLoop);
            accept.IsBackground = true;
            accept.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
                }
            }
            catch (SocketException)
            {
                // Stop closes the listener.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                try
                {
                    string[] head = ReadHead(stream).Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    string[] requestLine = head[0].Split(' ');
                    int length = 0;
                    foreach (string header in head)
                    {
                        if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        {
                            length = int.Parse(header.Substring(15).Trim());
                        }
                        else if (header.StartsWith("Expect:", StringComparison.OrdinalIgnoreCase))
                        {
                            Write(stream, "HTTP/1.1 100 Continue\r\n\r\n", new byte[0]);
                        }
                    }
                    byte[] body = new byte[length];
                    for (int read = 0; read < length; )
                    {
                        int n = stream.Read(body, read, length - read);
                        if (n == 0)
                            break;
                        read += n;
                    }

                    // A proxy-form target holds the whole address; an origin-form one only the path.
                    string target = requestLine[1];
                    Uri uri = new Uri(target.StartsWith("/") ? "http://localhost" + target : target);
                    Answer answer = answers.Get(requestLine[0], uri, Encoding.UTF8.GetString(body));
                    Console.WriteLine("{0} {1} {2}", requestLine[0], uri, answer.Status);
                    Write(stream, "HTTP/1.1 " + answer.Status + "\r\nContent-Type: " + answer.ContentType +
                        "\r\nContent-Length: " + answer.Body.Length + "\r\nConnection: close\r\n\r\n", answer.Body);
                }
                catch (IOException)
                {
                    // The client closed the connection, as a check that the port is open does.
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Request failed: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Reads the request line and headers, up to the blank line.
        /// </summary>
        private static string ReadHead(Stream stream)
        {
            StringBuilder head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0)
                    throw new IOException("Connection closed before the request's end.");
                head.Append((char)b);
            }
            return head.ToString();
        }

        private static void Write(Stream stream, string head, byte[] body)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(head);
            stream.Write(bytes, 0, bytes.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }
    }
}
