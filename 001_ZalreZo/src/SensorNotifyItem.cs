/*
 * Turns one digital input bit of each device record into sensor on or off notifications. The
 * sensor number is taken from the last character of NotifyType's name. CheckSimple notifies on
 * changes between state 1 (bit clear) and state 2 (bit set), and CheckComplex only sets ExtraState
 * and ExtraDT.
 */
using System.Runtime.CompilerServices;

using System.Linq;
using System.Data;

using BINParser;
using static ZalreZo.CS;

namespace ZalreZo
{
    public class SensorNotifyItem : BasicNotifyItem
    {
        private readonly int SensNum;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorNotifyItem(CarGRParams cgp, DataRow dataRow)
            : base(cgp, dataRow)
        {
            // Parses the final character of the enum name, so a name ending in 3 gives sensor 3.
            // int.Parse throws if that character is not a digit.
            SensNum = int.Parse(NotifyType.ToString().Last().ToString());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorNotifyItem(CarGRParams cgp, NotifyParams notifyParam)
            : base(cgp, notifyParam)
        {
            SensNum = int.Parse(NotifyType.ToString().Last().ToString());
        }
        public override string CurrentStateStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return "Датчик " + (string.IsNullOrEmpty(cgp.GetSettingName(NotifyType)) ? SensNum.ToString() : "\"" + cgp.GetSettingName(NotifyType) + "\"") + (CondID == 0 ? ": выкл" : ": вкл");
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitParams(NotifyParams notifyParam)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Check(DeviceRecord dr)
        {
            if (IsExtra)
            {
                CheckComplex(dr);
            }
            else
            {
                CheckSimple(dr);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckSimple(DeviceRecordLite dr)
        {
            // Shift comes after subtraction, so SensNum 3 reads bit 2. Inputs 0b0100 gives 1 + 1 =
            // 2, which is on; a clear bit gives 1, which is off.
            int currSensState = (((int)dr.Inputs >> SensNum - 1) & 1) + 1;
            string sensorName = string.IsNullOrEmpty(cgp.GetSettingName(NotifyType)) ? "датчика " + SensNum : "датчика \"" + cgp.GetSettingName(NotifyType) + "\"";
            if (currSensState == 1)
            {
                switch (PrevState)
                {
                    // A PrevState of -1 marks no earlier reading. The first state is stored
                    // without notifying.
                    case -1:
                        PrevState = 1;
                        break;
                    case 0:
                    case 2:
                        PrevState = 1;
                        // Off transitions notify for CondID 0 or 2. Repeated off readings with
                        // PrevState already 1 match no case and stay silent.
                        if (cgp.IsNotifyEnabledByType(NotifyType) && (CondID == 0 | CondID == 2))
                        {
                            Core.InsertNewNotify(cgp, NotifyType, dr.DT, "Отключение " + sensorName, MessageType.MT_NotifyMessage, Redirect);
                        }
                        break;
                }
            }
            else if (currSensState == 2)
            {
                switch (PrevState)
                {
                    case -1:
                        PrevState = 2;
                        break;
                    case 0:
                    case 1:
                        PrevState = 2;
                        // On transitions notify for CondID 1 or 2.
                        if (cgp.IsNotifyEnabledByType(NotifyType) && (CondID == 1 | CondID == 2))
                        {
                            Core.InsertNewNotify(cgp, NotifyType, dr.DT, "Включение " + sensorName, MessageType.MT_NotifyMessage, Redirect);
                        }
                        break;
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckComplex(DeviceRecordLite dr)
        {
            int currSensState = (((int)dr.Inputs >> SensNum - 1) & 1) + 1;
            // CondID 0 holds the state while the sensor is off, and 1 holds it while on. Other
            // values leave ExtraState unchanged.
            switch (CondID)
            {
                case 0:
                    ExtraState = currSensState == 1;
                    break;
                case 1:
                    ExtraState = currSensState == 2;
                    break;
            }
            if (ExtraState)
                ExtraDT = dr.DT;
        }
    }
}
