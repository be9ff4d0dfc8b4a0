using System;
using System.Globalization;
using BINParser;

// Печатает записи устройства за период из папки данных: BinDump <папка> <серийный №> <с UTC> <по UTC>
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 4)
        {
            Console.WriteLine("BinDump <папка данных> <серийный номер> <с, UTC yyyy-MM-ddTHH:mm> <по, UTC>");
            return 1;
        }
        var styles = DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal;
        foreach (var rec in AbstractLoader.ReadFiles<DeviceRecord>(new[] { args[0] }, int.Parse(args[1]), null,
            DateTime.Parse(args[2], CultureInfo.InvariantCulture, styles), DateTime.Parse(args[3], CultureInfo.InvariantCulture, styles)))
            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1,-22} {2}", rec.DT, rec.TypeId, rec);
        return 0;
    }
}
