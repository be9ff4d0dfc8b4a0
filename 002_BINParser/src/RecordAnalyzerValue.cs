namespace BINParser
{
    public sealed class RecordAnalyzerValue
    {
        public double ValueMin;
        public double ValueMax;
        public BINValueRecord[] Records;

        public override string ToString()
        {
            return string.Format("{0} - {1}, count={2}", new object[] { this.ValueMin, this.ValueMax, (this.Records != null) ? this.Records.Length : 0 });
        }
    }
}
