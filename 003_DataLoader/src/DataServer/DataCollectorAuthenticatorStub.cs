/*
 * Accepts any device id and password as valid; its start and stop calls do nothing.
 */
using BrariNo;

namespace DataServer
{
    public class DataCollectorAuthenticatorStub : IDeviceValidator, IStartStop
    {
        ValidateResult IDeviceValidator.Validate(int id, string password)
        {
            return ValidateResult.OK;
        }

        void IStartStop.Start() { }

        void IStartStop.Stop() { }
    }
}
