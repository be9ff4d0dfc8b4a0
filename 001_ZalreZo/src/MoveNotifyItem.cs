/*
 * Turns a stream of device records into stop and start-of-movement notices for one vehicle. When
 * the item is part of a composite rule, it instead sets an ExtraState flag and its time. Check
 * picks the path from IsExtra, and both paths ask cgp whether the vehicle is moving at the
 * record's time and position, passing Period and Radius. The simple path keeps the last state in
 * PrevState, which also feeds cgp.SetStates, so notices fire only when the state changes.
 */
using System;
using System.Data;
using BINParser;

namespace ZalreZo
{
    /// <summary>
    /// Класс для сбора и регистрации событий "Начало движения", "Остановка" или составного события
    /// по одному из этих событий
    /// </summary>
    public class MoveNotifyItem : BasicNotifyItem
    {
        /// <summary>
        /// Time of the last stop that was reported; a new stop notice is suppressed within Period
        /// seconds of it.
        /// </summary>
        private DateTime PrevStopDT = DateTime.MinValue;

        public MoveNotifyItem(CarGRParams cgp, DataRow dataRow) : base(cgp, dataRow) { }

        public MoveNotifyItem(CarGRParams cgp, NotifyParams notifyParam) : base(cgp, notifyParam){}

        public override string CurrentStateStr
        {
            get { return CondID == 0 ? "Остановка" : "Движение"; }
        }

        public override void InitParams(NotifyParams notifyParam)
        {
        }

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

        private void CheckSimple(DeviceRecord dr)
        {
            var dm = dr as DeviceMainRecord;
            if (dm == null) return;

            var CurrState = cgp.CheckIsMove(new CoordsInfo(dm.DT, dm.Lattitude, dm.Longitude), Period, Radius);
            // PrevState codes here: -1 unknown, 0 initial when CS.GenerateNANotify is set, 1
            // stopped, 2 moving. From -1 the first record only records its state, while from 0 the
            // first record is reported either way.
            if (PrevState == -1)
            {
                PrevState = CurrState ? 2 : 1;
            }
            else if (CurrState && (PrevState == 1 || PrevState == 0))
            {
                // CondID 0 reports stops only, 1 starts only and 2 both; cgp.move must also be
                // set, while PrevState changes regardless.
                if (CondID == 1 || CondID == 2)
                {
                    if(cgp.move) // Режим - Движение
                        Core.InsertNewNotify(cgp, NotifyType, dm.DT, "Транспортное средство начало движение", CS.MessageType.MT_NotifyMessage, Redirect);
                }
                PrevState = 2;
            }
            else if (!CurrState && (PrevState == 2 || PrevState == 0))
            {
                // Example with Period 60: a stop is reported at 10:00:00, there is a short move,
                // then a stop at 10:00:40. The gap is 40 s, not more than 60, so there is no
                // notice and PrevStopDT keeps 10:00:00.
                if (PrevStopDT == DateTime.MinValue
                    || dm.DT - PrevStopDT > new TimeSpan(0, 0, Period))
                {
                    if (CondID == 0 || CondID == 2)
                    {
                        if (cgp.move) // Режим - остановка
                            Core.InsertNewNotify(cgp, NotifyType, dm.DT, "Остановка транспортного средства", CS.MessageType.MT_NotifyMessage, Redirect);
                    }
                    PrevStopDT = dm.DT;
                }
                PrevState = 1;
            }
        }

        private void CheckComplex(DeviceRecord dr)
        {
            var dm = dr as DeviceMainRecord;
            if (dm == null) return;

            var CurrState = cgp.CheckIsMove(new CoordsInfo(dm.DT, dm.Lattitude, dm.Longitude), Period, Radius);
            // Any CondID other than 0 or 1 leaves ExtraState as it was, while ExtraDT still
            // follows it below.
            switch (CondID)
            {
                case 0:
                    ExtraState = !CurrState;
                    break;
                case 1:
                    ExtraState = CurrState;
                    break;
            }

            if (ExtraState)
            {
                ExtraDT = dr.DT;
            }
        }

    }
}
