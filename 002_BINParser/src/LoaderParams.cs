using System;

namespace BINParser
{
    public class LoaderParams
    {
        public string fileName;
        public int? RequiredCount;
        public DateTime? SD;
        public DateTime? ED;
        public RecordType OnlyTypes = RecordType.All;
        public long Offset;
        public OffsetTypeKind OffsetType = OffsetTypeKind.Records;

        public LoaderParams(string fileName)
        {
            this.fileName = fileName;
        }
    }
}
