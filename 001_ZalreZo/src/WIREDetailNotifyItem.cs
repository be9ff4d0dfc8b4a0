/*
 * Reports temperature threshold changes for one temperature channel. The channel number is taken
 * from the last character of NotifyType's name. Both check paths classify the current reading into
 * four bands, using thresholds T1, T2 and T3. A threshold equal to CS.NULLTEMP is skipped.
 * CheckSimple notifies when the band changes and publishes the rounded reading to cgp.
 * CheckComplex sets ExtraState when the band matches CondID. CurrentStateStr describes the band
 * that CondID selects, together with the last reading.
 */
using System.Runtime.CompilerServices;

using System;
using System.Linq;
using System.Data;

using BINParser;
using static ZalreZo.CS;

namespace ZalreZo
{
    public class WIREDetailNotifyItem : BasicNotifyItem
    {
        private readonly int TempNum;
        /// <summary>
        /// Last value read by a check. It is 0 before the first temperature record and is shown by
        /// CurrentStateStr.
        /// </summary>
        private double CurrTemp;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WIREDetailNotifyItem(CarGRParams cgp, DataRow dataRow)
            : base(cgp, dataRow)
        {
            TempNum = int.Parse(NotifyType.ToString().Last().ToString());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WIREDetailNotifyItem(CarGRParams cgp, NotifyParams notifyParam)
            : base(cgp, notifyParam)
        {
            TempNum = int.Parse(NotifyType.ToString().Last().ToString());
        }

        public override string CurrentStateStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string _currStateStr = ("Температура " + (string.IsNullOrEmpty(cgp.GetSettingName(NotifyType)) ? TempNum.ToString() : "\"" + cgp.GetSettingName(NotifyType) + "\""));
                // CondID 0 through 3 correspond to bands 1 through 4 below. Any other value gives
                // an empty string.
                switch (CondID)
                {
                    case 0:
                        _currStateStr += (" выше крит. порога " + T1 + "C° (текущая: " + CurrTemp + "C°)");
                        break;
                    case 1:
                        _currStateStr += (" выше докрит. порога " + T2 + "C° (текущая: " + CurrTemp + "C°)");
                        break;
                    case 2:
                        _currStateStr += (" в норме (текущая: " + CurrTemp + "C°)");
                        break;
                    case 3:
                        _currStateStr += (" ниже крит. порога " + T3 + "C° (текущая: " + CurrTemp + "C°)");
                        break;
                    default:
                        _currStateStr = string.Empty;
                        break;
                }
                return _currStateStr;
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
        private void CheckSimple(DeviceRecord dr)
        {
            var devTempRec = dr as DeviceTempSensorRecord;
            if (devTempRec == null)
                return;
            int tempState = 3;
            // Channels wrap over four values, so TempNum 5 reads index 0 and TempNum 4 reads index
            // 3. A null value counts as 0.
            CurrTemp = devTempRec.Values[(TempNum - 1) % 4].Value ?? 0;
            // Tests run from the highest threshold down, so the first threshold exceeded decides
            // the band. With T1 90, T2 80 and T3 5, a reading of 85 gives band 2 and a reading of
            // 3 gives band 4. A reading of exactly 5 keeps the default band 3.
            if (T1 != CS.NULLTEMP && CurrTemp > T1)
                tempState = 1;
            else if (T2 != CS.NULLTEMP && CurrTemp > T2)
                tempState = 2;
            else if (T3 != CS.NULLTEMP && CurrTemp > T3)
                tempState = 3;
            else if (T3 != CS.NULLTEMP && CurrTemp < T3)
                tempState = 4;
            // PrevState -1 means no earlier reading, so the first band is stored silently. After
            // that, only a change of band produces a message.
            if (PrevState > -1 && tempState != PrevState)
            {
                string notifyName = "Температура " + (string.IsNullOrEmpty(cgp.GetSettingName(NotifyType)) ? TempNum.ToString() : "\"" + cgp.GetSettingName(NotifyType) + "\"");
                switch (tempState)
                {
                    case 1:
                        notifyName = notifyName + " превысила критический порог " + T1 + "C°, текущая температура " + CurrTemp + "C°";
                        break;
                    case 2:
                        notifyName = notifyName + " превысила докритический порог " + T2 + "C°, текущая температура " + CurrTemp + "C°";
                        break;
                    case 3:
                        notifyName = notifyName + " нормализовалась, текущая температура " + CurrTemp + "C°";
                        break;
                    case 4:
                        notifyName = notifyName + " опустилась ниже критического порога " + T3 + "C°, текущая температура " + CurrTemp + "C°";
                        break;
                }
                if (cgp.IsNotifyEnabledByType(NotifyType))
                {
                    Core.InsertNewNotify(cgp, NotifyType, devTempRec.DT, notifyName, MessageType.MT_NotifyMessage, Redirect);
                }
            }
            // Stored whether or not a message was sent, so the next record compares against this
            // band.
            PrevState = tempState;
            // The shared car parameters receive the value rounded to one decimal, so 36.47 becomes
            // 36.5.
            cgp.SetCurrTemps(TempNum, Math.Round(CurrTemp, 1));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckComplex(DeviceRecord dr)
        {
            var devTempRec = dr as DeviceTempSensorRecord;
            if (devTempRec == null)
                return;
            int tempState = 3;
            CurrTemp = devTempRec.Values[(TempNum - 1) % 4].Value ?? 0;
            if (T1 != CS.NULLTEMP && CurrTemp > T1)
                tempState = 1;
            else if (T2 != CS.NULLTEMP && CurrTemp > T2)
                tempState = 2;
            else if (T3 != CS.NULLTEMP && CurrTemp > T3)
                tempState = 3;
            else if (T3 != CS.NULLTEMP && CurrTemp < T3)
                tempState = 4;
            // Band n + 1 satisfies CondID n, so CondID 2 holds while the temperature is in the
            // normal band 3.
            switch (CondID)
            {
                case 0:
                    ExtraState = tempState == 1;
                    break;
                case 1:
                    ExtraState = tempState == 2;
                    break;
                case 2:
                    ExtraState = tempState == 3;
                    break;
                case 3:
                    ExtraState = tempState == 4;
                    break;
            }
            if (ExtraState)
                ExtraDT = dr.DT;
        }
    }
}
