using System;

namespace DataLoader
{
    public class DataLoaderException : Exception
    {
        public ServerErrorCode ErrorCode { get; set; }
        public UserRights UserRights { get; set; }

        public DataLoaderException(string message)
            : base(message)
        {
        }
    }
}
