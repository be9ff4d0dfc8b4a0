/*
 * Enumerations for NTFS file streams: FileStreamAttributes is a combinable flag set, while
 * FileStreamType is a plain numbered kind.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Hosting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Versioning;
using Microsoft.Win32.SafeHandles;

namespace Trinet.Core.IO.Ntfs
{
    [Flags]
    public enum FileStreamAttributes
    {
        None = 0x00,
        ModifiedWhenRead = 0x01,
        ContainsSecurity = 0x02,
        ContainsProperties = 0x04,
        Sparse = 0x08
    }

    /// <summary>
    /// These are not flags: OR-ing Data (1) and SparseBlock (9) gives 9, which is SparseBlock
    /// alone.
    /// </summary>
    public enum FileStreamType
    {
        Unknown = 0x00,
        Data = 0x01,
        ExtendedAttributes = 0x02,
        SecurityData = 0x03,
        AlternateDataStream = 0x04,
        Link = 0x05,
        PropertyData = 0x06,
        ObjectId = 0x07,
        ReparseData = 0x08,
        SparseBlock = 0x09,
        TransactionData = 0x0A,
    }
}
