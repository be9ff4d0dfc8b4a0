/*
 * Returns bytes read straight from the named file, starting at byte Offs and sized to Length.
 */
using System.IO;

namespace DataServer
{
    public sealed class DataInterceptorHonest : IDataInterceptor
    {
        byte[] IDataInterceptor.GetData(ServerUser user, int Serial, string fileName, int Offs, int Length)
        {
            byte[] buf=new byte[Length];
            // FileShare.ReadWrite lets the open succeed while other handles on the file are still
            // open for reading or writing.
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Seek(Offs, SeekOrigin.Begin);
                fs.Read(buf, 0, Length);
                fs.Close();
            }
            return buf;
        }
    }
}
