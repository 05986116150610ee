/*
 * Small TCP servers on the loopback interface that the delivery tests point the program at: one
 * receives mail and one receives file uploads. The base class starts listening in its constructor
 * and accepts clients on a background thread. Each client gets its own background thread, which
 * hands a UTF-8 line reader and a CRLF writer to the subclass's serve method. Dispose stops the
 * listener and closes the clients, which ends those threads through the exceptions they catch. The
 * mail server keeps each message's text for the test, and the upload server writes stored files
 * below a root folder using a new passive listener for each transfer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// Base of the minimal servers the delivery tests start on this machine: a listener on the
    /// loopback interface (a free port unless one is given), one thread per client, line commands.
    /// </summary>
    internal abstract class LocalServerBase : IDisposable
    {
        /// <summary>
        /// Stopping this listener is what releases the accept loop from its blocking
        /// AcceptTcpClient call.
        /// </summary>
        private readonly TcpListener m_listener;
        /// <summary>
        /// Every accepted client is kept here so Dispose can close it; the list has its own lock
        /// because the accept thread adds to it while Dispose may be iterating.
        /// </summary>
        private readonly List<TcpClient> m_clients = new List<TcpClient>();
        /// <summary>
        /// Volatile so the accept thread sees the flag that Dispose writes.
        /// </summary>
        private volatile bool m_bStopped;

        protected LocalServerBase(int port)
        {
            // A port of 0 lets the system choose any free port; the real number is read back from
            // the bound endpoint after Start.
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            // A background thread, so an undisposed server does not keep the test process alive.
            Thread t = new Thread(acceptLoop);
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>Port the server listens on.</summary>
        public int Port { get; private set; }

        /// <summary>A port on which nothing listens (a server that is down).</summary>
        internal static int freePort()
        {
            // Binding port 0 reveals a free port; stopping the listener right away leaves nothing
            // listening there when the number is returned.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private void acceptLoop()
        {
            while (!m_bStopped)
            {
                TcpClient client;
                // Once Dispose stops the listener, AcceptTcpClient throws and this catch ends the
                // loop.
                try { client = m_listener.AcceptTcpClient(); }
                catch { return; }
                lock (m_clients) m_clients.Add(client);
                // The client variable is declared inside the loop, so each thread captures its own
                // connection.
                Thread t = new Thread(() =>
                {
                    try
                    {
                        // Disposing the client when serve returns, after QUIT or at the end of the
                        // stream, closes the connection.
                        using (client)
                        {
                            NetworkStream stream = client.GetStream();
                            serve(new StreamReader(stream, Encoding.UTF8), new LineWriter(stream));
                        }
                    }
                    catch (IOException) { }
                    catch (ObjectDisposedException) { }
                    catch (SocketException) { }
                });
                t.IsBackground = true;
                t.Start();
            }
        }

        /// <summary>Talks to one client.</summary>
        protected abstract void serve(StreamReader reader, LineWriter writer);

        /// <summary>Waits until the condition holds.</summary>
        internal static bool waitUntil(Func<bool> condition, int milliseconds)
        {
            // Checks the condition before the deadline, so a condition that already holds returns
            // true even with 0 ms. Otherwise it rechecks every 50 ms, about 20 times for 1000 ms,
            // and returns false once past the deadline.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Thread.Sleep(50);
            }
            return true;
        }

        public virtual void Dispose()
        {
            // The flag is set before the listener stops, so the loop does not go on accepting
            // after its blocking call is released.
            m_bStopped = true;
            m_listener.Stop();
            lock (m_clients)
            {
                // Closing each client makes the serve threads' pending reads fail, so they exit
                // through the caught IOException or ObjectDisposedException.
                foreach (TcpClient c in m_clients) c.Close();
            }
        }

        /// <summary>Writes reply lines (CRLF).</summary>
        internal sealed class LineWriter
        {
            private readonly Stream m_stream;
            internal LineWriter(Stream stream) { m_stream = stream; }
            internal void line(string s)
            {
                // Replies are encoded as ASCII and end in CRLF as both protocols expect; flushing
                // after each line makes sure the client has the reply before the server waits for
                // the next command.
                byte[] b = Encoding.ASCII.GetBytes(s + "\r\n");
                m_stream.Write(b, 0, b.Length);
                m_stream.Flush();
            }
        }
    }

    /// <summary>
    /// A minimal SMTP receiver: accepts every sender and recipient and keeps each mail's text.
    /// </summary>
    internal sealed class LocalSmtpServer : LocalServerBase
    {
        /// <summary>
        /// Filled by the client threads and copied by Messages, so both take this list's lock.
        /// </summary>
        private readonly List<string> m_messages = new List<string>();

        public LocalSmtpServer(int port = 0) : base(port) { }

        /// <summary>The mails received so far (header and body as sent).</summary>
        internal string[] Messages { get { lock (m_messages) return m_messages.ToArray(); } }

        protected override void serve(StreamReader reader, LineWriter writer)
        {
            // The 220 greeting comes first, because the client waits for it before sending EHLO.
            writer.line("220 localhost test SMTP receiver");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // The command is the first word, matched without regard to case; arguments are
                // ignored, so any sender and recipient gets 250.
                string cmd = line.Split(' ')[0].ToUpperInvariant();
                switch (cmd)
                {
                    case "EHLO":
                    case "HELO":
                        writer.line("250 localhost");
                        break;
                    case "DATA":
                        writer.line("354 end with <CRLF>.<CRLF>");
                        StringBuilder sb = new StringBuilder();
                        // Collects lines until a lone "."; if the stream ends first, the partial
                        // text is still stored.
                        while ((line = reader.ReadLine()) != null && line != ".")
                        {
                            // Dot-unstuffing: "..abc" becomes ".abc". Each line is stored with
                            // CRLF, and attachment relies on those line ends when it looks for
                            // blank lines and boundaries.
                            sb.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                        }
                        lock (m_messages) m_messages.Add(sb.ToString());
                        writer.line("250 queued");
                        break;
                    case "QUIT":
                        writer.line("221 bye");
                        // Returning ends serve, and the base class then disposes the connection.
                        return;
                    case "MAIL":
                    case "RCPT":
                    case "RSET":
                    case "NOOP":
                        writer.line("250 OK");
                        break;
                    default:
                        writer.line("502 not implemented");
                        break;
                }
            }
        }

        /// <summary>
        /// The bytes of the attachment with the given file name in a received mail (base64 part),
        /// or null.
        /// </summary>
        internal static byte[] attachment(string message, string fileName)
        {
            // Tries the unquoted form name=file first, then the quoted form; both matches ignore
            // case.
            int iName = message.IndexOf("name=" + fileName, StringComparison.OrdinalIgnoreCase);
            if (iName < 0) iName = message.IndexOf("name=\"" + fileName + "\"", StringComparison.OrdinalIgnoreCase);
            if (iName < 0) return null;
            // The part body starts after the first blank line following the name; the blank line's
            // CRLFs fall inside the substring and are removed by the Replace below, together with
            // the line breaks inside the base64 text.
            int iBody = message.IndexOf("\r\n\r\n", iName, StringComparison.Ordinal);
            // The body ends at the next line that starts with "--", which is the MIME boundary
            // line.
            int iEnd = message.IndexOf("\r\n--", iBody, StringComparison.Ordinal);
            return Convert.FromBase64String(message.Substring(iBody, iEnd - iBody).Replace("\r\n", ""));
        }
    }

    /// <summary>
    /// A minimal FTP server on a folder: USER, PASS, SYST, PWD, CWD, MKD, TYPE, PASV/EPSV, STOR,
    /// QUIT (passive mode only).
    /// </summary>
    internal sealed class LocalFtpServer : LocalServerBase
    {
        public LocalFtpServer(string root, int port = 0) : base(port)
        {
            Root = root;
            // The root folder is created if it is missing, so CWD and STOR have a "/" to work in.
            Directory.CreateDirectory(root);
        }

        /// <summary>The folder that is the server's "/".</summary>
        internal string Root { get; private set; }

        /// <summary>
        /// Resolves arg against cwd into a normalised virtual path: "." is dropped and ".." removes
        /// one segment but never goes above "/". For example, cwd "/a/b" with "../c/./d" gives
        /// "/a/c/d", and "/../x" gives "/x".
        /// </summary>
        private string localPath(string cwd, string arg)
        {
            string virt = arg.StartsWith("/") ? arg : cwd.TrimEnd('/') + "/" + arg;
            List<string> parts = new List<string>();
            foreach (string p in virt.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (p == "..") { if (parts.Count > 0) parts.RemoveAt(parts.Count - 1); }
                else if (p != ".") parts.Add(p);
            }
            return "/" + string.Join("/", parts);
        }

        private string toDisk(string virt)
        {
            // The leading slash is trimmed so Path.Combine appends to Root; "/" maps to Root
            // itself.
            return Path.Combine(Root, virt.TrimStart('/'));
        }

        protected override void serve(StreamReader reader, LineWriter writer)
        {
            writer.line("220 localhost test FTP server");
            // The working folder and the passive listener belong to this one connection.
            string cwd = "/";
            TcpListener pasv = null;
            string line;
            try
            {
                while ((line = reader.ReadLine()) != null)
                {
                    int iSpace = line.IndexOf(' ');
                    string cmd = (iSpace < 0 ? line : line.Substring(0, iSpace)).ToUpperInvariant();
                    // The argument is the rest of the line after the first space, trimmed, or ""
                    // when there is none.
                    string arg = iSpace < 0 ? "" : line.Substring(iSpace + 1).Trim();
                    switch (cmd)
                    {
                        // USER and PASS accept any values.
                        case "USER": writer.line("331 password please"); break;
                        case "PASS": writer.line("230 logged in"); break;
                        case "SYST": writer.line("215 UNIX Type: L8"); break;
                        case "TYPE": writer.line("200 type set"); break;
                        case "NOOP": writer.line("200 OK"); break;
                        case "OPTS": writer.line("200 OK"); break;
                        case "PWD": writer.line("257 \"" + cwd + "\" is the current directory"); break;
                        case "CWD":
                            {
                                string target = localPath(cwd, arg);
                                // The working folder changes only to a folder that exists on disk;
                                // otherwise the client gets 550 and cwd stays as it was.
                                if (Directory.Exists(toDisk(target))) { cwd = target; writer.line("250 OK"); }
                                else writer.line("550 no such directory");
                                break;
                            }
                        case "MKD":
                            {
                                string target = localPath(cwd, arg);
                                // An existing folder gets 550; otherwise CreateDirectory also
                                // creates any missing parent folders.
                                if (Directory.Exists(toDisk(target))) writer.line("550 exists");
                                else { Directory.CreateDirectory(toDisk(target)); writer.line("257 \"" + target + "\" created"); }
                                break;
                            }
                        case "PASV":
                        case "EPSV":
                            {
                                // A new PASV or EPSV replaces a listener from an earlier request
                                // that no transfer used.
                                if (pasv != null) pasv.Stop();
                                pasv = new TcpListener(IPAddress.Loopback, 0);
                                pasv.Start();
                                IPEndPoint ep = (IPEndPoint)pasv.LocalEndpoint;
                                if (cmd == "EPSV")
                                {
                                    // The EPSV reply carries only the port; the client reuses the
                                    // control connection's address.
                                    writer.line("229 Entering Extended Passive Mode (|||" + ep.Port + "|)");
                                }
                                else
                                {
                                    // The PASV reply gives the four address bytes and the port as
                                    // two bytes: port 50000 becomes 195,80, since 195 × 256 + 80 =
                                    // 50000.
                                    byte[] a = ep.Address.GetAddressBytes();
                                    writer.line(string.Format("227 Entering Passive Mode ({0},{1},{2},{3},{4},{5})",
                                        a[0], a[1], a[2], a[3], ep.Port / 256, ep.Port % 256));
                                }
                                break;
                            }
                        case "STOR":
                            {
                                // STOR needs a passive listener from a prior PASV or EPSV.
                                if (pasv == null) { writer.line("425 use PASV first"); break; }
                                string target = toDisk(localPath(cwd, arg));
                                // The parent folder must already exist; STOR does not create
                                // folders.
                                if (!Directory.Exists(Path.GetDirectoryName(target))) { writer.line("553 no such directory"); break; }
                                writer.line("150 opening data connection");
                                // Accepts one data connection and copies until the client closes
                                // its side; File.Create overwrites an existing file of the same
                                // name.
                                using (TcpClient data = pasv.AcceptTcpClient())
                                using (FileStream fs = File.Create(target))
                                {
                                    data.GetStream().CopyTo(fs);
                                }
                                // Each passive listener serves a single transfer, so the next STOR
                                // needs another PASV or EPSV.
                                pasv.Stop();
                                pasv = null;
                                writer.line("226 transfer complete");
                                break;
                            }
                        case "QUIT": writer.line("221 bye"); return;
                        default: writer.line("502 not implemented"); break;
                    }
                }
            }
            finally
            {
                // Stops a passive listener that is still open when the client leaves without
                // storing or the connection fails.
                if (pasv != null) pasv.Stop();
            }
        }
    }
}
