/*
 * A file listing entry that adds a Hash to GetFileItem, and the second constructor sets only User
 * and FileName.
 */
using System;

namespace DataLoader
{
    public class ResponseFileItem : GetFileItem
    {
        public string Hash;
        public ResponseFileItem()
        {
        }
        public ResponseFileItem(string userName, string fileName)
        {
            this.User = userName;
            this.FileName = fileName;
        }

        public override string ToString()
        {
            // Modified is printed as dd.MM.yyyy HH:mm:ss and labelled UTC, with no conversion done
            // here.
            return String.Format("{0} => Length={1}, DT={2} UTC, [{3}]", this.FileName, this.Length, this.Modified.ToString("dd.MM.yyyy HH:mm:ss"), this.User);
        }
    }

}
