// Stand-in for the COM interop of the AutoGRAPH desktop program: the interface AutoGRAPH.AutoGRAPHAutomation with the
// members MainSettingForm.btnLoadFromAG_Click calls; declaration only. The program itself is not here, so creating it
// (CLSID D8625B15-227D-4927-B466-E80DCACEEBC2) fails and 001 shows its own error message. Its interface id is not
// known here: the class id stands in for it.
using System.Runtime.InteropServices;

namespace AutoGRAPH
{
    [ComImport]
    [Guid("D8625B15-227D-4927-B466-E80DCACEEBC2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface AutoGRAPHAutomation
    {
        void WaitForInitializing();
        int GroupsNum { get; }
        int GroupIndex { set; }
        string GroupName { get; }
        string GroupFileName { get; }
        int GroupCarsNum { get; }
        int CarIndex { set; }
        string CarModel { get; }
        int CarDevice { get; }
        string CarNumber { get; }
        string CarTelNum { get; }
    }
}
