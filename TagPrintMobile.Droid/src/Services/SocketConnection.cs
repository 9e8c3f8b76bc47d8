namespace TagPrintMobile.Droid.Services
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Text.RegularExpressions;
    using TagPrintMobile.Core;
    using TagPrintMobile.Core.Interfaces;

    /// <summary>
    /// Socket Connection
    /// </summary>
    public class SocketConnection : IConnection
    {
        private Socket socket;
        private NetworkStream stream;
        private StreamWriter writer;

        private readonly string host;
        private readonly ushort port;

        private const int ConnectionTimeout = 500;

        public SocketConnection(IConnectable connectable)
        {
            this.host = connectable.HostName;
            this.port = connectable.Port;
        }

        /// <summary>
        /// Tries to connect up to twice with a 500 ms timeout each and closes any connection it
        /// makes; true means a TCP connect to host:port worked.
        /// </summary>
        public bool Reachable
        {
            get
            {
                var open = Open();
                if (!open)
                {
                    open = Open();
                }

                if (open)
                {
                    Close();
                }

                return open;
            }
        }

        /// <summary>
        /// Supported only if the FTP banner or the home page names a model matching TT followed by
        /// 130, 230, 430 or 460.
        /// </summary>
        public bool Qualify()
        {
            var regex = new Regex(@"TT(.*)(130|230|430|460)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            var response = this.PortResponse(21);

            // The older printers don't have 130 in their FTP response
            // and rather seem to have " (XPI)"
            var match = regex.Match(response);
            if (match.Success)
            {
                return true;
            } 
           
            // Falls back to the web page when the FTP banner does not match.
            var webResponse = this.PortResponse(80);
            match = regex.Match(webResponse);
            return match.Success;
        }
        
        private string PortResponse(int port)
        {
            switch (port)
            {
                case 21:
                    return this.FtpResponseFromHost();
                case 80:
                    return this.WebResponseFromHost();
                default:
                    throw new ArgumentException("Unsupported Port");
            }
        }

        private string WebResponseFromHost()
        {
            if (!this.Reachable)
            {
                return string.Empty;
            }
            try
            {
                using (var http = new WebClient())
                {
                    return http.DownloadString("http://" + this.host);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Returns Ftp Response string
        /// </summary>
        private string FtpResponseFromHost()
        {
            if (!this.Reachable)
            {
                return string.Empty;
            }

            try
            {
                // Reads only the first read of the banner, up to 256 bytes; a longer or split
                // banner is truncated, and a host that sends none times out.
                using (var client = new TcpClient(this.host, 21))
                {
                    client.ReceiveTimeout = ConnectionTimeout;

                    var stream = client.GetStream();
                    var data = new byte[256];
                    var bytes = stream.Read(data, 0, data.Length);
                    return Encoding.ASCII.GetString(data, 0, bytes);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public bool Open()
        {
            this.socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                var addresses = Dns.GetHostAddresses(this.host);
                // Uses only the first resolved address; an empty list throws and is reported as
                // failure.
                var address = addresses.First();
                var endPoint = new IPEndPoint(address, this.port);
                
                var result = this.socket.BeginConnect(endPoint, null, null);
                // Waits at most ConnectionTimeout ms for the connect.
                var success = result.AsyncWaitHandle.WaitOne(ConnectionTimeout, false);
                if (!success)
                {
                    this.socket.Close();
                }
                else
                {
                    this.stream = new NetworkStream(this.socket);
                    this.writer = new StreamWriter(this.stream);
                }

                return success;
            }
            catch (Exception)
            {
                Trace.Error("Unable to open socket to : {0}", this.host);
                this.socket.Close();
            }

            return false;
        }
        
        public void Send(string data)
        {
            var bytes = Encoding.ASCII.GetBytes(data);
            this.Send(bytes);
        }

        public void Send(byte[] bytes)
        {
            try
            {
                this.stream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception e)
            {
                Trace.Error(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Needs a prior Open; socket is set to null afterwards, so a second Close throws.
        /// </summary>
        public void Close()
        {
            if (this.writer != null)
            {
                this.writer.Flush();
                this.writer.Close();
                this.writer = null;
            }

            if (this.stream != null)
            {
                this.stream.Flush();
                this.stream.Close();
                this.stream = null;
            }

            this.socket.Shutdown(SocketShutdown.Both);
            this.socket.Close();
            this.socket = null;
        }
    }
}
