/*
 * Declares the callback signatures the program uses to report modem call progress, serial port
 * opening and closing, microphone and audio limits, incoming calls, notifications and changes to
 * cars and the car list. It also declares an enumeration of modem states. The file holds only type
 * declarations and no behaviour.
 */
using System;
using System.Data.SQLite;
using System.IO.Ports;
using System.Windows.Forms;
using ZalreZo.Properties;
using agsXMPP;
using agsXMPP.Collections;
using static ZalreZo.CS;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using Application = System.Windows.Forms.Application;

namespace ZalreZo
{
    public delegate void OnStartTalkEvent();
    public delegate void OnBreakCallEvent();
    public delegate void OnBusyCallEvent();
    public delegate void OnOpenPortEvent();
    public delegate void OnClosePortEvent();
    public delegate void OnGetMicrophoneLimitsEvent(int min, int max);
    public delegate void OnGetAudioLimitsEvent(int min, int max);
    /// <summary>
    /// Passes the car's parameter object together with the caller's telephone number as a string.
    /// </summary>
    public delegate void OnIncomingCallEvent(CarGRParams cgp, string TelNum);
    public delegate void OnNotifyEvent(int Sernum, CS.NotifiesEnum Type, DateTime DT, string Message, CS.MessageType type);
    public delegate void OnCarListChangeEvent();
    public delegate void OnPhotoRequestCompleteDelegate(string ExceptionMeassage);
    public delegate void OnChangeCarNameDelegate(CarGRParams cgp);
    public delegate void OnChangeCarIconDelegate(CarGRParams cgp);
    public delegate void OnChangeCarListDelegate();
    public delegate void OnHasNewNotifiesChangedDelegate(CarGRParams cgp,bool value);
    public delegate void OnExtraStateChangedDelegate();
    /// <summary>
    /// Values are fixed explicitly from 0 to 3, so stored or compared integers stay valid if
    /// members are reordered. With no access modifier the enum is internal to this assembly.
    /// </summary>
    enum ModemStatuses { Ready = 0, Talk = 1, Ringing = 2, OutcomingCall = 3};
}
