/*
 * Answers every login check or lookup with a new ServerUser that holds only the given login,
 * whatever the hash, and reports an empty user list; start and stop do nothing.
 */
using System.Collections.Generic;

using BrariNo;

namespace DataServer
{
    public class UserValidatorStub : IUserValidator, IStartStop
    {
        ServerUser IUserValidator.Validate(string login, byte[] passHash)
        {
            return new ServerUser() { Login=login };
        }

        ServerUser IUserValidator.FindUser(string login)
        {
            return new ServerUser() { Login = login };
        }

        IEnumerable<ServerUser> IUserValidator.GetUsers()
        {
            return new ServerUser[0];
        }

        void IStartStop.Start() { }

        void IStartStop.Stop() { }
    }
}
