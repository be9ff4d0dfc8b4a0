namespace DataLoader
{
    public sealed class ServerInfo
    {
        public string Host;
        public int Port;
        public string Login;
        public byte[] PassHash;
    }
}
