/*
 * Holds one user account record and reads it from a socket in a fixed binary order: flags, login,
 * a five-int hash, two validity times, a 168-byte week schedule, rights and a serials length.
 * After the login is read, it is split at its first '@' into ParentLogin and ShortLogin.
 * ScheduleToBytes writes the schedule back in the same day-major layout the socket constructor
 * parses. MakeHash builds a five-int SHA-1 password hash, the same shape as Hash.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.IO;

namespace DataLoader
{
    public sealed class ResponseUser
    {
        const int DAYS = 7;
        const int HOURS = 24;
        internal const int DEVICE_DISABLED = int.MinValue;

        public string Login;
        public int[] Hash;
        public DateTime? ActiveFrom;
        public DateTime? ActiveTo;
        public Dictionary<int, bool[]> WeekSchedule;
        public UserRights Rights;
        public int[] Serials;
        internal ServerFlags ResponseFlags;
        public string ParentLogin;
        public string ShortLogin;

        public override string ToString()
        {
            return Login + ": Serials=" + Serials.Length;
        }

        /// <summary>
        /// Starts with every hour of all seven days set to true.
        /// </summary>
        public ResponseUser()
        {
            WeekSchedule = new Dictionary<int, bool[]>();
            for (int i = 0; i < DAYS; i++)
                WeekSchedule.Add(i, Enumerable.Range(0, HOURS).Select(p => true).ToArray());
        }

        internal ResponseUser(Socket sck)
        {
            int retlen = sck.ReadInt32();

            byte b = sck.ReadBytes(1)[0];

            ResponseFlags = (ServerFlags)sck.ReadInt16();

            // The length prefix is a byte count; halving it gives the UTF-16 character count, e.g.
            // 10 bytes become 5 chars.
            Login = sck.ReadUnicodeString(sck.ReadInt16() / 2);

            Hash = new int[5];
            for (int i = 0; i < Hash.Length; i++)
                Hash[i] = sck.ReadInt32();


            // Times are seconds after DataLoaderBase.DT_FROM; zero or a negative value leaves the
            // property null.
            int tm = sck.ReadInt32();
            if (tm > 0)
                ActiveFrom = DataLoaderBase.DT_FROM.AddSeconds(tm);

            tm = sck.ReadInt32();
            if (tm > 0)
                ActiveTo = DataLoaderBase.DT_FROM.AddSeconds(tm);

            // The 168 bytes are day-major: day i, hour j sits at i*24+j, so day 1 hour 3 is byte
            // 27; any nonzero byte reads as true.
            byte[] sched = sck.ReadBytes(HOURS * DAYS);
            WeekSchedule = new Dictionary<int, bool[]>();
            for (int i = 0; i < DAYS; i++)
            {
                bool[] day = new bool[HOURS];
                for (int j = 0; j < HOURS; j++)
                    day[j] = sched[i * HOURS + j] > 0;
                WeekSchedule.Add(i, day);
            }

            Rights = (UserRights)sck.ReadInt32();

            int serLen = sck.ReadInt32();
            if (serLen < 0)
                throw new InvalidDataException("Invalid serials length: " + serLen);
            Serials = new int[serLen / 4];

            ParentLogin = getParentUser();
            ShortLogin = getShortUser();
        }

        /// <summary>
        /// Returns the text after the first '@', e.g. "bob@team" gives "team"; a login with no '@',
        /// or an empty one, gives "".
        /// </summary>
        private string getParentUser()
        {
            if (String.IsNullOrEmpty(Login)) return "";
            int pos = Login.IndexOf("@");
            if (pos < 0) return "";
            return Login.Substring(pos + 1, Login.Length - pos - 1);
        }

        /// <summary>
        /// Returns the text before the first '@', or the whole login when there is none; "bob@team"
        /// gives "bob".
        /// </summary>
        private string getShortUser()
        {
            if (String.IsNullOrEmpty(Login)) return "";
            int pos = Login.IndexOf("@");
            if (pos < 0) return Login;
            return Login.Substring(0, pos);
        }

        /// <summary>
        /// Inverse of the socket constructor's schedule parse, writing 1 or 0 per hour;
        /// WeekSchedule must hold keys 0-6 with at least 24 entries each, or indexing throws.
        /// </summary>
        internal byte[] ScheduleToBytes()
        {
            byte[] bSchedule = new byte[HOURS * DAYS];
            for (int b = 0; b < DAYS; b++)
            {
                for (int i = 0; i < HOURS; i++)
                    bSchedule[b * HOURS + i] = (byte)(WeekSchedule[b][i] ? 1 : 0);
            }
            return bSchedule;
        }

        /// <summary>
        /// Decodes the password with Encoding.Default, re-encodes it as UTF-16, hashes it with
        /// SHA-1 and packs the 20 bytes into five ints, reversing each 4-byte group: bytes 01 02 03
        /// 04 become 0x01020304 on a little-endian machine.
        /// </summary>
        public static int[] MakeHash(string pass)
        {
            byte[] spass = System.Text.Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.Unicode, System.Text.Encoding.Default.GetBytes(pass));
            var hash = SHA1.Create().ComputeHash(spass);

            int[] ret = new int[hash.Length / 4];
            for (int i = 0; i < ret.Length; i++)
            {
                uint vl = BitConverter.ToUInt32(hash, i * 4);
                ret[i] = BitConverter.ToInt32(new byte[] {
                    (byte)((vl >> 24) & 0xFF),
                    (byte)((vl >> 16) & 0xFF),
                    (byte)((vl >> 8) & 0xFF),
                    (byte)(vl & 0xFF) }, 0);
            }

            return ret;
        }
    }
}
