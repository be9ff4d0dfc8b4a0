namespace BINParser
{
    public class DataSortStub : IDataSortHandler
    {
        public event DSHDeleteFileDelegate OnDeleteFileDelegate;
        public event DSHReadWriteFileDelegate OnReadWriteFileDelegate;


        string IDataSortHandler.FixFilePath(string fullPath)
        {
            return fullPath;
        }

        string IDataSortHandler.FixDirectoryPath(string directoryName)
        {
            return directoryName;
        }


        void IDataSortHandler.ResortBinaries(int serial, string deviceDirectory, string lastFileName, byte[] data) {}
        void IDataSortHandler.ResortBinariesAll(int serial, string deviceDirectory, string unsortedDirectory, string lastFileFullName) {}
    }
}
