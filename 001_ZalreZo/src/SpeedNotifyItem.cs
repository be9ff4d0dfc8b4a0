/*
 * Raises over-limit and back-to-normal speed notices for one vehicle, or sets ExtraState for a
 * composite rule. Both paths take the speed from cgp.GetSpeed, bounded by MaxSpeed and
 * MaxAccelerate, which come from Radius and T1. They round it to one decimal and skip records
 * where it is -1. The simple path keeps PrevState, here 1 for over the limit and 2 for normal, and
 * reports only on a change.
 */
using System;
using System.Data;
using BINParser;

namespace ZalreZo
{
    /// <summary>
    /// Класс для сбора и регистрации событий скорости
    /// </summary>
    public class SpeedNotifyItem : BasicNotifyItem
    {
        /// <summary>
        /// Значение порога скорости
        /// </summary>
        private double SpeedLimit { get { return Period; } } // уставка

        /// <summary>
        /// Максимально возможное значение скорости
        /// </summary>
        private double MaxSpeed { get { return Radius; } }

        /// <summary>
        /// Максимально возможное ускорение (десятые м\c2)
        /// </summary>
        private double MaxAccelerate { get { return T1 / 10.0; } }


        public SpeedNotifyItem(CarGRParams cgp, DataRow dataRow) : base(cgp, dataRow) { }

        public SpeedNotifyItem(CarGRParams cgp, NotifyParams notifyParam) : base(cgp, notifyParam) { }

        public override string CurrentStateStr
        {
            get
            {
                // The wording is picked by CondID, not by the last checked speed; only the number
                // comes from cgp.CurrSpeed.
                return CondID == 0 ? "Скорость: превышение (текущая " + cgp.CurrSpeed + "км/ч)" : "Скорость: норм. (текущая " + cgp.CurrSpeed + "км/ч)";
            }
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
            var speed = Math.Round(cgp.GetSpeed(dm.Lattitude, dm.Longitude, dm.DT, MaxSpeed, MaxAccelerate), 1);
            // A skipped record leaves PrevState unchanged, so the next valid speed is compared
            // with the last valid one.
            if (speed == -1) return;
            // The comparison is strict: with a limit of 90, 90.0 km/h counts as normal and 90.1 as
            // over.
            var CurrState = speed > SpeedLimit;
            if (PrevState == -1)
            {
                // From -1 the first valid speed only sets the state; from 0 the first record is
                // reported on whichever side of the limit it falls.
                PrevState = CurrState ? 1 : 2;
            } 
            else if (CurrState && (PrevState == 2 || PrevState == 0))
            {
                // CondID 0 reports only exceeding, 1 only normalising and 2 both; cgp.speed must
                // also be set, while PrevState changes either way.
                if (CondID == 0 || CondID == 2)
                {
                    if (cgp.speed) // Режим - превышении скорости
                        Core.InsertNewNotify(cgp, NotifyType, dm.DT, "Порог скорости " + SpeedLimit + " км/ч превышен, текущая скорость - " + speed + "км/ч",
                        CS.MessageType.MT_NotifyMessage, Redirect);
                }
                PrevState = 1;
            }
            else if (!CurrState && (PrevState == 1 || PrevState == 0))
            {
                if (CondID == 1 || CondID == 2)
                {
                    if (cgp.speed) // Режим - нормализации скорости
                        Core.InsertNewNotify(cgp, NotifyType, dm.DT, "Скорость вернулась в допустимые пределы, текущая скорость - " + speed + " км/ч", CS.MessageType.MT_NotifyMessage,
                             Redirect);
                }
                PrevState = 2;
            }
        }

        private void CheckComplex(DeviceRecord dr)
        {
            var dm = dr as DeviceMainRecord;
            if (dm == null) return;
            var speed = Math.Round(cgp.GetSpeed(dm.Lattitude, dm.Longitude, dm.DT, MaxSpeed, MaxAccelerate), 1);
            if (speed == -1) return;
            // Period here is the same threshold that SpeedLimit returns.
            var CurrState = speed > Period;
            // CondID 0 makes ExtraState true while over the limit, 1 while at or below it; other
            // values leave it unchanged.
            switch (CondID)
            {
                case 0:
                    ExtraState = CurrState;
                    break;
                case 1:
                    ExtraState = !CurrState;
                    break;
            }

            if (ExtraState)
            {
                ExtraDT = dr.DT;
            }
        }
    }
}
