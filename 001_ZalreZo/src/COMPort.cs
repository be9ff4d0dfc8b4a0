/*
 * Drives a serial-port GSM modem with AT commands: it opens and initialises the port, places,
 * answers and ends voice calls, reads volume and microphone ranges, and sends SMS in PDU mode.
 * Commands go out through SendCommand, which waits for IsBusy to clear before it writes. Replies
 * arrive in COMport_DataReceived, which clears IsBusy, sets the SMS handshake flags and
 * ModemStatus, and raises the call and limit events. SMS sending polls those flags while pumping
 * the UI message loop, so the static state is shared between the caller's thread and the serial
 * receive thread.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Linq;

namespace ZalreZo
{
    internal static class COMPort
    {
        /// <summary>
        /// Created afresh on each open attempt in OpenPort and used by every write.
        /// </summary>
        private static SerialPort COMport;
        private static readonly string LogFileName = Path.Combine(CS.ExePath, "sms.log");
        /// <summary>
        /// Serialises appends to the log file, since WriteLog runs on both the caller's thread and
        /// the serial receive thread.
        /// </summary>
        private static readonly object lockLogObject = new object();
        /// <summary>
        /// Held by SendRedirectSMS around each message so that only one SMS is sent at a time and
        /// the interval since lastSendTime is measured correctly.
        /// </summary>
        private static readonly object lockObject = new object();
        /// <summary>
        /// Starts at MinValue so the first SMS is not delayed by the CS.SMSTimeout interval.
        /// </summary>
        private static DateTime lastSendTime = DateTime.MinValue;
        /// <summary>
        /// Call state shared by the call methods and the reply parser; for example, RING is ignored
        /// while Ringing, and an OK counts as the call being answered only while OutcomingCall.
        /// </summary>
        public static ModemStatuses ModemStatus = ModemStatuses.Ready;
        /// <summary>
        /// Set true when a command is written and cleared on any incoming data, so SendCommand
        /// waits for a reply to the previous command, for at most 20 seconds.
        /// </summary>
        public static bool IsBusy;

        public static event OnIncomingCallEvent OnIncomingCall;
        public static event OnBusyCallEvent OnBusyCall;
        public static event OnBreakCallEvent OnBreakCall;
        public static event OnStartTalkEvent OnStartTalk;
        public static event OnOpenPortEvent OnOpenPort;
        public static event OnClosePortEvent OnClosePort;
        public static event OnGetMicrophoneLimitsEvent OnGetMicrophoneLimits;
        public static event OnGetAudioLimitsEvent OnGetAudioLimits;

        /// <summary>
        /// Set only after the modem answers AT, and cleared by ClosePort; SendCommand reopens the
        /// port when it is false.
        /// </summary>
        public static bool PortWasOpen;
        /// <summary>
        /// Set when the reply contains the '&gt;' prompt; SendSmsInt clears it before AT+CMGS and
        /// waits for it before writing the PDU.
        /// </summary>
        private static bool CanSendMessageBody;
        /// <summary>
        /// Both flags start true so the first SMS part does not wait; SendSmsInt clears them per
        /// part and the reply parser sets them on Ctrl+Z or OK.
        /// </summary>
        private static bool ReceivedCtrlZ = true;
        private static bool ReceivedOK = true;

        /// <summary>
        /// Holds an unterminated last line of one DataReceived chunk, so it can be joined with the
        /// next chunk.
        /// </summary>
        private static string PartString;
        /// <summary>
        /// Incremented once for each multipart SMS; its low byte becomes the reference shared by
        /// all parts of that message.
        /// </summary>
        private static int MsgFragGroupNum;

        #region Закрыть порт

        /// <summary>
        /// Does nothing unless the port is marked open; it clears the flag before closing, and then
        /// raises OnClosePort.
        /// </summary>
        public static void ClosePort()
        {
            if (PortWasOpen)
            {
                PortWasOpen = false;
                COMport.Close();

                if (OnClosePort != null)
                {
                    OnClosePort();
                }
            }
        }

        #endregion

        #region Открыть порт

        /// <summary>
        /// Returns at once if the port is already open, or if CS.UseModem is off.
        /// </summary>
        public static void OpenPort()
        {
            if (PortWasOpen)
            {
                return;
            }

            if (CS.UseModem == false)
            {
                PortWasOpen = false;
                return;
            }

            try
            {
                COMport = new SerialPort(CS.COMPortName, CS.BaudRate, CS.Parity, CS.dataBits, CS.StopBits);
                COMport.WriteTimeout = CS.WriteTimeout;
                COMport.ReadTimeout = CS.ReadTimeout;
                COMport.DataReceived += new SerialDataReceivedEventHandler(COMport_DataReceived);
                COMport.RtsEnable = true;
                // открываем порт
                COMport.Open();

                // Any data from the modem clears IsBusy in COMport_DataReceived, so this loop
                // repeats AT once a second until the modem replies; after 20 seconds it closes the
                // port and throws.
                IsBusy = true;

                DateTime st = DateTime.Now;

                // пытаемся прочитать что-нибудь из порта
                while (IsBusy)
                {
                    DateTime ct = DateTime.Now;

                    // если окажемся тут, то таймаут сработал, видимо с каким-то одним портом обряд закончен, 
                    // пробуем со следующим
                    if (ct.AddSeconds(-20) > st)
                    {
                        COMport.Close();
                        throw new Exception("Нет ответа на команды");
                    }

                    // вдруг есть ответ, но не пришел вызов события
                    COMport.Write("AT\r");

                    // ждем окончания обработки команд
                    Thread.Sleep(1000);
                }

                // Must be set before the following SendCommand calls, otherwise SendCommand would
                // see a closed port and call OpenPort again.
                PortWasOpen = true;

                // ATQ0 enables result codes, and the OK-driven flags in COMport_DataReceived
                // depend on them.
                SendCommand("ATQ0\r");

                // The +CPIN reply is handled in COMport_DataReceived, which sends CS.PinCode if
                // the SIM is not READY.
                SendCommand("AT+CPIN?\r");

                foreach (string s in CS.InitializeStrings)
                {
                    SendCommand(s + "\r");
                }

                // если все прошло, выставляем флаг, что порт открыт
                if (OnOpenPort != null)
                {
                    OnOpenPort();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the 20-second timeout, is only shown to the user;
                // PortWasOpen stays false, so the next SendCommand tries to open the port again.
                MessageBox.Show("Ошибка при открытии порта модема\r\n" + ex.Message, "Ошибка");
            }
        }

        #endregion

        /// <summary>
        /// Appends one timestamped line to sms.log next to the executable, but only when
        /// CS.EnableSmsLog is set; the file is opened and closed for each line under lockLogObject.
        /// </summary>
        internal static void WriteLog(string Text, string Error)
        {
            if (!CS.EnableSmsLog)
            {
                return;
            }

            lock (lockLogObject)
            {
                string TextToWrite = DateTime.Now.ToString("yy/MM/dd hh:mm:ss.FFFFF") + ": " + Text + "; " + Error;

                using (FileStream FS = new FileStream(LogFileName, FileMode.Append))
                using (StreamWriter SW = new StreamWriter(FS))
                {
                    SW.WriteLine(TextToWrite);
                }
            }
        }

        #region Посылаем команды в порт

        /// <summary>
        /// Opens the port on demand and gives up silently if that fails. It then waits, pumping UI
        /// messages, until the previous command has a reply or 20 seconds pass, marks itself busy,
        /// and writes the text as is (callers add the "\r").
        /// </summary>
        private static void SendCommand(string CommandText)
        {
            if (PortWasOpen == false)
            {
                OpenPort();
                if (PortWasOpen == false)
                {
                    return;
                }
            }

            DateTime StartTime = DateTime.Now;
            while (IsBusy)
            {
                if (DateTime.Now.AddSeconds(-20) > StartTime)
                {
                    break; // таймаут 20 секунд, ответа на прошлую команду нет
                }

                Thread.Sleep(200);
                Application.DoEvents();
            }

            IsBusy = true;

            COMport.Write(CommandText);

            // Replaces the PIN with asterisks in the log, so the SIM PIN is never written to
            // sms.log.
            string LogText = CommandText.StartsWith("AT+CPIN=") ? "AT+CPIN=****\r" : CommandText;
            WriteLog("send: " + LogText, "");
        }

        #endregion

        #region Принимаем сообщения из порта

        /// <summary>
        /// Runs on the serial port's receive thread. It joins any held partial line to the new
        /// data, splits the result into lines, and handles each line by its content; most branches
        /// end with continue, so each line triggers at most one of them.
        /// </summary>
        private static void COMport_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            SerialPort sp = sender as SerialPort;
            string S = sp.ReadExisting();

            if (string.IsNullOrEmpty(PartString) == false)
            {
                S = PartString + S;
                PartString = string.Empty;
            }

            // Any incoming data counts as a reply to the last command and lets SendCommand
            // proceed.
            IsBusy = false;
            var lastCompletely = false;
            if (S.Length > 2)
            {
                // The last line is complete only if the chunk ends in "\r\n" or "\r"; a chunk of
                // two characters or fewer is always treated as incomplete.
                lastCompletely = S.Substring(S.Length - 2, 2) == "\r\n" || S.Substring(S.Length - 1, 1) == "\r";
            }

            var arrParses = S.Split(new[] {"\r", "\n"}, StringSplitOptions.RemoveEmptyEntries);
            foreach (string FirstParse in arrParses)
            {
                // Lines containing '^' are dropped before logging.
                if (FirstParse.Contains("^"))
                {
                    continue;
                }

                WriteLog("received: " + FirstParse, "");

                // Checked before the incomplete-line test, so a "> " prompt that arrives without a
                // line end still releases the SMS body.
                if (FirstParse.Contains(">")) // приглашение отправить сообщение
                {
                    CanSendMessageBody = true;
                    continue;
                }

                // An unterminated last line is kept in PartString instead of being parsed, and is
                // re-read with the next chunk.
                if (FirstParse == arrParses.Last() && lastCompletely == false)
                {
                    PartString = FirstParse;
                    continue;
                }

                if (FirstParse.Contains("+CPIN:"))
                {
                    if (FirstParse.Contains("READY") == false)
                    {
                        SendCommand("AT+CPIN=" + CS.PinCode + "\r");
                    }
                    continue;
                }

                if (FirstParse.Contains("RING")) // происходит входящий звонок
                {
                    // Если пришел еще один RING,тогда игнорируем
                    if (ModemStatus == ModemStatuses.Ringing)
                    {
                        continue;
                    }

                    ModemStatus = ModemStatuses.Ringing;
                    SendCommand("AT+CLCC\r");
                    continue;
                }

                // For a line such as +CLCC: 1,1,4,0,0,"+12345",145, splitting on quotes gives
                // "+CLCC: 1,1,4,0,0,", "+12345", ",145", so element 1 is the caller's number.
                if (FirstParse.Contains("+CLCC:"))
                {
                    string TelNum = FirstParse.Split(new char[] { '"' }, StringSplitOptions.RemoveEmptyEntries)[1];
                    if (OnIncomingCall != null)
                    {
                        // Matches the caller against each car's TelNum filtered to digits, '+',
                        // '*' and '#'; the car argument is null when none matches.
                        OnIncomingCall(Core.CarsList.Values.FirstOrDefault(p => new string(p.TelNum.Where(IsDigitPlusAsterixSharp).ToArray()) == TelNum), TelNum);
                    }
                    SendCommand("AT+CPAS\r");
                    continue;
                }

                if (FirstParse.Contains("NO CARRIER")) // завершение звонка
                {
                    BreakTheCall();

                    ModemStatus = ModemStatuses.Ready;
                    continue;
                }

                if (FirstParse.Contains("BUSY")) // если занят
                {
                    if (OnBusyCall != null)
                    {
                        OnBusyCall();
                    }

                    ModemStatus = ModemStatuses.Ready;
                    continue;
                }

                if (FirstParse.Contains("+CPAS:"))
                {
                    // Reads the single character at index 7, so "+CPAS: 3" yields 3; values other
                    // than 0 and 3 are ignored.
                    int res = int.Parse(FirstParse.Substring(7, 1));

                    switch (res)
                    {
                        case 0: // энивей читать больше нечего, так что смысл проверять больше

                            if (OnBreakCall != null)
                            {
                                OnBreakCall();
                            }

                            ModemStatus = ModemStatuses.Ready;
                            break;

                        case 3: // если еще звонят, тогда проверяем дальше, если наш собеседник уже ответил, то не смотрим
                            // Blocks the receive thread for a second before polling again while
                            // the call is still ringing.
                            Thread.Sleep(1000);
                            if (ModemStatus == ModemStatuses.Ringing)
                            {
                                SendCommand("AT+CPAS\r");
                            }
                            break;
                    }
                    continue;
                }

                // Only an exact "OK" while dialling counts as the callee answering.
                if (ModemStatus == ModemStatuses.OutcomingCall && FirstParse == "OK")
                {
                    if (OnStartTalk != null)
                    {
                        OnStartTalk();
                    }

                    ModemStatus = ModemStatuses.Talk;
                    continue;
                }

                if (FirstParse.Contains("+CLVL:")) // текущий уровень громкости
                {
                    if (FirstParse.Contains("("))
                    {
                        // For "+CLVL: (0-7)" the text after index 8 is "0-7)", giving 0 from the
                        // first character and 7 from the text between '-' and ')'.
                        string sp1 = FirstParse.Substring(8, FirstParse.Length - 8);
                        int cur = int.Parse(sp1.Substring(0, 1));
                        int max = int.Parse(sp1.Substring(2, sp1.Length - 3));
                        if (OnGetAudioLimits != null)
                        {
                            OnGetAudioLimits(cur, max);
                        }
                    }
                }

                if (FirstParse.Contains("#HSMICG:")) // текущий уровень микрофона
                {
                    if (FirstParse.Contains("("))
                    {
                        // For "#HSMICG: (0-15)" the text after index 10 is "0-15)", giving 0 and
                        // 15.
                        string sp1 = FirstParse.Substring(10, FirstParse.Length - 10);
                        int cur = int.Parse(sp1.Substring(0, 1));
                        int max = int.Parse(sp1.Substring(2, sp1.Length - 3));
                        if (OnGetMicrophoneLimits != null)
                        {
                            OnGetMicrophoneLimits(cur, max);
                        }
                    }
                }

                if (FirstParse.Contains("\u001A"))
                {
                    ReceivedCtrlZ = true;
                }

                // Any line containing OK sets both flags, which releases the next SMS part in
                // SendSmsInt.
                if (FirstParse.Contains("OK"))
                {
                    ReceivedCtrlZ = ReceivedOK = true;
                }
            }
        }

        #endregion

        #region Звонок телефона

        /// <summary>
        /// Это метод звонит на телефон
        /// </summary>
        public static void CallThePhone(string PhoneNumber)
        {
            // Set before dialling so that the modem's OK is turned into OnStartTalk and the Talk
            // state.
            ModemStatus = ModemStatuses.OutcomingCall;
            string s = PhoneNumber;
            s = new string(s.Where(IsDigitPlusAsterixSharp).ToArray());

            // The number is reduced to digits, '+', '*' and '#'; the trailing semicolon asks for a
            // voice call.
            SendCommand("ATD" + s + ";\r");
        }

        #endregion

        #region Ответ на звонок

        /// <summary>
        /// Это метод склонять трубку
        /// </summary>
        public static void AnswerTheCall()
        {
            // OnStartTalk is raised right after ATA is written, without waiting for the modem's
            // reply.
            SendCommand("ATA\r");
            if (OnStartTalk != null)
            {
                OnStartTalk();
            }
            ModemStatus = ModemStatuses.Talk;
        }

        #endregion

        #region Конец звонка

        /// <summary>
        /// Это метод терминация вызова
        /// </summary>
        public static void BreakTheCall()
        {
            // Also called from the parser on NO CARRIER, which makes it send AT+CHUP and raise
            // OnBreakCall.
            SendCommand("AT+CHUP\r");
            if (OnBreakCall != null)
            {
                OnBreakCall();
            }
            ModemStatus = ModemStatuses.Ready;
        }

        #endregion

        /// <summary>
        /// Метод управляет уровнем громкости звука
        /// </summary>
        /// <param name="lvl">0-7 по умолчанию на трубке было - 3, на линии  - 5</param>
        public static void SetVolumeLvl(int lvl)
        {
            // The level is sent unchecked.
            SendCommand("AT+CLVL=" + lvl + "\r");
        }

        /// <summary>
        /// Метод устанавливает чувствительность микрофона
        /// </summary>
        /// <param name="lvl">0-15 по умолчанию 9</param>
        public static void SetMicGain(int lvl)
        {
            // The same gain goes to both microphone settings, so it costs two command round trips.
            SendCommand("AT#HFMICG=" + lvl + "\r");
            SendCommand("AT#HSMICG=" + lvl + "\r");
        }

        #region Service commands

        public static void GetVolumeParam()
        {
            // The query and range replies are parsed in COMport_DataReceived; only a reply
            // containing '(' raises OnGetAudioLimits.
            SendCommand("AT+CLVL?\r");
            SendCommand("AT+CLVL=?\r");
        }

        public static void GetMicrophoneParam()
        {
            SendCommand("AT#HSMICG?\r");
            SendCommand("AT#HSMICG=?\r");
        }

        #endregion

        public static void SendRedirectSMS(string SMSText)
        {
            // CS.SMSNumbers holds numbers separated by ';'; empty entries are skipped and each
            // number receives the same text.
            string[] PhoneNumbersColl = CS.SMSNumbers.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string phoneNum in PhoneNumbersColl)
            {
                lock (lockObject)
                {
                    // Sends are spaced at least CS.SMSTimeout seconds apart, measured from the end
                    // of the previous send.
                    while (DateTime.Now - lastSendTime < new TimeSpan(0, 0, CS.SMSTimeout))
                    {
                        Thread.Sleep(200);
                        Application.DoEvents();
                    }

                    SendSmsInt(phoneNum, SMSText);
                    lastSendTime = DateTime.Now;
                }
            }
        }

        #region SMS

        /// <summary>
        /// Builds a PDU for each part and sends it with AT+CMGS. It waits for the previous part's
        /// OK, then for the '&gt;' prompt, then writes the hex PDU ending in Ctrl+Z; a 30-second
        /// timeout at either wait abandons the rest of the message.
        /// </summary>
        private static void SendSmsInt(string To, string SMSText)
        {
            WriteLog("sms: " + SMSText, "");

            string SMSCHead = "";
            int FragGroupNum = 0;
            int NumOfParts = 0;
            bool SendAsUCS = false;
            bool IsRussianText = GSM_IsRussianText(SMSText);
            int LengthOfMessage = SMSText.Length;

            // Text over 67 characters with any code at or above 0xC0, or over 160 otherwise,
            // switches to multipart UCS and forces two-byte encoding even for plain text.
            if (LengthOfMessage > (IsRussianText ? 67 : 160))
            {
                SendAsUCS = IsRussianText = true;
            }

            if (SendAsUCS)
            {
                SMSCHead += "005100";
                // For 150 characters this gives 150/67+1 = 3 parts of 67, 67 and 16 characters.
                NumOfParts = LengthOfMessage / 67 + 1;
                FragGroupNum = MsgFragGroupNum++ & 0xFF;
            }
            else
            {
                NumOfParts = 1;
                SMSCHead += "001100"; // 1-й байт не используется, 2-й байт - ссылка(MsgRef), 3-й - тип номера 1      
            }

            // длина номера
            int PhoneLength = To.Length;
            // The length field counts digits only, so a leading '+' is not counted.
            if (To[0] == '+')
            {
                PhoneLength--;
            }

            SMSCHead += string.Format("{0:X2}", PhoneLength);

            // Number digits are swapped in pairs after a type byte; see PrepareNumber.
            SMSCHead += PrepareNumber(To);

            SMSCHead += IsRussianText ? "00088F" : "00008F";

            // отправка сообщения
            for (int NumOfMessage = 0; NumOfMessage < NumOfParts; ++NumOfMessage)
            {
                DateTime StartTime = DateTime.Now;
                while (ReceivedCtrlZ == false || ReceivedOK == false)
                {
                    if (DateTime.Now.AddSeconds(-30) > StartTime)
                    {
                        ReceivedCtrlZ = true;
                        ReceivedOK = true;
                        WriteLog("timeout: " + SMSText, "");
                        return; // таймаут 30 секунд, видать ответ не пришел, отправим объяву всем
                    }

                    Thread.Sleep(200);
                    Application.DoEvents();
                }

                // Cleared before this part is sent, so the wait above holds the next part until
                // this part's OK arrives.
                ReceivedCtrlZ = ReceivedOK = false;

                string SMSChars = "";

                // The length byte counts characters for 7-bit text and bytes for UCS; for the
                // third part of 150 characters it is 16, doubled to 32, plus 6 header bytes,
                // giving 38 (hex 26).
                int NumOfChars = IsRussianText ? (LengthOfMessage - NumOfMessage * 67 > 67 ? 67 : LengthOfMessage - NumOfMessage * 67) : LengthOfMessage;
                if (IsRussianText)
                {
                    NumOfChars *= 2;
                }

                if (SendAsUCS)
                {
                    // 1-й байт, 2-й байт - длина пользовательской информации                   
                    NumOfChars += 6;
                }

                SMSChars += string.Format("{0:X2}", NumOfChars);

                if (SendAsUCS)     // 3-й байт - 05 - признак UDH
                {
                    // Six-byte user data header: the group reference, the total parts and this
                    // part's 1-based index.
                    SMSChars += string.Format("050003{0:X2}{1:X2}{2:X2}", FragGroupNum, NumOfParts, (NumOfMessage + 1));
                }

                // UCS parts take 67 characters from this part's offset; 7-bit text is encoded
                // whole.
                SMSChars += IsRussianText ? encodeUCSData(SMSText.Substring(NumOfMessage * 67)) : encode7BitData(SMSText);

                // Hex length divided by two gives bytes; the leading header byte is not counted in
                // the AT+CMGS length.
                string cmdText = "AT+CMGS=" + ((SMSCHead + SMSChars).Length / 2 - 1) + "\r";
                CanSendMessageBody = false;
                SendCommand(cmdText);

                StartTime = DateTime.Now;
                while (CanSendMessageBody == false)
                {
                    if (DateTime.Now.AddSeconds(-30) > StartTime)
                    {
                        ReceivedCtrlZ = true;
                        ReceivedOK = true;
                        WriteLog("timeout: " + SMSText, "");
                        return; // таймаут 30 секунд, приглашения нет (модем ответил ошибкой)
                    }

                    Thread.Sleep(200);
                    Application.DoEvents();
                }

                // отправили сообщение
                SendCommand(SMSCHead + SMSChars + '\u001A'); // SMS terminated with Ctrl+Z
            }
        }

        /// <summary>
        /// True as soon as any character code is 0xC0 or higher.
        /// </summary>
        private static bool GSM_IsRussianText(string text)
        {
            bool res = false;
            for (int i = 0; i < text.Count(); i++)
            {
                if (text[i] >= 0xC0)
                {
                    res = true;
                    break;
                }
            }

            return res;
        }

        /// <summary>
        /// A leading '+' selects 91, otherwise 81, followed by the digits swapped in pairs, with F
        /// padding an odd count; "+12345" becomes 912143F5. Numbers longer than 15 characters give
        /// an empty string.
        /// </summary>
        private static string PrepareNumber(string Num)
        {
            string res = "";
            int k = 0;

            int count = Num.Count();
            if (count > 0 && count <= 15)
            {
                if (Num[0] == '+')
                {
                    res += "91";
                    count--;
                    k = 1;
                }
                else
                {
                    res += "81";
                }

                for (byte i = 0; i < count; i += 2)
                {
                    if (i == count - 1)
                    {
                        res += 'F';
                        res += Num[i + k];
                    }
                    else
                    {
                        res += Num[i + 1 + k];
                        res += Num[i + k];
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Writes each of at most 67 characters as four hex digits, high byte first, so 'Ж'
        /// (U+0416) becomes "0416".
        /// </summary>
        private static string encodeUCSData(string SMSText)
        {
            string res = "";
            int count = SMSText.Length;
            if (count > 67)
            {
                count = 67;
            }

            for (int i = 0; i < count; ++i)
            {
                int Code = SMSText[i];
                res += string.Format("{0:X2}", (Code >> 8) & 0xFF);
                res += string.Format("{0:X2}", Code & 0xFF);
            }

            return res;
        }

        /// <summary>
        /// Packs 7-bit characters into octets, each taking the low bits of the next character; "hi"
        /// (0x68, 0x69) becomes "E834". Every eighth character is fully absorbed, so it is skipped.
        /// Text over 160 characters gives an empty string.
        /// </summary>
        private static string encode7BitData(string SMSText)
        {
            string res = "";
            int count = SMSText.Length;
            if (count <= 160)
            {
                int i = 0;
                int j = 0;

                while (i < count)
                {
                    byte n = (byte)(SMSText[i] & 0x7F);
                    n >>= j;

                    if (i != count - 1)
                    {
                        byte t = (byte)(SMSText[i + 1] & 0x7F);
                        t <<= 7 - j;
                        n |= t;
                    }

                    if (++j == 7)
                    {
                        j = 0;
                        i++;
                    }

                    res += string.Format("{0:X2}", n & 0xFF);
                    i++;
                }
            }

            return res;
        }

        /// <summary>
        /// The same filter is used to clean dialled numbers and to match incoming callers to cars.
        /// </summary>
        private static bool IsDigitPlusAsterixSharp(char p)
        {
            return char.IsDigit(p) || p == '+' || p == '*' || p == '#';
        }

        #endregion
    }
}
