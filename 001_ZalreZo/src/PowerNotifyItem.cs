/*
 * Watches the main-power input bit of each device record and turns changes into notifications or,
 * in extra mode, into a flag with a timestamp. Check picks the path from IsExtra. CheckSimple
 * keeps a PrevState code across calls (-1 before any record, 1 for powered, 2 for unpowered). It
 * inserts a notification through Core only on a change that CondID asks for. CheckComplex sets
 * ExtraState and ExtraDT from the current record and the CondID setting. CurrentStateStr describes
 * the configured condition from CondID.
 */
using System.Data;
using System.Windows.Forms;
using System.Linq.Expressions;

using agsXMPP;
using System.Runtime.CompilerServices;

using BINParser;

namespace ZalreZo
{
    public class PowerNotifyItem : BasicNotifyItem
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PowerNotifyItem(CarGRParams cgp, DataRow dataRow)
            : base(cgp, dataRow)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PowerNotifyItem(CarGRParams cgp, NotifyParams notifyParam)
            : base(cgp, notifyParam)
        {
        }

        public override string CurrentStateStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A CondID of 0 reads as main power present ("есть"); any other value reads as
                // absent ("нет").
                return "Основное питание: " + (CondID == 0 ? "есть" : "нет");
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
                CheckComplex(dr);
            else
                CheckSimple(dr);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckSimple(DeviceRecord dr)
        {
            InputFlags InputParams = dr.Inputs;

            if (InputParams.HasFlag(InputFlags.PMain))//есть питание
            {
                switch (PrevState)
                {
                    // The first record only seeds the state, so start-up never produces a
                    // notification, even when the condition matches.
                    case -1:
                        {
                            PrevState = 1;
                            break;
                        }
                    // A move from state 0 or 2 is a transition. State 1 matches no case and stays
                    // silent, so a run of powered records notifies at most once.
                    case 0:
                    case 2:
                        {
                            PrevState = 1;

                            // Both checks must pass: the notify type is enabled in cgp, and CondID
                            // asks for power-on or for both directions.
                            if (cgp.IsNotifyEnabledByType(NotifyType))
                                if ((CondID == (int)Notify_OnCondEnabled.POWER_PMAIN) || (CondID == (int)Notify_OnCondEnabled.POWER_BOTH_State))
                                    Core.InsertNewNotify(cgp, NotifyType, dr.DT, "Основное питание включено", CS.MessageType.MT_NotifyMessage, Redirect);
                            break;
                        }
                }
            }
            else//нет питания
            {
                switch (PrevState)
                {
                    case -1:
                        {
                            PrevState = 2;
                            break;
                        }
                    case 0:
                    // This mirrors the powered branch. A run of unpowered records notifies at most
                    // once, and only when CondID asks for loss of power or for both directions.
                    case 1:
                        {
                            PrevState = 2;

                            if (cgp.IsNotifyEnabledByType(NotifyType))
                                if ((CondID == (int)Notify_OnCondEnabled.POWER_NO_PMAIN) || ((CondID == (int)Notify_OnCondEnabled.POWER_BOTH_State)))
                                    Core.InsertNewNotify(cgp, NotifyType, dr.DT, "Отсутствие основного питания", CS.MessageType.MT_NotifyMessage, Redirect);
                            break;
                        }
                }
            }
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckComplex(DeviceRecord dr)
        {
            InputFlags InputParams = dr.Inputs;

            // Only the two single-direction conditions set ExtraState. Any other CondID,
            // POWER_BOTH_State included, leaves the previous value in place.
            switch (CondID)
            {
                case (int)Notify_OnCondEnabled.POWER_PMAIN:
                    {
                        ExtraState = InputParams.HasFlag(InputFlags.PMain);
                        break;
                    }
                case (int)Notify_OnCondEnabled.POWER_NO_PMAIN:
                    {
                        ExtraState = InputParams.HasFlag(InputFlags.PMain) == false;
                        break;
                    }

            }

            // ExtraDT is refreshed on every record while ExtraState holds, so it ends up with the
            // time of the latest matching record, not the first.
            if (ExtraState)
            {
                ExtraDT = dr.DT;
            }
        }


    }

}
