// Plain stand-in for a networked label printer: the FTP greeting (port 21) and the web page (port 80)
// name the model; the job port writes each job's bytes to a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PrinterStandIn
{
    /// <summary>Listens on ports 21, 80 and the job port of one loopback address.</summary>
    public class LabelPrinter : IDisposable
    {
        private readonly IPAddress address;
        private readonly string model;
        private readonly string outputFolder;
        private readonly int jobPort;
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly List<string> jobs = new List<string>();

        /// <summary>Jobs are written to outputFolder; nothing listens before Start().</summary>
        public LabelPrinter(string address, string model, string outputFolder, int jobPort = 9100)
        {
            this.address = IPAddress.Parse(address);
            this.model = model;
            this.outputFolder = outputFolder;
            this.jobPort = jobPort;
        }

        /// <summary>Paths of the job files written so far, in arrival order (a copy).</summary>
        public IList<string> Jobs
        {
            get
            {
                lock (this.jobs)
                {
                    return new List<string>(this.jobs);
                }
            }
        }

        /// <summary>Starts listening on ports 21, 80 and the job port.</summary>
        public void Start()
        {
            this.Listen(21, this.ServeFtp);
            this.Listen(80, this.ServeHttp);
            this.Listen(this.jobPort, this.ServeJob);
        }

        /// <summary>Stops all listeners and frees the ports.</summary>
        public void Dispose()
        {
            foreach (TcpListener listener in this.listeners)
            {
                listener.Stop();
            }
            this.listeners.Clear();
        }

        private void Listen(int port, Action<NetworkStream> serve)
        {
            TcpListener listener = new TcpListener(this.address, port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            this.listeners.Add(listener);
            new Thread(() => AcceptLoop(listener, serve)) { IsBackground = true }.Start();
        }

        private static void AcceptLoop(TcpListener listener, Action<NetworkStream> serve)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Task.Run(() =>
                    {
                        using (client)
                        {
                            serve(client.GetStream());
                        }
                    }); // an error ends only this connection's task
                }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }

        private void ServeFtp(NetworkStream stream)
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            Write(stream, "220 " + this.model + " FTP server ready\r\n");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Trim().ToUpperInvariant() == "QUIT")
                {
                    Write(stream, "221 Bye\r\n");
                    return;
                }
                Write(stream, "502 Not implemented\r\n");
            }
        }

        private void ServeHttp(NetworkStream stream)
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            string body = "<html><head><title>" + this.model + "</title></head><body><h1>" + this.model + "</h1></body></html>";
            Write(stream, "HTTP/1.0 200 OK\r\nContent-Type: text/html\r\nContent-Length: " + body.Length + "\r\n\r\n" + body);
        }

        private void ServeJob(NetworkStream stream)
        {
            MemoryStream data = new MemoryStream();
            stream.CopyTo(data);
            if (data.Length == 0)
            {
                return;
            }
            lock (this.jobs)
            {
                Directory.CreateDirectory(this.outputFolder);
                string path = Path.Combine(this.outputFolder, string.Format("job-{0:D4}.bin", this.jobs.Count + 1));
                File.WriteAllBytes(path, data.ToArray());
                this.jobs.Add(path);
            }
        }

        private static void Write(NetworkStream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
