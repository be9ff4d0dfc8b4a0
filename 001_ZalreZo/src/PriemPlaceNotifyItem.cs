/*
 * Decides whether data reception or coordinates for a car have been missing longer than Period
 * minutes, measured from cgp.GetStartTimes for the notify type, and reacts on changes. Check sends
 * extra items to CheckComplex and all others to CheckSimple. CheckSimple keeps PrevState between
 * calls and inserts a notification through Core only when the state flips. CheckComplex writes
 * ExtraState, whose setter calls ExtraStateChanged, and stamps ExtraDT while that state holds.
 */
using System.Runtime.CompilerServices;

using System;
using System.Data;

using BINParser;
using static ZalreZo.CS;

namespace ZalreZo
{
    public class PriemPlaceNotifyItem : BasicNotifyItem
    {
        internal override bool ExtraState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ExtraState; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            	_ExtraState = value;
            	ExtraStateChanged();
            }
        }
        public override string CurrentStateStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string _currstateStr;
                // The text depends on NotifyType and on whether CondID is zero. Any other notify
                // type gives an empty string.
                if (NotifyType == NotifiesEnum.NT_Priem)
                {
                    _currstateStr = "Прием: " + (CondID == 0 ? "нет" : "есть");
                }
                else if (NotifyType == NotifiesEnum.NT_Place)
                {
                    _currstateStr = "Координаты : " + (CondID == 0 ? "нет" : "есть");
                }
                else
                {
                    _currstateStr = string.Empty;
                }
                return _currstateStr;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PriemPlaceNotifyItem(CarGRParams cgp, DataRow dataRow)
            : base(cgp, dataRow)
        {

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PriemPlaceNotifyItem(CarGRParams cgp, NotifyParams notifyParam)
            : base(cgp, notifyParam)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitParams(NotifyParams notifyParam)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Check(DeviceRecord dr)
        {
            if (IsExtra)
                CheckComplex();
            else
                CheckSimple();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckSimple()
        {
            DateTime currDT = DateTime.UtcNow;
            // The elapsed time is compared strictly with Period minutes. For example, with Period
            // 10 and a start time 12 minutes ago, this branch is taken. At exactly 10 minutes the
            // else branch runs.
            if (currDT - cgp.GetStartTimes((int)NotifyType) > TimeSpan.FromMinutes(Period))
            {
                switch (PrevState)
                {
                    // On the first evaluation (-1) the state is only recorded, so no message fires
                    // at startup.
                    case -1:
                        PrevState = 1;
                        break;
                    case 0:
                    case 2:
                        PrevState = 1;
                        // PrevState is already set to 1 at this point, so the transition is used
                        // up even when no message is sent. A later call with PrevState 1 matches
                        // no case, which makes each transition notify at most once.
                        if (cgp.priem && (CondID == 0 | CondID == 2))
                        {
                            if (NotifyType == NotifiesEnum.NT_Priem)
                            {
                                Core.InsertNewNotify(cgp, NotifyType, currDT, "Отсутствует прием данных более " + Period + " мин.", MessageType.MT_NotifyMessage, Redirect);
                            }
                            if (NotifyType == NotifiesEnum.NT_Place)
                            {
                                Core.InsertNewNotify(cgp, NotifyType, currDT, "Отсутствуют координаты более " + Period + " мин.", MessageType.MT_NotifyMessage, Redirect);
                            }
                        }
                        break;
                }
            }
            else
            {
                switch (PrevState)
                {
                    // This branch mirrors the one above: -1 records 2 silently, and a move from 0
                    // or 1 to 2 may notify.
                    case -1:
                        PrevState = 2;
                        break;
                    case 0:
                    case 1:
                        PrevState = 2;
                        // Here CondID 1 or 2 allows the message, while the branch above allows
                        // CondID 0 or 2. So CondID 2 reports both directions.
                        if (cgp.priem && (CondID == 1 | CondID == 2))
                        {
                            if (NotifyType == NotifiesEnum.NT_Priem)
                            {
                                Core.InsertNewNotify(cgp, NotifyType, currDT, "Начался прием данных", MessageType.MT_NotifyMessage, Redirect);
                            }
                            if (NotifyType == NotifiesEnum.NT_Place)
                            {
                                Core.InsertNewNotify(cgp, NotifyType, currDT, "Координаты определены", MessageType.MT_NotifyMessage, Redirect);
                            }
                        }
                        break;
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckComplex()
        {
            DateTime currDT = DateTime.UtcNow;
            bool withoutPriem = currDT - cgp.GetStartTimes((int)NotifyType) > TimeSpan.FromMinutes(Period);
            // Any CondID other than 0 or 1 leaves ExtraState unchanged.
            switch (CondID)
            {
                case 0:
                    ExtraState = withoutPriem;
                    break;
                case 1:
                    ExtraState = !withoutPriem;
                    break;
            }
            // This reads ExtraState after any assignment above. ExtraDT is therefore moved to the
            // current time on every check while the state stays true.
            if (ExtraState)
                ExtraDT = currDT;
        }
    }
}
