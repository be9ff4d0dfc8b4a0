/*
 * Maps a ServerVersion to an IDataLoader: socket-based DataLoader3 or DataLoader4, or a
 * DataLoaderHTTP whose CurrentVersion records the requested scheme. The two overloads differ only
 * in how the password is passed, and the byte[] overload builds only V3 and V4 loaders.
 */
using System;
using DataLoader.ServerLoader;

namespace DataLoader
{
    public static class DataLoaderFactory
    {
        /// <summary>
        /// isUserPassHashString reaches only DataLoader4, and the V3 case ignores both user name
        /// and password.
        /// </summary>
        public static IDataLoader Create(ServerVersion version, string host, int port, string userName, string userPass, bool isUserPassHashString = false)
        {
            switch (version)
            {
                case ServerVersion.V3: return new DataLoader3(host, port);
                case ServerVersion.V4: return new DataLoader4(host, port, userName, userPass, isUserPassHashString);
                // The anonymous and NTLM cases pass null credentials, so only the Basic cases hand
                // userName and userPass to DataLoaderHTTP.
                case ServerVersion.HTTP_Anonymous: return new DataLoaderHTTP(host, port, null, null) { CurrentVersion = ServerVersion.HTTP_Anonymous };
                case ServerVersion.HTTPS_Anonymous: return new DataLoaderHTTP(host, port, null, null) { CurrentVersion = ServerVersion.HTTPS_Anonymous };
                case ServerVersion.HTTP_Basic: return new DataLoaderHTTP(host, port, userName, userPass) { CurrentVersion = ServerVersion.HTTP_Basic };
                case ServerVersion.HTTPS_Basic: return new DataLoaderHTTP(host, port, userName, userPass) { CurrentVersion = ServerVersion.HTTPS_Basic };
                case ServerVersion.HTTP_NTLM: return new DataLoaderHTTP(host, port, null, null) { CurrentVersion = ServerVersion.HTTP_NTLM };
                // Any version without a case throws NotImplementedException, and in the byte[]
                // overload below that includes every HTTP variant.
                default: throw new NotImplementedException();
            }
        }

        public static IDataLoader Create(ServerVersion version, string host, int port, string userName, byte[] userPass)
        {
            switch (version)
            {
                case ServerVersion.V3: return new DataLoader3(host, port);
                case ServerVersion.V4: return new DataLoader4(host, port, userName, userPass);
                default: throw new NotImplementedException();
            }
        }

    }
}
