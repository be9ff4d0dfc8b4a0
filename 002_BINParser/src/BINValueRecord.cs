namespace BINParser
{
    using System;

    public sealed class BINValueRecord
    {
        public double Value;
        public DateTime DT;

        internal BINValueRecord(DateTime dt, double value)
        {
            this.DT = dt;
            this.Value = value;
        }

        public override string ToString()
        {
            return (this.DT.ToString("dd.MM.yyyy HH:mm:ss") + ": " + this.Value);
        }
    }
}
