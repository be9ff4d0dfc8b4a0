/*
 * Splits a byte payload into fixed-size long-record blocks, led by a header record that describes
 * them. The header can also be decoded from raw words and encoded back. FromData yields the header
 * first and then one body per block, in payload order. Every yielded record shares the same
 * timestamp and input flags. The header's RecordCount and TotalLength tell a reader how many
 * bodies follow and how many bytes they carry, padding included.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BINParser
{
    public sealed class DeviceLongRecordHeader : DeviceRecord
    {
        public Int32 RecordCount;
        public Int32 TotalLength;
        public Int32 DataType;
        internal DeviceLongRecordHeader(UInt32 TIME, UInt32 P1, UInt32 P2, UInt32 FLAGS)
            : base(TIME, P1, P2, FLAGS)
        {
            TypeId = RecordType.LongRecHeader;
            // RecordCount is the top byte of P1, and TotalLength is bits 8–23. ToSBIN writes them
            // back into the same positions.
            RecordCount = ((Int32)(P1 >> 24)) & 0xFF;
            TotalLength = ((Int32)(P1 >> 8)) & 0xFFFF;
            DataType = (Int32)P2;
        }

        /// <summary>
        /// This is an iterator, so nothing here runs until the caller starts enumerating.
        /// </summary>
        public static IEnumerable<DeviceRecord> FromData(Byte[] data, LongRecordDataType dataType, DateTime DT)
        {
            // The code works on a copy, so the zero padding never alters the caller's array.
            Byte[] workingData = new Byte[data.Length];
            Array.Copy(data, workingData, data.Length);

            // The length is rounded up to a whole number of blocks. With a block length of 100,
            // 250 bytes become 300, while 200 stays 200.
            Int32 totalLength = data.Length % DeviceLongRecordBody.MAX_BLOCK_LENGTH != 0 ? data.Length + DeviceLongRecordBody.MAX_BLOCK_LENGTH - (data.Length % DeviceLongRecordBody.MAX_BLOCK_LENGTH) : data.Length;

            // дополни нулевыми байтами
            Array.Resize(ref workingData, totalLength);

            // The length is always an exact multiple after padding, so this division leaves no
            // remainder.
            Int32 recordsCount = workingData.Length / DeviceLongRecordBody.MAX_BLOCK_LENGTH;

            byte[] block = new byte[DeviceLongRecordBody.MAX_BLOCK_LENGTH];
            Array.Copy(workingData, 0, block, 0, DeviceLongRecordBody.MAX_BLOCK_LENGTH);

            // The header's TotalLength is the padded length, not the length of the original data.
            yield return new DeviceLongRecordHeader(0, 0, 0, 0)
                {
                    DT = DT,
                    RecordCount = recordsCount,
                    TotalLength = totalLength,
                    DataType = (Int32)dataType,
                    Inputs = InputFlags.A1 | InputFlags.A2 | InputFlags.PMain
                };

            for (Int32 i=0; i<recordsCount; i++)
            {
                // A fresh array is made for each body so that it owns its block. Reusing one
                // buffer would let later iterations overwrite earlier bodies' data.
                block = new byte[DeviceLongRecordBody.MAX_BLOCK_LENGTH];
                Array.Copy(workingData, i*DeviceLongRecordBody.MAX_BLOCK_LENGTH, block, 0, DeviceLongRecordBody.MAX_BLOCK_LENGTH); 
                
                yield return new DeviceLongRecordBody(0, 0, 0, 0)
                {
                    DT = DT,
                    Data = block,
                    RecordIndex = i,
                    Inputs = InputFlags.A1 | InputFlags.A2 | InputFlags.PMain
                };
            }
        }
   
        public override string ToString()
        {
            return string.Format("Кол-во: {0}, байт: {1}, тип: {2}h", RecordCount, TotalLength, DataType.ToString("X2"));
        }

        public override Byte[] ToSBIN()
        {
            // P1 is rebuilt with the count in the top byte and the length shifted up from bit 8.
            // P2 carries the data type unchanged.
            return this.BinaryFinalize(RecordType.LongRecHeader, (UInt32)(((RecordCount & 0xFF) << 24) | (TotalLength << 8)), (UInt32)(DataType)); 
        }
    }
}
