using agsXMPP;
using agsXMPP.protocol.client;

namespace ZalreZo
{
    /// <summary>
    /// Подключение к Jabber-серверу и пересылка сообщений
    /// </summary>
    public static class Jabber
    {
        static XmppClientConnection xmpp;

        /// <summary>
        /// Подключен ли клиент к Jabber-серверу
        /// </summary>
        public static bool IsConnected
        {
            get { return xmpp != null && xmpp.XmppConnectionState == XmppConnectionState.SessionStarted; }
        }

        /// <summary>
        /// Подключение к Jabber-серверу с текущими настройками
        /// </summary>
        public static void Login()
        {
            if (xmpp != null)
                xmpp.Close();
            xmpp = null;
            if (!CS.UseJabber)
                return;
            xmpp = new XmppClientConnection();
            xmpp.Server = CS.JServ;
            xmpp.Port = CS.JPort;
            xmpp.Username = CS.JID;
            xmpp.Password = CS.JPass;
            xmpp.Open();
        }

        /// <summary>
        /// Пересылка сообщения на CS.JIDRedirect
        /// </summary>
        public static void SendRedirectMessage(string text)
        {
            xmpp.Send(new Message(new Jid(CS.JIDRedirect), MessageType.chat, text));
        }
    }
}
