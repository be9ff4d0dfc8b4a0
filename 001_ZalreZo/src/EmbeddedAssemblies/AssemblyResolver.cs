/*
 * Loads dependent assemblies from resources embedded in this executable when the runtime cannot
 * find them. Initialize creates one resolver that hooks the current AppDomain's AssemblyResolve
 * event. Each failed lookup then reaches OnAssemblyResolve, which maps the requested short name to
 * a manifest resource, loads its bytes with Assembly.Load and caches the result by short name.
 * Startup installs this hook before handing control to ZalreZo.Program.Main.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Collections;
using System.Text;
namespace EmbeddedAssemblies
{
    class AssemblyResolver
    {
        #region Global Variables
            /// <summary>
            /// Cache of assemblies already loaded from resources, keyed by short name; it is
            /// created lazily on the first resolve request.
            /// </summary>
            private Hashtable loadedAssemblies;
            /// <summary>
            /// Keeps a second Initialize call from subscribing another handler.
            /// </summary>
            private static bool initialized = false;
        #endregion
        #region internal string GetShortName(string e)
        internal string GetShortName(string e)
        {
            string i = e.Trim();
            int p = i.IndexOf(',');
            if (p >= 0)
            {
                i = i.Substring(0, p);
            }
            return i;
        }
        #endregion
        #region public AssemblyResolver()
        public AssemblyResolver()
        {
            AppDomain currentDomain = System.AppDomain.CurrentDomain;
            // The event subscription keeps this instance alive, so Initialize does not need to
            // store it.
            currentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
        }
        #endregion
        #region internal static void Initialize()
        internal static void Initialize()
        {
            if (initialized == false)
            {
                initialized = true;
                new AssemblyResolver();
            }
        }
        #endregion
        #region internal Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        internal Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (loadedAssemblies == null)
            {
                loadedAssemblies = new Hashtable();
            }
            if (loadedAssemblies[GetShortName(args.Name.Trim())] == null)
            {
                try
                {
                    RSACryptoServiceProvider.UseMachineKeyStore = true;
                    MD5 md5 = new MD5CryptoServiceProvider();
                    // The resource name is a fixed prefix plus the Base64 MD5 hash of the short
                    // name's UTF-16 bytes, so embedded resources only match if they are named the
                    // same way.
                    byte[] nameBytes = Encoding.Unicode.GetBytes(this.GetShortName(args.Name.Trim()));
                    string resourceName = "b0494a1f-4bd3-" + Convert.ToBase64String(md5.ComputeHash(nameBytes));
                    Stream stream = typeof(AssemblyResolver).Assembly.GetManifestResourceStream(resourceName);
                    if (stream != null)
                    {
                        try
                        {
                            BinaryReader reader = new BinaryReader(stream);
                            reader.BaseStream.Position = 0;
                            byte[] assemblyBytes = new byte[stream.Length];
                            reader.Read(assemblyBytes, 0, assemblyBytes.Length);
                            reader.Close();
                            Assembly assembly = Assembly.Load(assemblyBytes);
                            // The key is the loaded assembly's own short name, which is what the
                            // lookup below reads; if it differs from the requested name, null is
                            // returned.
                            loadedAssemblies.Add(GetShortName(assembly.FullName.Trim()), assembly);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
            // Any failure above leaves result null, which tells the runtime the assembly was not
            // resolved.
            String fullName = "";
            string shortName = "";
            Assembly result = null;
            try
            {
                fullName = args.Name.Trim();
                shortName = GetShortName(fullName);
                if (this.loadedAssemblies[shortName] != null)
                {
                    result = (Assembly)this.loadedAssemblies[shortName];
                }
            }
            catch
            {
            }
            return result;
        }
        #endregion
    }
}
class Startup
{
    /// <summary>
    /// The static constructor runs before Main, so the hook exists first and Main's own Initialize
    /// call returns without effect.
    /// </summary>
    static Startup()
    {
        EmbeddedAssemblies.AssemblyResolver.Initialize();
    }

    [STAThread]
    #region STARTUP FUNCTION internal static void Main()
    internal static void Main()
    {
        // begin
        EmbeddedAssemblies.AssemblyResolver.Initialize();
        ZalreZo.Program.Main();
        // end
    }
    #endregion
}
