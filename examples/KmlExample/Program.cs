using System;
using System.Linq;
using KML;

namespace KmlExample
{
    /// <summary>
    /// Loads a KML or KMZ file and writes it back as KML.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Использование: KmlExample.exe <вход.kml|вход.kmz> <выход.kml>");
                return 1;
            }

            var file = new KMLFile(args[0], 0);
            file.ToXDocument().Save(args[1]);

            Console.WriteLine("{0}: объектов {1}, стилей {2} -> {3}", file.Name, file.Flatten().Count(), file.Styles.Count, args[1]);
            return 0;
        }
    }
}
