/*
 * Stores serialized objects in a stream in a binary layout whose lookup tables sit at the end.
 * Each object body begins with a 4-byte index into a list of object headers, and type and member
 * names are replaced by 2-byte ids. When writing, writeHeader records where an object starts and
 * updateHeader turns that into its length. writeHeaders must come last, to append the object
 * table, the name table and a fixed 88-byte trailer. When reading, readHeaders is called first: it
 * finds the trailer from the stream end, rebuilds both tables and returns to the starting
 * position, while TypeHandler subclasses encode single primitive values through the state's Read
 * and Write methods.
 */
namespace BrariNo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.IO;

    using BINParser;
    using System.IO.Compression;

    #region Serialization size
    /// <summary>
    /// Holds the target stream plus the object-header list and the two name maps that writeHeaders
    /// saves into the trailer area and readHeaders loads back.
    /// </summary>
    internal sealed class CustomSerializerState : CustomSerializerStateAbstract
    {
        private readonly Stream stm;
        /// <summary>
        /// Size of the fixed trailer: an 8-byte start offset, four 4-byte ints (object count, name
        /// count, flags, version) and the reserved block, so 8 + 16 + 64 = 88.
        /// </summary>
        private const int HEADER_LENGTH = 88;
        private const int HEADER_RESERVED_LENGTH = 64;

        /// <summary>
        /// Indexed by object id; while writing, an entry's Length first holds the object's start
        /// position until updateHeader replaces it.
        /// </summary>
        private readonly List<ObjectHeader> objects = new List<ObjectHeader>();
        /// <summary>
        /// names maps text to id for writing; namesByID is the reverse map used by readName, filled
        /// by writeName and by readHeaders.
        /// </summary>
        private readonly Dictionary<string, UInt16> names = new Dictionary<string, UInt16>();
        private readonly Dictionary<UInt16, string> namesByID = new Dictionary<UInt16, string>();
        private UInt16 nextNameIndex = 0;

        internal CustomSerializerState(Stream stm, CustomSerializerSettings settings, int version = 0)
            : base(settings, version)
        {
            this.stm = stm;

            // Id 0 is reserved for the empty string, which writeTypeName emits for a null type;
            // being in names, it is also saved in the name table by writeHeaders.
            this.names.Add("", this.nextNameIndex);
            this.nextNameIndex++;
        }

        internal void Write(byte[] buff, int length = -1)
        {
            if (buff == null) throw new InvalidDataException("CustomSerializerState.Write(buff) - buff can't be NULL");
            // A negative length means the whole buffer; a length above the buffer size throws
            // instead of writing a partial array.
            if (length < 0) length = buff.Length;
            if (length > buff.Length) throw new InvalidDataException("CustomSerializerState.Write(buff) - length > buff.Length");
            this.stm.Write(buff, 0, length);
        }

        internal void Write(byte b)
        {
            this.stm.WriteByte(b);
        }

        /// <summary>
        /// Reads exactly byteCount bytes with a single Stream.Read call, and a short read throws
        /// StreamCorrupted. With reuseBuffer the array comes from the base class's takeBuffer;
        /// otherwise a new array is allocated.
        /// </summary>
        internal byte[] Read(int byteCount, bool reuseBuffer = true)
        {
            // Zero bytes returns a new empty array without touching the stream.
            if (byteCount == 0) return new byte[0];

            byte[] buffer = reuseBuffer ? this.takeBuffer(byteCount) : new byte[byteCount];
            int byteRead = this.stm.Read(buffer, 0, byteCount);
            if (byteRead != byteCount) throw new CustomSerializerException(SerializerFailType.StreamCorrupted, string.Format("Want {0} bytes, but read {1} bytes", byteCount, byteRead));

            return buffer;
        }

        internal byte Read()
        {
            int res = this.stm.ReadByte();
            // ReadByte returns -1 at end of stream, which is reported as a corrupted stream.
            if (res == -1) throw new CustomSerializerException(SerializerFailType.StreamCorrupted, string.Format("Want {0} bytes, but read {1} bytes", 1, 0));

            return (byte)res;
        }

        /// <summary>
        /// Writes the 2-byte id of value, allocating the next id the first time a string is seen,
        /// so a repeated name costs two bytes. Example: with only the empty string registered, the
        /// first new name gets id 1 and every later write of it reuses 1.
        /// </summary>
        internal void writeName(string value)
        {
            UInt16 id;
            if (!this.names.TryGetValue(value, out id))
            {
                this.names.Add(value, id = this.nextNameIndex);

                this.namesByID.Add(id, value);

                this.nextNameIndex++;
            }

            this.writeUInt16(id);
        }

        internal string readName()
        {
            UInt16 id = this.readUInt16();

            // Throws KeyNotFoundException for an id that is not in the table loaded by
            // readHeaders.
            return this.namesByID[id];
        }

        internal void writeTypeName(Type type)
        {
            if (type == null)
            {
                this.writeName("");
                return;
            }

            // A CSName attribute overrides the written name; inherited attributes are searched too
            // because of the true argument.
            var typeAttr = type.GetCustomAttributes(true).OfType<CSName>().FirstOrDefault();
            if (typeAttr == null) this.writeName(CustomSerializerStateAbstract.cleanClassName(type.AssemblyQualifiedName));
            else
            {
                string className = typeAttr.Name;

                // A name without a comma gets the declaring assembly's simple name appended, e.g.
                // Foo in assembly MyLib becomes "Foo, MyLib".
                if (!className.Contains(",")) className = className + ", " + type.Assembly.GetName().Name;

                this.writeName(className);
            }
        }

        internal string readTypeName()
        {
            return this.readName();
        }

        /// <summary>
        /// Values use BitConverter's byte order, the machine's endianness, so output is read back
        /// correctly only on a machine with the same order. toStream lets writeHeaders send values
        /// into its header buffer instead of the main stream.
        /// </summary>
        internal void writeUInt16(UInt16 value, Stream toStream = null)
        {
            Byte[] buff = BitConverter.GetBytes(value);
            if (toStream == null) this.Write(buff);
            else toStream.Write(buff, 0, buff.Length);
        }

        internal void writeInt32(Int32 value, Stream toStream = null)
        {
            Byte[] buff = BitConverter.GetBytes(value);
            if (toStream == null) this.Write(buff);
            else toStream.Write(buff, 0, buff.Length);
        }

        /// <summary>
        /// The main stream is read through Read; a separate stream is read with readFully, so
        /// partial reads such as those from a GZipStream are retried.
        /// </summary>
        internal UInt16 readUInt16(Stream fromStream = null)
        {
            if (fromStream == null) return BitConverter.ToUInt16(this.Read(2), 0);

            Byte[] buff = new byte[2];
            readFully(fromStream, buff);
            return BitConverter.ToUInt16(buff, 0);
        }

        internal Int32 readInt32(Stream fromStream = null)
        {
            if (fromStream == null) return BitConverter.ToInt32(this.Read(4), 0);

            Byte[] buff = new byte[4];
            readFully(fromStream, buff);
            return BitConverter.ToInt32(buff, 0);
        }

        /// <summary>
        /// Loops until buff is full or Read returns 0; any shortfall throws with the wanted and
        /// actually read byte counts.
        /// </summary>
        private static void readFully(Stream fromStream, byte[] buff)
        {
            int byteRead = 0, n;
            while (byteRead < buff.Length && (n = fromStream.Read(buff, byteRead, buff.Length - byteRead)) > 0)
                byteRead += n;
            if (byteRead != buff.Length) throw new CustomSerializerException(SerializerFailType.StreamCorrupted, string.Format("Want {0} bytes, but read {1} bytes", buff.Length, byteRead));
        }

        /// <summary>
        /// Registers a new object whose id is its position in objects and writes that id as 4
        /// bytes. The header's Length temporarily stores the stream position before the id, so the
        /// id bytes count toward the object's length.
        /// </summary>
        internal int writeHeader()
        {
            int index = this.objects.Count;
            this.objects.Add(new ObjectHeader(this.stm.Position));
            this.Write(BitConverter.GetBytes(index));

            return index;
        }

        /// <summary>
        /// Turns the stored start position into a byte length: an object that started at 100 and
        /// ends at 140 gets Length 40. It must be called once per id, after the object's bytes are
        /// written.
        /// </summary>
        internal void updateHeader(int objectID, UInt16 count = 0)
        {
            ObjectHeader header = this.objects[objectID];
            header.Length = this.stm.Position - this.objects[objectID].Length;
            header.Count = count;
        }

        /// <summary>
        /// Reads the 4-byte id at the current position and returns the matching header from the
        /// table loaded by readHeaders, setting its Offset to where the id began so skipObject can
        /// jump past the object.
        /// </summary>
        internal ObjectHeader readHeader()
        {
            long offset = this.stm.Position;

            int objectID = this.readInt32();

            ObjectHeader res = this.objects[objectID];
            res.Offset = offset;

            return res;
        }

        internal ObjectHeader this[int index]
        {
            get { return this.objects[index]; }
        }

        /// <summary>
        /// Appends the object table and name table, gzip-compressed when CompressNames is set,
        /// followed by the trailer that readHeaders locates from the stream end; startOffset
        /// records where these tables begin.
        /// </summary>
        internal void writeHeaders()
        {
            long startOffset = this.stm.Position;

            SerializerFlags flags = this.settings.CompressNames ? SerializerFlags.CompressedNames : 0;

            MemoryStream headerStream = new MemoryStream();
            Stream stm = flags.HasFlag(SerializerFlags.CompressedNames) ? (new GZipStream(headerStream, CompressionMode.Compress, true) as Stream) : headerStream;

            // Each object entry is 10 bytes, the 8-byte Length then the 2-byte Count, matching the
            // buffer size used in readHeaders.
            for (int i = 0; i < this.objects.Count; i++)
            {
                var header = this.objects[i];

                byte[] buff = BitConverter.GetBytes(header.Length);
                stm.Write(buff, 0, buff.Length);

                buff = BitConverter.GetBytes(header.Count);
                stm.Write(buff, 0, buff.Length);
            }

            // Each name entry is its id, its byte length as UInt16, then its bytes in
            // Encoding.Default, which readHeaders decodes with the same encoding.
            foreach (KeyValuePair<string, UInt16> it in this.names)
            {
                this.writeUInt16(it.Value, stm);

                byte[] buff = Encoding.Default.GetBytes(it.Key);

                this.writeUInt16((UInt16)buff.Length, stm);
                stm.Write(buff, 0, buff.Length);
            }

            // Closing the GZipStream flushes the final compressed block; it was opened with
            // leaveOpen, so headerStream's contents stay available to ToArray.
            if (flags.HasFlag(SerializerFlags.CompressedNames))
            {
                stm.Flush();
                stm.Close();
            }

            this.Write(headerStream.ToArray());//namesBuff
            // Trailer fields, written in the order readHeaders reads them.
            this.Write(BitConverter.GetBytes(startOffset));
            this.Write(BitConverter.GetBytes(this.objects.Count));
            this.Write(BitConverter.GetBytes(this.names.Count));
            this.Write(BitConverter.GetBytes((int)flags));

            this.Write(BitConverter.GetBytes(this.Version));
            this.Write(new byte[CustomSerializerState.HEADER_RESERVED_LENGTH]);//reserved
        }

        /// <summary>
        /// Loads the tables written by writeHeaders without losing the caller's place: it reads the
        /// trailer from the last 88 bytes, seeks to startOffset, refills objects and both name
        /// maps, then restores the original position. Object Offsets stay unset until readHeader
        /// reaches each object.
        /// </summary>
        internal void readHeaders()
        {
            long serializedSize = this.stm.Position;

            this.stm.Position = this.stm.Length - CustomSerializerState.HEADER_LENGTH;

            long startOffset = BitConverter.ToInt64(this.Read(8), 0);

            int objectsCount = BitConverter.ToInt32(this.Read(4), 0);
            int namesCount = BitConverter.ToInt32(this.Read(4), 0);
            SerializerFlags flags = (SerializerFlags)BitConverter.ToInt32(this.Read(4), 0);

            this.Version = BitConverter.ToInt32(this.Read(4), 0);
            this.Read(CustomSerializerState.HEADER_RESERVED_LENGTH);

            this.stm.Position = this.stm.Position = startOffset;

            // Clearing first means a second call replaces the tables rather than extending them.
            this.objects.Clear();
            this.names.Clear();
            this.namesByID.Clear();

            // The flag stored in the trailer, not the current settings, decides whether the tables
            // are decompressed.
            Stream ns = flags.HasFlag(SerializerFlags.CompressedNames) ? (Stream)(new GZipStream(this.stm, CompressionMode.Decompress)) : this.stm;

            byte[] buff = new byte[8 + 2];
            for (int i = 0; i < objectsCount; i++)
            {
                readFully(ns, buff);

                this.objects.Add(new ObjectHeader(BitConverter.ToInt64(buff, 0))
                {
                    Count = BitConverter.ToUInt16(buff, 8)
                });
            }

            for (int i = 0; i < namesCount; i++)
            {
                UInt16 id = this.readUInt16(ns);

                buff = new Byte[this.readUInt16(ns)];
                readFully(ns, buff);

                string name = Encoding.Default.GetString(buff);

                this.names.Add(name, id);
                this.namesByID.Add(id, name);
            }

            this.stm.Position = serializedSize;
        }

        /// <summary>
        /// Moves to the first byte after the object, using the Offset set by readHeader plus the
        /// stored Length.
        /// </summary>
        internal void skipObject(ObjectHeader header)
        {
            this.stm.Seek(header.Offset + header.Length, SeekOrigin.Begin);
        }

        public override string ToString()
        {
            return "Position/Length=" + this.stm.Position + "/" + this.stm.Length + ", Objects=" + this.objects.Count;
        }
    }

    /// <summary>
    /// Converts one value of a fixed type to and from the stream; each Read must consume exactly
    /// the bytes its Write produced.
    /// </summary>
    public abstract class TypeHandler
    {
        internal abstract void Write(CustomSerializerState state, object o);
        internal abstract object Read(CustomSerializerState state);
    }

    #region TypeHandlers
    /// <summary>
    /// Written as one byte, 1 or 0; any nonzero byte reads back as true.
    /// </summary>
    internal class THBool : TypeHandler
    {
        internal override void Write(CustomSerializerState state, Object o)
        {
            state.Write(((bool)o) ? (byte)1 : (byte)0);
        }

        internal override Object Read(CustomSerializerState state)
        {
            return state.Read() > 0;
        }
    }
    internal class THByte : TypeHandler
    {
        internal override void Write(CustomSerializerState state, Object o)
        {
            state.Write((Byte)o);
        }

        internal override Object Read(CustomSerializerState state)
        {
            return state.Read();
        }
    }
    /// <summary>
    /// The sbyte is stored by its bit pattern, so -1 is written as 255 and cast back to -1 on read.
    /// </summary>
    internal class THSignedByte : TypeHandler
    {
        internal override void Write(CustomSerializerState state, Object o)
        {
            state.Write((Byte)(SByte)o);
        }

        internal override Object Read(CustomSerializerState state)
        {
            return (SByte)(state.Read());
        }
    }
    internal class THInt16 : TypeHandler
    {
        internal override void Write(CustomSerializerState state, object o)
        {
            state.Write(BitConverter.GetBytes((Int16)o));
        }

        internal override Object Read(CustomSerializerState state)
        {
            return BitConverter.ToInt16(state.Read(2), 0);
        }
    }
    internal class THUInt16 : TypeHandler
    {
        internal override void Write(CustomSerializerState state, object o)
        {
            state.Write(BitConverter.GetBytes((UInt16)o));
        }

        internal override Object Read(CustomSerializerState state)
        {
            return BitConverter.ToUInt16(state.Read(2), 0);
        }
    }
    internal class THInt32 : TypeHandler
    {
        internal override void Write(CustomSerializerState state, object o)
        {
            state.Write(BitConverter.GetBytes((Int32)o));
        }

        internal override Object Read(CustomSerializerState state)
        {
            return BitConverter.ToInt32(state.Read(4), 0);
        }
    }
    internal class THUInt32 : TypeHandler
    {
        internal override void Write(CustomSerializerState state, object o)
        {
            state.Write(BitConverter.GetBytes((UInt32)o));
        }

        internal override Object Read(CustomSerializerState state)
        {
            return BitConverter.ToUInt32(state.Read(4), 0);
        }
    }
    internal class THInt64 : TypeHandler
    {
        internal override void Write(CustomSerializerState state, object o)
        {
            state.Write(BitConverter.GetBytes((Int64)o));
        }

        internal override Object Read(CustomSerializerState state)
        {
            return BitConverter.ToInt64(state.Read(8), 0);
        }
    }
    internal class THUInt64 : TypeHandler
    {
        internal override void Write(CustomSerializerState state, object o)
        {
            state.Write(BitConverter.GetBytes((UInt64)o));
        }

        internal override Object Read(CustomSerializerState state)
        {
            return BitConverter.ToUInt64(state.Read(8), 0);
        }
    }
    internal class THSingle : TypeHandler
    {
        internal override void Write(CustomSerializerState state, object o)
        {
            state.Write(BitConverter.GetBytes((Single)o));
        }

        internal override Object Read(CustomSerializerState state)
        {
            return BitConverter.ToSingle(state.Read(4), 0);
        }
    }
    internal class THDouble : TypeHandler
    {
        internal override void Write(CustomSerializerState state, object o)
        {
            state.Write(BitConverter.GetBytes((Double)o));
        }

        internal override Object Read(CustomSerializerState state)
        {
            return BitConverter.ToDouble(state.Read(8), 0);
        }
    }
    /// <summary>
    /// Stores the char as its 2-byte UTF-16 code unit.
    /// </summary>
    internal class THChar : TypeHandler
    {
        internal override void Write(CustomSerializerState state, object o)
        {
            state.Write(BitConverter.GetBytes((char)o));
        }

        internal override Object Read(CustomSerializerState state)
        {
            return BitConverter.ToChar(state.Read(2), 0);
        }
    }
    /// <summary>
    /// The 16 bytes from ToByteArray are read back into a newly allocated array rather than the
    /// reused buffer.
    /// </summary>
    internal class THGuid : TypeHandler
    {
        internal override void Write(CustomSerializerState state, object o)
        {
            state.Write(((Guid)o).ToByteArray());
        }

        internal override Object Read(CustomSerializerState state)
        {
            return new Guid(state.Read(16, false));
        }
    }
    /// <summary>
    /// Stores the four Int32 words from Decimal.GetBits, 16 bytes in all, and rebuilds the value
    /// from them in the same order.
    /// </summary>
    internal class THDecimal : TypeHandler
    {
        internal override void Write(CustomSerializerState state, object o)
        {
            Int32[] buff = Decimal.GetBits((decimal)o);
            for (int i = 0; i < buff.Length; i++) state.Write(BitConverter.GetBytes(buff[i]));
        }

        internal override Object Read(CustomSerializerState state)
        {
            Byte[] b = state.Read(16);
            return new decimal(new Int32[] {
                    BitConverter.ToInt32(b, 0),
                    BitConverter.ToInt32(b, 4),
                    BitConverter.ToInt32(b, 8),
                    BitConverter.ToInt32(b, 12)
                    });
        }
    }
    /// <summary>
    /// Writes the Kind as one byte followed by the 8-byte tick count; Read takes all 9 bytes at
    /// once, Kind at index 0 and ticks from index 1.
    /// </summary>
    internal class THDateTime : TypeHandler
    {
        internal override void Write(CustomSerializerState state, object o)
        {
            DateTime d = (DateTime)o;
            state.Write((byte)d.Kind);
            state.Write(BitConverter.GetBytes(d.Ticks));
        }

        internal override Object Read(CustomSerializerState state)
        {
            Byte[] b = state.Read(9);
            return new DateTime(BitConverter.ToInt64(b, 1), (DateTimeKind)b[0]);
        }
    }
    /// <summary>
    /// The offset's ticks come first, then the date-time ticks; Read rebuilds the value from both
    /// in that order.
    /// </summary>
    internal class THDateTimeOffset : TypeHandler
    {
        internal override void Write(CustomSerializerState state, object o)
        {
            DateTimeOffset d = (DateTimeOffset)o;
            state.Write(BitConverter.GetBytes(d.Offset.Ticks));
            state.Write(BitConverter.GetBytes(d.Ticks));
        }

        internal override Object Read(CustomSerializerState state)
        {
            Byte[] b = state.Read(16);
            long offset = BitConverter.ToInt64(b, 0),
                date = BitConverter.ToInt64(b, 8);
            return new DateTimeOffset(date, TimeSpan.FromTicks(offset));
        }
    }
    internal class THTimeSpan : TypeHandler
    {
        internal override void Write(CustomSerializerState state, object o)
        {
            state.Write(BitConverter.GetBytes(((TimeSpan)o).Ticks));
        }

        internal override Object Read(CustomSerializerState state)
        {
            Byte[] b = state.Read(8);
            return TimeSpan.FromTicks(BitConverter.ToInt64(b, 0));
        }
    }
    /// <summary>
    /// A 4-byte length prefix precedes the UTF-8 bytes; null is written as length -1 with no bytes,
    /// keeping it distinct from the empty string with length 0. Example: "hé" encodes to 3 bytes
    /// and is written as 3 followed by those bytes.
    /// </summary>
    internal class THString : TypeHandler
    {
        internal override void Write(CustomSerializerState state, object o)
        {
            if (o == null) state.Write(BitConverter.GetBytes(-1));
            else
            {
                Byte[] buf = Encoding.UTF8.GetBytes((string)o);
                state.Write(BitConverter.GetBytes(buf.Length));
                state.Write(buf);
            }
        }

        internal override Object Read(CustomSerializerState state)
        {
            Int32 len = BitConverter.ToInt32(state.Read(4, true), 0);

            if (len < 0) return null;

            return Encoding.UTF8.GetString(state.Read(len, false));
        }
    }
    #endregion

    /// <summary>
    /// Entry of the object table: Offset is where the object's id was read, Length is its byte size
    /// including that id (except between writeHeader and updateHeader, when it holds the start
    /// position), and Count is the 16-bit value passed to updateHeader.
    /// </summary>
    internal sealed class ObjectHeader
    {
        internal long Offset;
        internal long Length;
        internal UInt16 Count;

        public ObjectHeader() { }

        internal ObjectHeader(long length)
        {
            this.Length = length;
        }

        public override string ToString()
        {
            return "Length=" + this.Length + ", Count=" + this.Count;
        }
    }
    #endregion

    #region Serializer settings
    /// <summary>
    /// Options for the serializer; in this file only CompressNames is read, by writeHeaders. By
    /// default properties and fields are both included, ConvertBehavior is DefaultValue and
    /// ThrowUnsupportedTypes is true.
    /// </summary>
    public class CustomSerializerSettings
    {
        public CustomSerializerSettings(bool includeProperties = true, bool includeFields = true, CustomSerializerConvertError convertBehavior = CustomSerializerConvertError.DefaultValue)
        {
            this.IncludeFields = includeFields;
            this.IncludeProperties = includeProperties;
            this.ConvertBehavior = convertBehavior;
        }
        public readonly CustomSerializerConvertError ConvertBehavior;
        public readonly bool IncludeProperties;
        public readonly bool IncludeFields;
        public readonly Dictionary<string, Type> ClassMap = new Dictionary<string, Type>();
        public CustomSerializerConverterDelegate CustomSerializerConverter;
        public bool CompressNames;
        public bool ThrowUnsupportedTypes = true;
    }
    #endregion
}
