/*
 * Loads one account's settings from its own directory: a key=value settings file, a 20-byte
 * password hash and device numbers gathered from .atg files under DBF and Billing. The loader
 * below splits a name on '@' and loads the segments from right to left, each under the previous
 * account's Users directory, and the leftmost segment becomes ServerUser. If that user has all
 * devices enabled, its Devices list is replaced by the billing list of the first account, from the
 * outermost, that lacks that flag, or else by every device number in the shared DBF directory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace BrariNo
{
	public class AGServerUser
	{
		/// <summary>
		/// Group 1 holds the leading digits of a line such as "123:..." and gives device number
		/// 123; lines without the digits-and-colon prefix are ignored.
		/// </summary>
		internal static readonly Regex rxATGLINE = new Regex(@"\A(\d+):");

		private const string PARM_ISADMIN = "IsAdmin";
		private const string PARM_ENABLE_UPLOAD = "EnableUpload";
		private const string PARM_LAST_POSITION_ONLY = "LastPositionOnly";
		private const string PARM_ENABLE_ALL = "EnableAllDevices";
		private const string PARM_VALID_FROM = "ValidFrom";
		private const string PARM_VALID_TO = "ValidTo";
		private const string PARM_DISABLED = "DisabledUser";
		private const string PARM_PASSHASH = "PassHash";

		private const string FILE_USER_SETTING = "UserSettings.ini";
		private const string DIR_DBF = "DBF";
		private const string DIR_BILLING = "Billing";
		private const string DIR_USERS = "Users";

		internal const string ATG_EXT = "*.atg";


		/// <summary>
		/// Compared against the 20-byte SHA-1 result in IsPassValid; stays null when the settings
		/// file has no PassHash key.
		/// </summary>
		private readonly Byte[] PassHash;

		public bool IsAdmin;
		public bool EnableUpload;
		public bool LastPositionOnly;
		public bool EnableAllDevices;
		/// <summary>
		/// Null when the key is missing or its value is "0".
		/// </summary>
		public DateTime? ValidFromUTC, ValidToUTC;
		public bool Enabled;
		/// <summary>
		/// The loader uses this as the parent directory for the next nested name.
		/// </summary>
		public string UsersDir;
		public string[] Users;
		internal int[] BillingDevices;
		public int[] Devices;
		public string UserName;

		public AGServerUser(string usersDir, string userName)
		{
			UserName = userName;
			var userDir = Path.Combine(usersDir, userName) + Path.DirectorySeparatorChar;

			// Lines starting with "[" are skipped; for a repeated key the first line wins, and the
			// value is only the text between the first and second "=".
			var parm = File.ReadAllLines(userDir + FILE_USER_SETTING).Where(p => !p.StartsWith("[") && p.Contains("="))
					.Select(p => p.Split('=')).GroupBy(p => p[0]).ToDictionary(p => p.Key, p => p.First()[1]);

			// Only an explicit DisabledUser=0 enables the account; a missing key leaves it
			// disabled.
			Enabled = parm.ContainsKey(PARM_DISABLED) && parm[PARM_DISABLED] == "0";
			IsAdmin = parm.ContainsKey(PARM_ISADMIN) && parm[PARM_ISADMIN] == "1";
			EnableUpload = parm.ContainsKey(PARM_ENABLE_UPLOAD) && parm[PARM_ENABLE_UPLOAD] == "1";
			EnableAllDevices = parm.ContainsKey(PARM_ENABLE_ALL) && parm[PARM_ENABLE_ALL] == "1";
			LastPositionOnly = parm.ContainsKey(PARM_LAST_POSITION_ONLY) && parm[PARM_LAST_POSITION_ONLY] == "1";
			// The value counts seconds from local midnight of 2000-01-01, converted to UTC, so
			// "86400" gives one day after that point.
			ValidFromUTC = (!parm.ContainsKey(PARM_VALID_FROM) || parm[PARM_VALID_FROM] == "0") ? (DateTime?)null
				: (new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Local).ToUniversalTime()).AddSeconds(int.Parse(parm[PARM_VALID_FROM]));
			ValidToUTC = (!parm.ContainsKey(PARM_VALID_TO) || parm[PARM_VALID_TO] == "0") ? (DateTime?)null
				: (new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Local).ToUniversalTime()).AddSeconds(int.Parse(parm[PARM_VALID_TO]));

			// The assignment inside the call also sets UsersDir; each child directory's full path
			// is kept.
			Users = Directory.EnumerateDirectories(UsersDir = userDir + DIR_USERS).ToArray();
			if (parm.ContainsKey(PARM_PASSHASH))
			{
				var owaPassHash = parm[PARM_PASSHASH];
				PassHash = new byte[5 * 4];
				for (var i = 0; i < 5; i++)
				{
					// Each 8-hex-digit chunk is parsed as an int and turned back into bytes in the
					// machine's byte order, so the text needs at least 40 characters.
					var x = BitConverter.GetBytes(int.Parse(owaPassHash.Substring(i * 8, 8), NumberStyles.HexNumber));
					for (var j = 0; j < x.Length; j++) PassHash[i * 4 + j] = x[j];
				}
			}

			// Numbers from every matching line of every .atg file are merged, and duplicates are
			// removed.
			Devices = Directory.EnumerateFiles(userDir + DIR_DBF, ATG_EXT)
				.Select(
					p => from w in File.ReadAllLines(p).Select(w => rxATGLINE.Match(w))
						 where w.Success
						 select int.Parse(w.Groups[1].Value)).SelectMany(w => w).Distinct().ToArray();
			BillingDevices = Directory.EnumerateFiles(userDir + DIR_BILLING, ATG_EXT)
				.Select(
					p => from w in File.ReadAllLines(p).Select(w => rxATGLINE.Match(w))
						 where w.Success
						 select int.Parse(w.Groups[1].Value)).SelectMany(w => w).Distinct().ToArray();
		}

		public bool IsPassValid(string pass)
		{
			// The text is re-encoded as UTF-16 before SHA-1, and the digest must match PassHash
			// byte for byte.
			return SHA1.Create().ComputeHash(Encoding.Convert(Encoding.Default, Encoding.Unicode, Encoding.Default.GetBytes(pass))).SequenceEqual(PassHash);
		}

		public override string ToString()
		{
			return string.Format("{0}: devices={1}, billing={2}, isadmin={3}, users={4}", UserName, Devices.Length, BillingDevices.Length, IsAdmin, Users.Length);
		}
	}

	public class AGServerUserLoader
	{
		private AGServerUser _serverUser;

		public AGServerUser ServerUser
		{
			get { return _serverUser; }
			private set { _serverUser = value; }
		}

		public AGServerUserLoader(string userDirectory, string userName, string dbfDirectory)
		{
			var splits = userName.Split('@').ToArray();
			var userList = new List<AGServerUser>();
			var usersDir = userDirectory;
			if (splits.Any())
			{
				// For "a@b", b is loaded from userDirectory and a from b's Users directory.
				for (var i = splits.Length - 1; i >= 0; i--)
				{
					var userLoaded = new AGServerUser(usersDir, splits[i]);
					userList.Add(userLoaded);
					usersDir = userLoaded.UsersDir;
				} 
				
				if (userList.Any())
				{
					// The last account loaded is the leftmost name.
					ServerUser = userList.Last();
					if (ServerUser.EnableAllDevices)
					{
						var restricted = false;
						// The scan starts with the outermost account, so the first restricted
						// ancestor limits the user to its billing devices.
						foreach (var m in userList)
						{
							if (!m.EnableAllDevices)
							{
								ServerUser.Devices = m.BillingDevices;
								restricted = true;
								break;
							}
						}
						// Every account allows all devices, so every device number in the shared
						// DBF directory is used.
						if (!restricted) ServerUser.Devices = Directory.EnumerateFiles(dbfDirectory, AGServerUser.ATG_EXT)
								.Select(p => from w in File.ReadAllLines(p).Select(w => AGServerUser.rxATGLINE.Match(w))
											 where w.Success
											 select int.Parse(w.Groups[1].Value)).SelectMany(w => w).Distinct().ToArray();
					}
					else ServerUser.Devices = ServerUser.BillingDevices;
				}
			} 
		}
	}
}
