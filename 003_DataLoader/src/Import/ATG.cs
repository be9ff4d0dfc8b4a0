using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Import
{
    /// <summary>
    /// Файл приборов .atg: строки "серийный номер:пароль"
    /// </summary>
    public sealed class ATG
    {
        static readonly Regex rxATGLINE = new Regex(@"\A(\d+):([^:]*)");

        public readonly string FileName;
        public readonly List<ATGItem> Cars = new List<ATGItem>();
        public int Ignored;

        public ATG(string fileName, Encoding encoding = null)
        {
            FileName = fileName;
            foreach (var line in File.ReadAllLines(fileName, encoding ?? Encoding.Default))
            {
                Match m = rxATGLINE.Match(line);
                int id;
                if (m.Success && int.TryParse(m.Groups[1].Value, out id))
                    Cars.Add(new ATGItem { ID = id, Password = m.Groups[2].Value.Trim() });
                else if (line.Trim().Length > 0)
                    Ignored++;
            }
        }
    }

    public sealed class ATGItem
    {
        public int ID;
        public string Password;
    }
}
