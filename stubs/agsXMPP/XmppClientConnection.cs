// Stand-in for agsXMPP's XmppClientConnection (AG-Software agsXMPP SDK): the members ZalreZo.Jabber calls.
// Speaks XMPP itself over plain TCP: stream, SASL PLAIN, resource bind, session, <message>. No TLS, no SRV look-up.
// Not agsXMPP code.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using agsXMPP.protocol.client;

namespace agsXMPP
{
    public enum XmppConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
        Authenticating,
        Authenticated,
        Binding,
        Binded,
        SessionStarted
    }

    public class XmppClientConnection
    {
        static readonly XNamespace NsClient = "jabber:client";
        static readonly XNamespace NsSasl = "urn:ietf:params:xml:ns:xmpp-sasl";
        static readonly XNamespace NsBind = "urn:ietf:params:xml:ns:xmpp-bind";
        static readonly XNamespace NsSession = "urn:ietf:params:xml:ns:xmpp-session";

        TcpClient m_Client;
        Stream m_Stream;
        XmlReader m_Reader;
        readonly object m_WriteLock = new object();
        int m_Id;
        bool m_Closed;

        public string Server { get; set; }
        public int Port { get; set; } = 5222;
        public string Username { get; set; }
        public string Password { get; set; }
        public string Resource { get; set; } = "agsXMPP";
        public XmppConnectionState XmppConnectionState { get; private set; }

        /// <summary>Connects and logs in on a background thread, as agsXMPP's Open does.</summary>
        public void Open()
        {
            new Thread(Run) { IsBackground = true }.Start();
        }

        public void Close()
        {
            TcpClient client;
            lock (m_WriteLock)
            {
                m_Closed = true;
                client = m_Client;
            }
            if (client == null)
                return;
            try
            {
                Write("</stream:stream>");
            }
            catch (Exception)
            {
            }
            client.Close();
        }

        public void Send(Message msg)
        {
            Write(msg.ToString());
        }

        void Run()
        {
            try
            {
                XmppConnectionState = XmppConnectionState.Connecting;
                TcpClient client = new TcpClient(Server, Port);
                lock (m_WriteLock)
                {
                    m_Client = client;
                    if (m_Closed)
                        throw new IOException("closed");
                }
                m_Stream = client.GetStream();
                XmppConnectionState = XmppConnectionState.Connected;
                OpenStream();

                XmppConnectionState = XmppConnectionState.Authenticating;
                string plain = Convert.ToBase64String(Encoding.UTF8.GetBytes("\0" + Username + "\0" + Password));
                Write(new XElement(NsSasl + "auth", new XAttribute("mechanism", "PLAIN"), plain));
                XElement answer = ReadElement();
                if (answer == null || answer.Name != NsSasl + "success")
                    throw new IOException("SASL PLAIN: " + answer);
                XmppConnectionState = XmppConnectionState.Authenticated;
                OpenStream();

                XmppConnectionState = XmppConnectionState.Binding;
                Query(new XElement(NsBind + "bind", new XElement(NsBind + "resource", Resource)));
                XmppConnectionState = XmppConnectionState.Binded;
                Query(new XElement(NsSession + "session"));
                XmppConnectionState = XmppConnectionState.SessionStarted;

                // incoming stanzas are read and dropped until the server closes the stream
                while (ReadElement() != null)
                {
                }
            }
            catch (Exception)
            {
            }
            XmppConnectionState = XmppConnectionState.Disconnected;
            if (m_Client != null)
                m_Client.Close();
        }

        /// <summary>Opens the stream to Server and reads the server's stream header and features.</summary>
        void OpenStream()
        {
            Write("<?xml version='1.0'?><stream:stream to='" + System.Security.SecurityElement.Escape(Server) +
                  "' xmlns='jabber:client' xmlns:stream='http://etherx.jabber.org/streams' version='1.0'>");
            m_Reader = XmlReader.Create(m_Stream, new XmlReaderSettings { IgnoreWhitespace = true });
            m_Reader.MoveToContent();
            ReadElement(); // <stream:features>
        }

        /// <summary>Sends an iq of type set and waits for its result.</summary>
        void Query(XElement child)
        {
            string id = "ags" + (++m_Id);
            Write(new XElement(NsClient + "iq", new XAttribute("type", "set"), new XAttribute("id", id), child));
            XElement answer;
            do
            {
                answer = ReadElement();
                if (answer == null)
                    throw new IOException("stream closed");
            } while (answer.Name != NsClient + "iq" || (string)answer.Attribute("id") != id);
            if ((string)answer.Attribute("type") != "result")
                throw new IOException(answer.ToString());
        }

        /// <summary>Reads the next top-level element of the stream; null when the stream ends.</summary>
        XElement ReadElement()
        {
            while (m_Reader.Read())
            {
                if (m_Reader.NodeType == XmlNodeType.EndElement && m_Reader.Depth == 0)
                    return null;
                if (m_Reader.NodeType == XmlNodeType.Element && m_Reader.Depth == 1)
                    using (XmlReader sub = m_Reader.ReadSubtree())
                        return XElement.Load(sub);
            }
            return null;
        }

        void Write(XElement e)
        {
            Write(e.ToString(SaveOptions.DisableFormatting));
        }

        void Write(string xml)
        {
            byte[] data = Encoding.UTF8.GetBytes(xml);
            lock (m_WriteLock)
                m_Stream.Write(data, 0, data.Length);
        }
    }
}
