/*
 * Authenticates logins against a fixed global administrator and a tree of user folders, and works
 * out which devices each user may see. Start must run first: it reads every device from the .atg
 * files under the devices folder into AllDevices, which the admin user and each lookup start from.
 * FindUser walks a login such as "c@b@a" down nested user folders, narrowing the device set at
 * each level, and Validate adds the password comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Cryptography;

using NLog;
using Import;

namespace DataServer
{
  public sealed class UserValidator: IUserValidator, BrariNo.IStartStop
  {
    readonly string UsersDirectory, DevicesDirectory;
    Dictionary<int, string> AllDevices;
    /// <summary>
    /// Device maps per folder path, filled by ReadATGDirectory and never cleared, so .atg files
    /// changed after the first read are not reread.
    /// </summary>
    readonly Dictionary<string, Dictionary<int, string>> cached = new Dictionary<string, Dictionary<int, string>>();

    readonly Logger logger;
    readonly string globalUserName;
    readonly byte[] globalUserPassHash;

    public UserValidator(string globalUserName, byte[] globalUserPassHash, string usersDirectory, string devicesDirectory, Logger logger)
    {
      UsersDirectory = usersDirectory;
      DevicesDirectory = devicesDirectory;
      this.logger = logger;

      this.globalUserName = globalUserName;
      this.globalUserPassHash = globalUserPassHash;

      if(string.IsNullOrEmpty(UsersDirectory) || !Directory.Exists(usersDirectory))
        logger.Warn("UserValidator: UsersDirectory empty or not exists: " + UsersDirectory);

      if(string.IsNullOrEmpty(DevicesDirectory) || !Directory.Exists(DevicesDirectory))
        logger.Warn("UserValidator: DevicesDirectory empty or not exists: " + DevicesDirectory);
    }

    ServerUser IUserValidator.Validate(string login, byte[] passHash)
    {
      // The global name matches case-insensitively, and the admin object is built fresh with
      // PassValid set from a byte-by-byte hash comparison.
      if(string.Compare(login, globalUserName, true) == 0)
      {
        ServerUser adminUser = getAdminUser();
        adminUser.PassValid = passHash.SequenceEqual(globalUserPassHash);

        return adminUser;
      }
      else
      {
        ServerUser u = ((IUserValidator)this).FindUser(login);
        // An unknown login returns null, while a known one is returned even with a wrong password,
        // and PassValid tells the two apart.
        if(u != null)
          u.PassValid = u.PassHash.SequenceEqual(passHash);

        return u;
      }
    }

    private ServerUser getAdminUser()
    {
      return new ServerUser
      {
        AllDevicesEnabled = true,
        BillingPath = "",
        Devices = AllDevices,
        DevicesPath = this.DevicesDirectory,
        DevicesBilling = new Dictionary<int, string>(),
        FilesPath = "",
        IsAdmin = true,
        PassHash = this.globalUserPassHash,
        Login = globalUserName,
        LoginFull = globalUserName,
        PassValid = false,
        State = true,
        UploadEnabled = true,
        UsersPath = this.UsersDirectory,
        LastPositionOnly = false,
        UserDevices = AllDevices.Keys.ToArray()
      };
    }

    ServerUser IUserValidator.FindUser(string login)
    {
      if(string.Compare(login, globalUserName, true) == 0)
      {
        return getAdminUser();
      }
      else
      {
        // Parts are reversed so the outermost account comes first: "c@b@a" is searched as a, then
        // b inside a's Users folder, then c inside b's. The full login grows as "a", "b@a",
        // "c@b@a". An empty login skips the loop and returns null.
        string[] loginSplitted = login.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries).Reverse().ToArray();
        string curFullLogin = "";

        string totalSearchPath = UsersDirectory;
        int[] totalDevices = AllDevices.Keys.ToArray();

        ServerUser u = null;

        for(int i = 0; i < loginSplitted.Length; i++)
        {
          curFullLogin = loginSplitted[i] + curFullLogin;

          // каждая часть логина - папка внутри папки пользователей
          string userPath = Path.Combine(totalSearchPath, loginSplitted[i]);
          // Rejects a part that resolves outside the current Users folder, such as "..", before
          // anything is loaded.
          if(!Path.GetFullPath(userPath).StartsWith(Path.GetFullPath(totalSearchPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal))
            return null;

          ServerUser curUser = ServerUser.Load(userPath, curFullLogin);

          if(curUser == null)
            return null;

          curUser.Devices = Directory.Exists(curUser.DevicesPath) ? ReadATGDirectory(curUser.DevicesPath) : new Dictionary<int, string>();
          curUser.DevicesBilling = Directory.Exists(curUser.BillingPath) ? ReadATGDirectory(curUser.BillingPath) : new Dictionary<int, string>();

          // Each level keeps only the devices its DBF folder lists and drops those in its Billing
          // folder. For example, all devices {1,2,3}, DBF {1,2} and Billing {2} leave {1} for the
          // next level.
          totalDevices = totalDevices.Intersect(curUser.Devices.Keys.ToArray()).Except(curUser.DevicesBilling.Keys.ToArray()).ToArray();

          totalSearchPath = curUser.UsersPath;
          curFullLogin = "@" + curFullLogin;
          u = curUser;
        }

        // Only the deepest user is returned, carrying the device set narrowed through all its
        // parents.
        if(u != null)
          u.UserDevices = totalDevices;

        return u;
      }
    }

    Dictionary<int, string> ReadATGDirectory(string path)
    {
      if(string.IsNullOrEmpty(path))
        return new Dictionary<int, string>();

      if(cached.ContainsKey(path))
        return cached[path];

      Dictionary<int, string> resultDictionary = new Dictionary<int, string>();

      // Reads .atg files in all subfolders, and a file that fails to parse is logged and skipped.
      // For an ID seen more than once the first password wins, in file order and then ascending ID
      // within a file.
      foreach(var e in Directory.EnumerateFiles(path, "*.atg", SearchOption.AllDirectories)
        .Select(p => {
          ATG atg = null;
          try
          {
            atg = new ATG(p);
          }
          catch(Exception ex)
          {
            logger.Error("{0}\t{1}\t{2}", path, p, ex.Message);
          }
          return new { name = p, item = atg };
      })
        .Where(p => p.item != null))
      {
        logger.Trace("{0}\t{1}\t{2} devices", path, Path.GetFileName(e.name), e.item.Cars.Count);
        foreach(var a in e.item.Cars.OrderBy(p => p.ID))
        {
          logger.Trace("{0}\t{1}: {2}", path, a.ID, resultDictionary.ContainsKey(a.ID) ? "DUPLICATE" : "OK");
          if(!resultDictionary.ContainsKey(a.ID))
            resultDictionary.Add(a.ID, a.Password);
        }
      }

      if(cached.ContainsKey(path))
        cached[path] = resultDictionary;
      else
        cached.Add(path, resultDictionary);

      logger.Info("Read ATG: {0} ({1})", resultDictionary.Keys.Count, path);
      return resultDictionary;
    }

    IEnumerable<ServerUser> IUserValidator.GetUsers()
    {
      // Lists only top-level users, with each folder name as the full name; a folder without
      // UserSettings.ini yields a null entry.
      return Directory.EnumerateDirectories(this.UsersDirectory)
        .Select(p => ServerUser.Load(p, Path.GetFileName(p)))
        .ToArray();
    }

    void BrariNo.IStartStop.Start()
    {
      logger.Info("UserValidator starting");
      // Must complete before any lookup, since getAdminUser and FindUser read AllDevices.
      this.AllDevices = ReadATGDirectory(DevicesDirectory);
      logger.Info("UserValidator started");
    }

    void BrariNo.IStartStop.Stop()
    {
      logger.Info("UserValidator stopped");
    }
  }
}
