using System;
using System.IO;

namespace BINParser
{
    /// <summary>
    /// Данные для устройства (сырые)
    /// </summary>
    public sealed class DeviceRecordBinary
    {
        /// <summary>
        /// Коды устройств
        /// </summary>
        public readonly int Index;
        /// <summary>
        /// Дата и время сообщения
        /// </summary>
        public readonly DateTime DT;
        /// <summary>
        /// Данные
        /// </summary>
        public readonly byte[] Body;
        /// <summary>
        /// Тип записи
        /// </summary>
        public readonly short RecordType;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="index">Код устройства</param>
        /// <param name="recordType">Тип записи</param>
        /// <param name="dt">Дата и время</param>
        /// <param name="body">Данные</param>
        public DeviceRecordBinary(int index, short recordType, DateTime dt, byte[] body)
        {
            Index = index;
            DT = dt;
            Body = body;
            RecordType = recordType;
        }

        public void WriteRecord(Stream stm)
        {
            stm.Write(Body, 0, Body.Length);
        }
    }
}
