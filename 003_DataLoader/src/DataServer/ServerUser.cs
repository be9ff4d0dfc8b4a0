/*
 * Describes one data-server account. Load reads it from UserSettings.ini in the user's folder and
 * derives the paths for child users, device lists, billing lists and downloads. Boolean settings
 * combine into a UserRights flag set. CanLogin checks those flags, the validity window and a
 * weekly hour schedule against local time. Device dictionaries and the password result are filled
 * in afterwards by UserValidator.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace DataServer
{
  public sealed class ServerUser
  {
    private const string PARM_PASSHASH = "PassHash";

    private const string PARM_ISADMIN = "IsAdmin";
    private const string PARM_ENABLE_UPLOAD = "EnableUpload";
    private const string PARM_LASTPOS_ONLY = "LastPositionOnly";
    private const string PARM_ENABLE_ALL_DEVS = "EnableAllDevices";

    private const string PARM_VALID_FROM = "ValidFrom";
    private const string PARM_VALID_TO = "ValidTo";
    private const string PARM_SCHEDULE = "Shedule";
    private const string PARM_DISABLED = "DisabledUser";

    /// <summary>
    /// Base for ValidFrom and ValidTo, which are stored as seconds after this local midnight, e.g.
    /// 86400 means one day later.
    /// </summary>
    internal static readonly DateTime DT_FROM = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Local);

    /// <summary>
    /// Turns the Sunday-first DayOfWeek into a Monday-first row index of Schedule.
    /// </summary>
    private static readonly Dictionary<DayOfWeek, int> dowMapping = new Dictionary<DayOfWeek, int> { 
      {DayOfWeek.Monday, 0},
      {DayOfWeek.Tuesday, 1},
      {DayOfWeek.Wednesday, 2},
      {DayOfWeek.Thursday, 3},
      {DayOfWeek.Friday, 4},
      {DayOfWeek.Saturday, 5},
      {DayOfWeek.Sunday, 6}
    };

    private const string PATH_USERS = "Users";
    private const string PATH_BILLING = "Billing";
    private const string PATH_DOWNLOAD = "Download";
    private const string PATH_DBF = "DBF";

    public string Login;
    public string LoginFull;

    public Dictionary<int, string> Devices;
    public int[] UserDevices;
    public Dictionary<int, string> DevicesBilling;

    public bool LastPositionOnly;
    public DateTime? ValidFrom;
    public DateTime? ValidTo;

    public bool[][] Schedule;

    public bool State;
    public bool UploadEnabled;
    public bool IsAdmin;
    public bool AllDevicesEnabled;

    public byte[] PassHash;
    public bool PassValid;

    public string UserRootPath;
    public string FilesPath;
    public string UsersPath;
    public string DevicesPath;
    public string BillingPath;

    internal ChildUser[] ChildUsers;

    /// <summary>
    /// A false State adds the Disabled flag, and since State defaults to false, a settings file
    /// without DisabledUser yields a disabled user.
    /// </summary>
    internal DataLoader.UserRights Rights
    {
      get
      {
        return 
          (LastPositionOnly ? DataLoader.UserRights.LastPosition : 0) |
          (IsAdmin ? DataLoader.UserRights.ListUserRight : 0) |
          (AllDevicesEnabled ? DataLoader.UserRights.AllDevices : 0) |
          (UploadEnabled ? DataLoader.UserRights.UploadFiles : 0) |
          (State ? 0 : DataLoader.UserRights.Disabled);
      }
    }

    internal static ServerUser Load(string path, string fullName)
    {
      string settingsFile = Path.Combine(path, "UserSettings.ini");
      if(!File.Exists(settingsFile))
        return null;

      // Each line must contain exactly one '=', so other lines, including blank ones, are dropped,
      // while a repeated key makes ToDictionary throw.
      Dictionary<string, string> settings = File.ReadAllLines(settingsFile)
        .Select (p => { 
          string[] spl = p.Split('=');
          if(spl.Length != 2)
            return null;
          else
            return new Tuple<string, string>(spl[0], spl[1]);
        })
        .Where(p => p != null)
        .ToDictionary(p => p.Item1, p => p.Item2);

      ServerUser su = new ServerUser{ Login = Path.GetFileName(path), LoginFull = fullName };

      // Numeric flags count as set when greater than zero; a non-numeric value throws out of Load.
      if(settings.ContainsKey(PARM_ISADMIN))
        su.IsAdmin = int.Parse(settings[PARM_ISADMIN]) > 0;

      if(settings.ContainsKey(PARM_ENABLE_UPLOAD))
        su.UploadEnabled = int.Parse(settings[PARM_ENABLE_UPLOAD]) > 0;

      if(settings.ContainsKey(PARM_LASTPOS_ONLY))
        su.LastPositionOnly = int.Parse(settings[PARM_LASTPOS_ONLY]) > 0;

      if(settings.ContainsKey(PARM_ENABLE_ALL_DEVS))
        su.AllDevicesEnabled = int.Parse(settings[PARM_ENABLE_ALL_DEVS]) > 0;

      if(settings.ContainsKey(PARM_VALID_FROM))
        su.ValidFrom = DT_FROM.AddSeconds(int.Parse(settings[PARM_VALID_FROM]));

      if(settings.ContainsKey(PARM_VALID_TO))
        su.ValidTo = DT_FROM.AddSeconds(int.Parse(settings[PARM_VALID_TO]));

      // Inverted: a DisabledUser value of 0 enables the account, and any other number disables it.
      if(settings.ContainsKey(PARM_DISABLED))
        su.State = int.Parse(settings[PARM_DISABLED]) == 0;

      if(settings.ContainsKey(PARM_SCHEDULE))
      {
        var scheduleHex = settings[PARM_SCHEDULE];

        // The schedule must be exactly 336 hex characters, two per hour for 7 days of 24 hours,
        // Monday first. For example, characters 2 and 3 govern Monday 01:00 to 01:59, and "00"
        // there blocks that hour. Any other length falls back to the all-hours default below.
        if(scheduleHex.Length == 7 * 24 * 2)
        {
          int[] hourFlags = Enumerable.Range(0, scheduleHex.Length / 2).Select(i => int.Parse(scheduleHex.Substring(i * 2, 2), NumberStyles.HexNumber)).ToArray();
          su.Schedule = Enumerable.Range(0, 7)
            .Select(p => hourFlags.Skip(p * 24).Take(24).Select(v => v > 0).ToArray())
            .ToArray();
        }
      }

      if(su.Schedule == null)
        su.Schedule = Enumerable.Range(0, 7).Select(p => Enumerable.Range(0, 24).Select(r => true).ToArray()).ToArray();

      su.UserRootPath = path;

      // The stored hash text is converted and byte-swapped by StringHelpers, and UserValidator
      // later compares the result byte by byte with the client's hash.
      if(settings.ContainsKey(PARM_PASSHASH))
        su.PassHash = StringHelpers.hashSwapBytes(StringHelpers.hashGetBytes(settings[PARM_PASSHASH]));
      else
        su.PassHash = new byte[20];

      su.UsersPath = Path.Combine(path, PATH_USERS);
      su.DevicesPath = Path.Combine(path, PATH_DBF);
      su.BillingPath = Path.Combine(path, PATH_BILLING);
      su.FilesPath = Path.Combine(path, PATH_DOWNLOAD);

      // Each subfolder of Users becomes a child named "<folder>@<this full name>", e.g. folder "b"
      // under user "a" gives "b@a"; with no Users folder the array is empty.
      su.ChildUsers = 
        Directory.Exists(su.UsersPath) ? Directory
        .EnumerateDirectories(su.UsersPath)
        .Select(p => new ChildUser { FullName = Path.GetFileName(p) + "@" + fullName, UserPath = p })
        .ToArray() :
        new ChildUser[0];

      return su;
    }

    public bool CanLogin()
    {
      // Both window ends are exclusive and use local time, like DT_FROM, and the schedule cell is
      // picked by weekday row and hour column.
      var now = DateTime.Now;
      return 
        !Rights.HasFlag(DataLoader.UserRights.Disabled) &&
        (!ValidFrom.HasValue || ValidFrom.Value < now) &&
        (!ValidTo.HasValue || now < ValidTo.Value) &&
        Schedule[dowMapping[now.DayOfWeek]][now.Hour];
    }

    public override string ToString()
    {
      return LoginFull;
    }
  }

  internal sealed class ChildUser
  {
    internal string FullName;
    internal string UserPath;

    public override string ToString()
    {
      return FullName + ": " + UserPath;
    }
  }
}
