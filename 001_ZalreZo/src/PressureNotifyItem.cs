/*
 * Tracks tyre-pressure alert flags for each axle and wheel, and reports when the flags selected by
 * CondID change to a non-zero set. A fixed table of WheelWarningItem entries keeps the last alert
 * value for each position. Check picks the path from IsExtra. CheckSimple inserts a formatted
 * notification through Core, while CheckComplex only sets ExtraState and ExtraDT. Both paths look
 * up the entry for the record's axle and wheel, test the masked old and new flags, and then store
 * the new flags, so each record is judged against the previous one at the same position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using BINParser;
using System.Runtime.CompilerServices;

namespace ZalreZo
{
    public class PressureNotifyItem : BasicNotifyItem
    {
        /// <summary>
        /// Holds one entry per axle/wheel pair. FillPrevStatesList fills it from both constructors,
        /// and the list is only read and mutated in place after that.
        /// </summary>
        private readonly List<WheelWarningItem> prevStatesList = new List<WheelWarningItem>();



        [MethodImpl(MethodImplOptions.NoInlining)]
        public PressureNotifyItem(CarGRParams cgp, DataRow dataRow)
            : base(cgp, dataRow)
        {
            FillPrevStatesList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PressureNotifyItem(CarGRParams cgp, NotifyParams notifyParam)
            : base(cgp, notifyParam)
        {
            FillPrevStatesList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillPrevStatesList()
        {
            // With CS.GenerateNANotify set, every position starts at 0 (no alerts), so the first
            // alerting record already counts as a change. Otherwise the state starts null, and
            // IsWarningChange returns false until one record has been stored.
            var s = default(int?);
            if (CS.GenerateNANotify)
                s = 0;

            // Covers axles and wheels 0 through 15, which is 256 entries. A record outside that
            // range finds no entry and is skipped by both check paths.
            for (int i = 0; i < 16; i++)
            {
                for (int j = 0; j < 16; j++)
                {
                    prevStatesList.Add(new WheelWarningItem(i, j, (WheelPressureAlert?)s));
                }
            }
        }


        public override string CurrentStateStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // CondID is read as an alert mask here, so the text lists the alert kinds being
                // monitored.
                return "Давление в шинах: " + getAlertsString((WheelPressureAlert)CondID);
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitParams(NotifyParams notifyParam)
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private WheelWarningItem GetWheelWarningItem(int Shaft, int Wheel)
        {
            // Runs a linear search over the table and returns null when no entry has this axle and
            // wheel.
            return prevStatesList.FirstOrDefault(p => p.Shaft == Shaft && p.Wheel == Wheel);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string getAlertsString(WheelPressureAlert alerts)
        {
            // Each set flag appends its text plus ", ". Cutting at the last comma removes the
            // trailing separator: LowPressure|HighTemperature gives "низкое давл., высокая темп.".
            // No flags gives an empty string.
            string res = string.Empty;

            if (alerts.HasFlag(WheelPressureAlert.LowPressure))
                res += "низкое давл., ";
            if (alerts.HasFlag(WheelPressureAlert.HighPressure))
                res += "высокое давл., ";
            if (alerts.HasFlag(WheelPressureAlert.HighTemperature))
                res += "высокая темп., ";
            if (alerts.HasFlag(WheelPressureAlert.BatteryDischarged))
                res += "батарея разряжена, ";
            if (alerts.HasFlag(WheelPressureAlert.HighAirLeak))
                res += "сильная утечка, ";
            if (alerts.HasFlag(WheelPressureAlert.LowAirLeak))
                res += "слабая утечка, ";
            if (alerts.HasFlag(WheelPressureAlert.InvalidTyre))
                res += "потеря связи с датчиком, ";

            if (!string.IsNullOrEmpty(res))
                res = res.Remove(res.LastIndexOf(','));

            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Check(DeviceRecord dr)
        {
            if (IsExtra)
                CheckComplex(dr);
            else
                CheckSimple(dr);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckSimple(DeviceRecord dr)
        {
            DeviceWheelPressureRecord res = dr as DeviceWheelPressureRecord;
            WheelWarningItem wwi = GetWheelWarningItem(res.Axle, res.Wheel);

            if (wwi == null)
                return;

            // Three conditions must hold: a change within the CondID mask, a non-zero current
            // alert set, and an overlap with the mask. Take mask LowPressure, previous
            // LowPressure|BatteryDischarged and current BatteryDischarged. The flags differ under
            // the mask and are non-zero, but share no bit with it, so clearing the watched alert
            // stays silent.
            if (wwi.IsWarningChange(res.Alerts, CondID) && (res.Alerts != (WheelPressureAlert)0))
            {
                if (((int)res.Alerts & CondID) > 0)
                    Core.InsertNewNotify(cgp, NotifyType, dr.DT, string.Format("Ось: {0}, Колесо: {1}, Предупр.: {2}, P: {3}, T: {4}", 
                        res.Axle + 1, res.Wheel + 1, getAlertsString(res.Alerts), 
                        res.Alerts.HasFlag(WheelPressureAlert.InvalidTyre) ? "-" : res.Pressure.ToString("F1") + "бар", 
                        res.Alerts.HasFlag(WheelPressureAlert.InvalidTyre) ? "-" : res.Temperature.ToString() + "C°"), 
                        CS.MessageType.MT_NotifyMessage, Redirect);
            }

            // Stored even when nothing was sent, so the next record at this position is compared
            // with this one.
            wwi.PrevWarningState = res.Alerts;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckComplex(DeviceRecord dr)
        {
            DeviceWheelPressureRecord res = dr as DeviceWheelPressureRecord;
            WheelWarningItem wwi = GetWheelWarningItem(res.Axle, res.Wheel);

            if (wwi == null)
                return;


            // Uses the same change test as CheckSimple but without the mask-overlap check. A
            // change that leaves only unwatched alerts set therefore still sets ExtraState.
            ExtraState = wwi.IsWarningChange(res.Alerts, CondID) && (res.Alerts != (WheelPressureAlert)0);

            if (ExtraState)
            {
                ExtraDT = dr.DT;
            }

            wwi.PrevWarningState = res.Alerts;
        }

        /// <summary>
        /// Mutable last-seen alert state for one Shaft/Wheel position; null means no comparable
        /// history yet.
        /// </summary>
        private class WheelWarningItem
        {
            public int Shaft;
            public int Wheel;
            public WheelPressureAlert? PrevWarningState;


            [MethodImpl(MethodImplOptions.NoInlining)]
            public WheelWarningItem(int Shaft, int Wheel, WheelPressureAlert? PrevWarningState)
            {
                this.Shaft = Shaft;
                this.Wheel = Wheel;
                this.PrevWarningState = PrevWarningState;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool IsWarningChange(WheelPressureAlert currWarningState, int Mask)
            {
                // Compares only the bits in Mask. With mask HighPressure, a previous value of 0
                // and a current HighPressure|LowAirLeak differ, so it returns true.
                if (PrevWarningState.HasValue)
                    return ((int)PrevWarningState.Value & Mask) != ((int)currWarningState & Mask);
                else
                    return false;
            }

        }

    }
}
