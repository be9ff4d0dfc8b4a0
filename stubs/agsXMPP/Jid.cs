// Stand-in for agsXMPP's Jid and protocol.client.Message (AG-Software agsXMPP SDK): the members ZalreZo.Jabber calls.
// Not agsXMPP code.
using System.Xml.Linq;

namespace agsXMPP
{
    public class Jid
    {
        readonly string m_Jid;

        public Jid(string jid)
        {
            m_Jid = jid;
        }

        public override string ToString()
        {
            return m_Jid;
        }
    }
}

namespace agsXMPP.protocol.client
{
    public enum MessageType
    {
        chat
    }

    public class Message
    {
        readonly XElement m_Element;

        public Message(Jid to, MessageType type, string body)
        {
            XNamespace ns = "jabber:client";
            m_Element = new XElement(ns + "message", new XAttribute("to", to.ToString()), new XAttribute("type", type.ToString()),
                new XElement(ns + "body", body));
        }

        /// <summary>The stanza as XML.</summary>
        public override string ToString()
        {
            return m_Element.ToString(SaveOptions.DisableFormatting);
        }
    }
}

namespace agsXMPP.Collections
{
    /// <summary>Holds the namespace that 001_ZalreZo names in a using line (Delegates.cs); nothing in it is used.</summary>
    internal static class NamespaceHolder
    {
    }
}
