using System;
using System.IO;
using System.Linq;
using BINParser;
using Xunit;
using static Tests.BINParser.BinFiles;

namespace Tests.BINParser
{
    public class DataSortHandlerTests
    {
        static DateTime T(int day, int hour)
        {
            return new DateTime(2024, 1, day, hour, 0, 0, DateTimeKind.Utc);
        }

        [Fact]
        public void ResortBinariesMergesPiecesIntoWeeklyFilesOnce()
        {
            string dir = TempDir();
            IDataSortHandler handler = new DataSortHandler("unsorted");
            Write(dir, "0012345-240101.bin", Main(T(2, 10), 55.1, 37.1), Main(T(3, 10), 55.2, 37.2));
            byte[] piece = new[] { Main(T(3, 10), 55.2, 37.2), Main(T(2, 12), 55.3, 37.3), Main(T(9, 1), 55.4, 37.4) }.SelectMany(p => p).ToArray();

            handler.ResortBinaries(12345, dir, "0012345-240101.bin", piece);

            Assert.Equal(new[] { T(2, 10), T(2, 12), T(3, 10) }, AbstractLoader.LoaderByFileName(Path.Combine(dir, "0012345-240101.bin")).Items.Select(p => p.DT));
            Assert.Equal(new[] { T(9, 1) }, AbstractLoader.LoaderByFileName(Path.Combine(dir, "0012345-240108.bin")).Items.Select(p => p.DT));
        }

        [Fact]
        public void ResortBinariesAllSortsUnsortedFolder()
        {
            string dir = TempDir();
            IDataSortHandler handler = new DataSortHandler("unsorted");
            string unsorted = handler.FixDirectoryPath(dir);
            Write(unsorted, "0012345-240101.sbin", SBIN(T(9, 3), RecordType.Guard, 1, 0), SBIN(T(2, 3), RecordType.Guard, 2, 0));
            string last = Write(unsorted, "0012345-240108.sbin", SBIN(T(8, 3), RecordType.Guard, 3, 0), SBIN(T(2, 3), RecordType.Guard, 2, 0),
                SBIN(new DateTime(2001, 1, 1), RecordType.Guard, 3, 0));

            handler.ResortBinariesAll(12345, dir, unsorted, last);

            var first = AbstractLoader.LoaderByFileName(Path.Combine(dir, "0012345-240101.sbin")).Items;
            Assert.Equal(new[] { T(2, 3) }, first.Select(p => p.DT));
            var second = AbstractLoader.LoaderByFileName(Path.Combine(dir, "0012345-240108.sbin")).Items;
            Assert.Equal(new[] { T(8, 3), T(9, 3) }, second.Select(p => p.DT));
        }
    }
}
