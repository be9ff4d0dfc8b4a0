/*
 * Sends and receives SMS through an HTTP gateway that answers with XML under a reply root. Each
 * operation builds a login/password query string, downloads the response with one shared WebClient
 * and passes it through checkResult, which traces it. When the result is not OK, checkResult also
 * throws unless told not to. The gateway's times are read as local time of the server's Moscow
 * time zone and shifted to UTC, and the time filter sent to it is converted the other way. Receive
 * can join message parts from the same sender into one message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Xml.Linq;


namespace BrariNo
{
    public sealed class SMSTraffic : ISMSTraffic
    {
        const string PARM_LOGIN = "login";
        const string PARM_PASS = "password";
        const string PARM_MESSAGE = "message";
        const string PARM_WANT_ID = "want_sms_ids";
        const string PARM_PHONES = "phones";
        const string RESP_REPLY = "reply";
        const string RESP_OK = "OK";
        const string RESP_RESULT = "result";
        const string PARM_OPERATION = "operation";
        /// <summary>
        /// The Moscow time zone, used to convert between UTC and the gateway's local times.
        /// </summary>
        readonly TimeZoneInfo serverZoneInfo;

        private readonly string SMS_SERVER = "http://www.smstraffic.ru/multi.php";
        private readonly string SMS_LOGIN = "";
        private readonly string SMS_PASS = "";
        private readonly string SMS_FROM = "";

        private readonly WebClient client = new WebClient();

        /// <summary>
        /// The constructor values replace the field initialisers; from is stored but Send only uses
        /// its own from argument.
        /// </summary>
        public SMSTraffic(string host, string login, string pass, string from = "")
        {
            SMS_SERVER = host;
            SMS_LOGIN = login;
            SMS_PASS = pass;
            SMS_FROM = from;

            var zs = TimeZoneInfo.GetSystemTimeZones();
            // Looked up first by standard name, then by a display name containing Moscow in
            // English or Russian; if neither exists First throws and the instance is not created.
            var st = (from p in zs where p.StandardName == "Russian Standard Time" select p).FirstOrDefault();
            if (st == null)
            {
                st = (from p in zs where p.DisplayName.Contains("Moscow") || p.DisplayName.Contains("Москва") select p).First();
            }
            serverZoneInfo = st;
        }

        /// <summary>
        /// Отправка SMS
        /// </summary>
        /// <param name="phone">Номер телефона</param>
        /// <param name="message">Текст сообщения</param>
        /// <param name="isFlashMessage">Флэш СМС</param>
        /// <param name="from">Имя отправителя</param>
        public List<long> Send(string phone, string message, bool isFlashMessage = false, string from = null)
        {
            var r = Send(new[] { phone }, message, isFlashMessage, from);
            // Only one phone was sent, so the first dictionary entry holds its ids; an empty
            // response yields an empty list.
            return r.Any() ? r.First().Value : new List<long>() { };
        }
        /// <summary>
        /// Отправка SMS
        /// </summary>
        /// <param name="phones">Набор телефонов</param>
        /// <param name="message">Текст сообщения</param>
        /// <param name="isFlashMessage">Флэш СМС</param>
        /// <param name="from">Имя отправителя</param>
        /// <returns>Список идентификаторов SMS от СМС сервера</returns>
        public IDictionary<string, List<long>> Send(IEnumerable<string> phones, string message, bool isFlashMessage = false, string from = null)
        {
            // An empty phone set returns an empty dictionary without contacting the server.
            if (!phones.Any()) return new Dictionary<string, List<long>>();
            // The message is encoded in code page 1251 and every byte is percent-escaped, e.g. a
            // space becomes %20, so the text travels safely in the query string.
            var messageEncoded = (from p in Encoding.GetEncoding(1251).GetBytes(message) select "%" + p.ToString("x2"));
            var code = messageEncoded.Aggregate((acc, sel) => acc + sel);
            // Phones are joined with commas into one parameter; rus=1 and want_sms_ids=1 ask for
            // Cyrillic text and per-message ids in the reply.
            var parms = new Dictionary<string, string>() { 
                {PARM_LOGIN, SMS_LOGIN}, 
                {PARM_PASS, SMS_PASS}, 
                {PARM_PHONES, phones.Aggregate((acc, sel) => acc + ',' + sel ) }, 
                {PARM_MESSAGE, code},
                { "rus", "1"},
                {PARM_WANT_ID, "1"}
            };
            if (isFlashMessage) parms.Add("flash", "1");
            if (!string.IsNullOrEmpty(from)) parms.Add("originator", from);
            // Parameters are joined as key=value pairs with '&'; only the message is escaped, the
            // other values are inserted as they are.
            var url = (from p in parms select p.Key + '=' + p.Value).Aggregate((acc, sel) => acc + '&' + sel);
            // A result other than OK throws InvalidOperationException carrying the gateway error
            // code.
            var result = checkResult(XDocument.Parse(client.DownloadString(SMS_SERVER + '?' + url)), "Send");
            // <reply><message_infos><message_info><phone>...</phone><sms_id>95720903</sms_id></message_info></message_infos><result>OK</result></reply> 
            return (from p in result.Element(RESP_REPLY).Element("message_infos").Elements("message_info")
                    select new { phone = p.Element("phone").Value, sms_id = long.Parse(p.Element("sms_id").Value) })
                    .GroupBy(p => p.phone)
                    .ToDictionary(p => p.Key, p => (from w in p select w.sms_id).ToList());
        }

        /// <summary>
        /// Проверка ответа
        /// </summary>
        /// <param name="resp"></param>
        /// <param name="operation"></param>
        /// <param name="dontThrow"></param>
        /// <returns></returns>
        XDocument checkResult(XDocument resp, string operation, bool dontThrow = false)
        {
            System.Diagnostics.Trace.WriteLine("checkResult: " + operation);
            System.Diagnostics.Trace.WriteLine(resp.ToString());

            XElement reply = resp.Element(RESP_REPLY);
            if (reply == null) return resp; // нет RESPONSE ?****ец

            // ответ на операцию. Бывает корявый (!)
            XElement result;
            // A reply without a result element passes unchecked; with dontThrow set, a failed
            // result is returned for the caller to inspect.
            if ((result = reply.Element(RESP_RESULT)) != null && result.Value != RESP_OK && !dontThrow)
                throw new InvalidOperationException(string.Format("{2} error {0}: {1}", reply.Element("code").Value, result.Value, operation));

            return resp;
        }

        DateTime string2utc(string s1)
        {
            // The text is first taken as if it were UTC, and the zone's base offset is then
            // subtracted, e.g. "2010-11-27 10:00:45" at +3 hours becomes 07:00:45 UTC;
            // daylight-saving adjustments are not applied here.
            var t = DateTime.Parse(s1, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal);
            t = t.ToUniversalTime();
            return t.Subtract(serverZoneInfo.BaseUtcOffset);
        }

        DateTime? string2utcIfNonBlank(XElement node)
        {
            // A missing or empty element gives null instead of a parse error.
            return node != null && !string.IsNullOrEmpty(node.Value) ? string2utc(node.Value) : (DateTime?)null;
        }

        /// <summary>
        /// Возвращает список сообщений пришедших на стороне СМС-сервера
        /// </summary>
        /// <param name="FromDateUTC"> Дата, от которой поступила СМС</param>
        /// <param name="combine">Комбинировать ли сообщения, пришедшие с одного номера во времени. Если рядом пришли сообщения - запихивет в одно, и использует SentUTC первого</param>
        /// <returns>Набор СМС</returns>
        public SMSIncoming[] Receive(DateTime? FromDateUTC = null, bool combine = true)
        {
            var parms = new Dictionary<string, string>() { 
                {PARM_LOGIN, SMS_LOGIN}, 
                {PARM_PASS, SMS_PASS},
                {PARM_OPERATION, "incoming"},
                {PARM_WANT_ID, "1"}
            };
            // The UTC start time is converted into server local time in the format the gateway
            // expects.
            if (FromDateUTC.HasValue) parms.Add("from_date", TimeZoneInfo.ConvertTimeFromUtc(FromDateUTC.Value, serverZoneInfo).ToString("yyyy-MM-dd HH:mm:ss"));
            var url = (from p in parms select p.Key + '=' + p.Value).Aggregate((acc, sel) => acc + '&' + sel);
            // The raw bytes are decoded as UTF-8 explicitly rather than through WebClient's own
            // encoding.
            var result = client.DownloadData(SMS_SERVER + '?' + url);
            // Раскодировка по человечески. Сервер всегда выдает в UTF-8, а он в показаниях полезной нагрузки веб-сервиса указан в кодировании 1251
            var resp = checkResult(XDocument.Parse(Encoding.UTF8.GetString(result)), "Receive");
            // <reply><messages><message><sms_id>95738360</sms_id><from_phone>...</from_phone><send_date>2010-11-27 09:59:56</send_date><delivery_date>2010-11-27 10:00:45</delivery_date><text>Text from phone</text></message></messages><result>OK</result></reply>
            var messages = (from p in resp.Element(RESP_REPLY).Element("messages").Elements(PARM_MESSAGE) select new SMSIncoming(long.Parse(p.Element("sms_id").Value), p.Element("from_phone").Value, p.Element("text").Value)
            {
                SentUTC = this.string2utc(p.Element("send_date").Value),
                DeliveredUTC = this.string2utc(p.Element("delivery_date").Value)
            }).OrderBy(p => p.SentUTC).ThenBy(p => p.ID).ToArray();
            if (!combine) return messages;
            // Messages within this span of a group's first message are merged into it.
            var timeshift = TimeSpan.FromSeconds(30); // Время прихода двух сообщений для их совмещения. ТРИДЦАТЬ СЕКУНД.
            SMSIncoming last = null;
            // Inside the loop, an id equal to the previous message's is skipped as a duplicate. A
            // new group starts for the first message, a different sender, or a send time more than
            // 30 seconds after the group's first part (e.g. parts at 10:00:00 and 10:00:20 merge,
            // and one at 10:00:40 starts a new group). Otherwise the text is appended.
            var result1 = new List<SMSIncoming>();
            //  Собираем полные сообщения из частей.
            for (int i = 0; i < messages.Length; i++)
            {
                // Сообщенье было идентичным
                if ((last != null) && messages[i].ID == messages[i - 1].ID) continue;
                // сообщенья не содержатся в одном пакете, последовательные, время их прихода входит в наш интервал, а также если от одного отправителя, то довбавиь к концу существующего
                if ((last == null) || (messages[i].From != last.From) || ((messages[i].SentUTC.Subtract(last.SentUTC) > timeshift) && (messages[i].SentUTC != last.SentUTC)))
                {
                    // The group keeps the first part's object, id and SentUTC; later parts change
                    // that same object.
                    result1.Add(last = messages[i]);
                    continue;
                }
                // совмещаеди
                last.PartIDs.Add(messages[i].ID);
                last.Text += messages[i].Text;
            }
            return result1.ToArray();
        }
        /// <summary>
        /// Возвращает статус СМС по ID, полученного при Send
        /// </summary>
        /// <param name="id">id SMS</param>
        /// <returns>Статус SMS</returns>
        public SMSStatus CheckStatus(long id)
        {
            var parms = new Dictionary<string, string>() { 
                {PARM_LOGIN, SMS_LOGIN}, 
                {PARM_PASS, SMS_PASS},
                {PARM_OPERATION, "status"},
                {"sms_id", id.ToString()}
            };
            var url = (from p in parms select p.Key + '=' + p.Value).Aggregate((acc, sel) => acc + '&' + sel);
            var result = client.DownloadData(SMS_SERVER + '?' + url);
            // dontThrow lets an error reply still produce a status, with the result text placed in
            // Error.
            var rr = checkResult(XDocument.Parse(Encoding.UTF8.GetString(result)), "Receive", true);
            // <reply><status>9</status><send_date>2011-11-25 10:35:40</send_date><phone>...</phone><id>191046581</id><description>SMS message could not be delivered, phone is busy</description><result>OK</result></reply>
            var r = rr.Element(RESP_REPLY);
            // A missing submission date becomes DateTime.MinValue; StatusText falls back to the
            // raw status value when there is no description.
            SMSStatus rs = new SMSStatus()
            {
                ID = id,
                Submission = this.string2utcIfNonBlank(r.Element("submition_date")) ?? DateTime.MinValue,
                Send = this.string2utcIfNonBlank(r.Element("send_date")),
                LastStatusChanged = this.string2utcIfNonBlank(r.Element("last_status_change_date")),
                Error = r.Element(RESP_RESULT) != null ? r.Element(RESP_RESULT).Value : "",
                StatusText = r.Element("description") != null ? r.Element("description").Value : r.Element("status").Value
            };
            SMSStatusEnum sse;
            // Spaces are removed and case is ignored before matching the status to the enum; an
            // unmatched value gives UNDEFINED, and a missing status element leaves Status at its
            // default.
            if (r.Element("status") != null)
                rs.Status = Enum.TryParse<SMSStatusEnum>(r.Element("status").Value.Replace(" ", ""), true, out sse) ? (SMSStatusEnum)sse : SMSStatusEnum.UNDEFINED;
            return rs;
        }
    }
}
