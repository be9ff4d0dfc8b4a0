/*
 * Declares contracts for file handling: IDataSortHandler has path-fixing and resorting methods
 * plus two events, whose handlers must match the delegates below, and IFileDataAccess returns a
 * List of DeviceRecord for an IDDEV value and the SDUTC and EDUTC bounds.
 */
using System;
using System.Collections.Generic;

namespace BINParser
{
    /// <summary>
    /// Handlers receive the device id, whether the operation was a Read or a Write, the file name
    /// and two counts.
    /// </summary>
    public delegate void DSHReadWriteFileDelegate(int deviceId, 
                                                  DSHFileOperation operation, 
                                                  string fileName, 
                                                  int recordsCount, 
                                                  int bytes);
    
    public delegate void DSHDeleteFileDelegate(int deviceId,
                                                string fileName,
                                                bool isSuccess);

    public interface IDataSortHandler
    {
        string FixFilePath(string fullPath);

        string FixDirectoryPath(string directoryName);

        void ResortBinaries(int serial, string deviceDirectory, string lastFileName, byte[] data);

        void ResortBinariesAll(int serial, string deviceDirectory, string unsortedDirectory, string lastFileFullName);

        event DSHDeleteFileDelegate OnDeleteFileDelegate; 
        event DSHReadWriteFileDelegate OnReadWriteFileDelegate;
    }

    public enum DSHFileOperation
    {
        /// <summary>
        /// Read is 0 and Write is 1 by default numbering.
        /// </summary>
        Read,
        Write
    }

    public interface IFileDataAccess
    {
        List<DeviceRecord> LoadRecords(int IDDEV, DateTime SDUTC, DateTime EDUTC);
    }
}
