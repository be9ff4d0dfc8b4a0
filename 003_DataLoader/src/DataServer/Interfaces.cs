/*
 * Declares server extension points: reading a slice of a device's file for a user by offset and
 * length, checking serial and password pairs, and authenticating users by login and password hash,
 * plus result, format and disconnect codes.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using BrariNo;

namespace DataServer
{
    public interface IDataInterceptor
    {
        byte[] GetData(ServerUser user, int Serial, string fileName, int Offs, int Length);
    }

    public interface IDeviceValidator : IStartStop
    {
        ValidateResult Validate(int serial, string pass);
    }

    public interface IUserValidator : IStartStop
    {
        ServerUser Validate(string login, byte[] passHash);
        ServerUser FindUser(string login);
        IEnumerable<ServerUser> GetUsers();
    }

    /// <summary>
    /// Success, InvalidPassword and DeviceNotFound alias OK, InvalidPass and Absent, so each value
    /// has two names.
    /// </summary>
    public enum ValidateResult
    {
        OK = 0,
        Absent,
        InvalidPass,
        Success = OK,
        InvalidPassword = InvalidPass,
        DeviceNotFound = Absent,
    }

    /// <summary>
    /// BIN is zero and therefore the default format.
    /// </summary>
    public enum PacketFormat
    {
        BIN = 0,
        SBIN
    }

    public enum DisconnectReason
    {
        OK = 0,
        IncorrectData,
        ErrorWhileSending
    }

    public delegate void CommandSentDelegate(int serial, string cmd);
    public delegate void CommandResponseDelegate(int serial, string cmd, string response);
}
