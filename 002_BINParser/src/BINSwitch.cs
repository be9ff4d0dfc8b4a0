namespace BINParser
{
    using System;
    using System.Globalization;

    public sealed class BINSwitch
    {
        public DateTime DT;
        public TimeSpan Duration;
        public DeviceRecord[] Records;

        public override string ToString()
        {
            return (this.DT.ToString("dd.MM.yyyy HH:mm:ss") + ": " + this.Duration.TotalMinutes.ToString("F2", CultureInfo.InvariantCulture) + " minutes" + ", records=" + this.Records.Length);
        }
    }
}
