namespace DataLoader
{
    public class IDPassPair
    {
        protected const string ERR_INVALID_PASS = "Invalid password for device {0}";

        public int ID;
        public string Pass;

        public override string ToString()
        {
            return ID.ToString();
        }
    }
}
