/*
 * Raises notifications when a vehicle position enters, leaves or speeds inside checkpoints or
 * zones read from KTFileName. The selected checkpoint IDs are parsed from the parameter string. A
 * file watcher reloads the checkpoint list whenever that file changes. Check receives each main
 * device record and runs one of two paths, chosen by IsExtra. CheckKTSimple compares the current
 * checkpoint with PrevKT and writes messages through Core.InsertNewNotify. CheckKTComplex only
 * sets ExtraState and ExtraDT for the base class. Both paths keep PrevKT from one record to the
 * next, so records must arrive in time order.
 */
using System.Runtime.CompilerServices;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using BINParser;
using static ZalreZo.CS;

namespace ZalreZo
{
    public class KTNotifyItem : BasicNotifyItem
    {
        /// <summary>
        /// Checkpoints from KTFileName. A reload replaces the whole list, and the list is empty
        /// when the file is missing.
        /// </summary>
        public List<Checkpoint> KTList;
        /// <summary>
        /// IDs of the checkpoints that raise notifications. An entry of 0 selects every checkpoint.
        /// </summary>
        public List<int> KTCheckedList;
        /// <summary>
        /// Checkpoint result from the previous record. Comparing it with the current result detects
        /// entries and exits, and it is passed back into the intersection checks.
        /// </summary>
        public Checkpoint PrevKT = null;
        /// <summary>
        /// Latches the over-speed message so it fires once per stay. It clears when the speed drops
        /// back under the limit or the checkpoint changes.
        /// </summary>
        private bool KTMaxSpeedFlag = false;
        private bool KTMinSpeedFlag = false;
        /// <summary>
        /// Parses a comma-separated ID list, so "3,7" gives [3, 7]. Null or empty gives an empty
        /// list. int.Parse tolerates spaces around a piece, but an empty piece such as "3,,7" or a
        /// non-numeric piece throws FormatException.
        /// </summary>
        private string KTCheckedStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                KTCheckedList = new List<int>();
                if (!string.IsNullOrEmpty(value))
                {
                    string[] s = value.Split(',');
                    foreach (var item in s)
                    {
                        KTCheckedList.Add(int.Parse(item));
                    }
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KTNotifyItem(CarGRParams cgp, DataRow dataRow)
            : base(cgp, dataRow)
        {
            // The IDs are parsed before LoadKT runs, because LoadKT replaces KTCheckedList with an
            // empty list when the file is missing.
            KTCheckedStr = Params;
            LoadKT();
            CreateWatcher();
            // Speed limits are checked only when Period equals 1.
            checkSpeed = Period == 1;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KTNotifyItem(CarGRParams cgp, NotifyParams notifyParam)
            : base(cgp, notifyParam)
        {
            KTCheckedStr = notifyParam.Params;
            LoadKT();
            CreateWatcher();
            checkSpeed = Period == 1;
        }
        private FileSystemWatcher FSW = null;
        private bool checkSpeed;
        /// <summary>
        /// Replaces any earlier watcher before making a new one. A watcher is created only if the
        /// file exists at this moment. A file that appears later is not watched until InitParams
        /// runs again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateWatcher()
        {
            if (FSW != null)
            {
                // Stops the old watcher raising events so two watchers do not both trigger
                // reloads.
                FSW.EnableRaisingEvents = false;
                FSW = null;
            }
            if (File.Exists(KTFileName))
            {
                FSW = new System.IO.FileSystemWatcher(Path.GetDirectoryName(KTFileName), Path.GetFileName(KTFileName));
                FSW.Changed += new System.IO.FileSystemEventHandler(FSW_Changed);
                FSW.EnableRaisingEvents = true;
            }
        }
        /// <summary>
        /// Every change event on the watched file reloads the checkpoint list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FSW_Changed(object sender, System.IO.FileSystemEventArgs e)
        {
            LoadKT();
        }
        /// <summary>
        /// A missing file also clears the selected IDs, PrevKT and both speed flags. Checks then
        /// find nothing until the file and parameters are loaded again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadKT()
        {
            if (File.Exists(KTFileName))
            {
                KTList = Checkpoint.LoadKT(KTFileName);
            }
            else
            {
                KTList = new List<Checkpoint>();
                KTCheckedList = new List<int>();
                PrevKT = null;
                KTMaxSpeedFlag = KTMinSpeedFlag = false;
            }
        }
        /// <summary>
        /// Set only by CheckKTComplex. Shown in the state text when PrevKT is null.
        /// </summary>
        private string CurrKTName = null;
        public override string CurrentStateStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Shows PrevKT's name when one is set. Otherwise it shows CurrKTName or "-",
                // followed by the speed when CondID is 2.
                return (NotifyType == NotifiesEnum.NT_KT ? "КТ: " : "Геозона: ") + (PrevKT != null ? PrevKT.Name : (string.IsNullOrEmpty(CurrKTName) ? "-" : CurrKTName) + (CondID == 2 ? "(Скорость: " + cgp.CurrSpeed + "км/ч)" : ""));
            }
        }
        /// <summary>
        /// Repeats the constructor steps in the same order: parse the IDs, load the list, rebuild
        /// the watcher, then set the speed switch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitParams(NotifyParams notifyParam)
        {
            KTCheckedStr = notifyParam.Params;
            LoadKT();
            CreateWatcher();
            checkSpeed = Period == 1;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Check(DeviceRecord dr)
        {
            // Only main records carry coordinates. Every other record type is ignored.
            if (dr is DeviceMainRecord)
            {
                DeviceMainRecord mainDr = dr as DeviceMainRecord;
                if (IsExtra)
                {
                    CheckKTComplex(cgp, mainDr.Lattitude, mainDr.Longitude, mainDr.DT);
                }
                else
                {
                    CheckKTSimple(cgp, mainDr.Lattitude, mainDr.Longitude, mainDr.DT);
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckKTSimple(CarGRParams _cgp, double Lat, double Lng, DateTime DT)
        {
            if (_cgp == null) return;
            string itemName, propName, itemPrep;
            // A non-null result is treated as the checkpoint that currently contains the position.
            Checkpoint checkedKT = Checkpoint.CheckIntersect(KTList, PrevKT, Lat, Lng, _cgp.PrevPointLat, _cgp.PrevPointLong);
            if (NotifyType == NotifiesEnum.NT_KT)
            {
                itemName = "контрольной точки";
                propName = "контрольную точку";
                itemPrep = "КТ";
            }
            else
            {
                itemName = "зоны";
                propName = "зону";
                itemPrep = "зоне";
            }
            if (checkedKT == null)
            {
                KTMinSpeedFlag = KTMaxSpeedFlag = false;
                if (PrevKT == null)
                {
                    // The position is in no checkpoint now and was in none before. A line crossing
                    // between the previous point and this one means the vehicle passed through a
                    // checkpoint within one step. Both the entry and the exit are reported at
                    // once.
                    checkedKT = Checkpoint.CheckIntersectLine(KTList, PrevKT, Lat, Lng, _cgp.PrevPointLat, _cgp.PrevPointLong);
                    if (checkedKT != null)
                    {
                        if (NotifyEnabled && (KTCheckedList.Contains(0) || KTCheckedList.Contains(checkedKT.ID)))
                        {
                            if (CondID == 0 || CondID == 2)
                            {
                                Core.InsertNewNotify(_cgp, NotifyType, DT, "Вход в " + propName + ": " + checkedKT.Name, MessageType.MT_NotifyMessage, Redirect);
                            }
                            if (CondID == 1 || CondID == 2)
                            {
                                Core.InsertNewNotify(_cgp, NotifyType, DT, "Выход из " + itemName + ": " + checkedKT.Name, MessageType.MT_NotifyMessage, Redirect);
                            }
                            // These speed messages are not latched, because the vehicle is already
                            // outside the checkpoint again.
                            if (checkSpeed)
                            {
                                if (checkedKT.MaxSpeed != 0 && _cgp.CurrSpeed > checkedKT.MaxSpeed)
                                    Core.InsertNewNotify(_cgp, NotifyType, DT, "Превышена скорость в " + itemPrep + ": " + checkedKT.Name + " (текущая скорость " + _cgp.CurrSpeed + " км/ч, порог: " + checkedKT.MaxSpeed +"км/ч)", MessageType.MT_NotifyMessage, Redirect);
                                if (checkedKT.MinSpeed != 0 && _cgp.CurrSpeed < checkedKT.MinSpeed)
                                    Core.InsertNewNotify(_cgp, NotifyType, DT, "Скорость в " + itemPrep + ": " + checkedKT.Name + " меньше допустимой (текущая скорость " + _cgp.CurrSpeed + " км/ч, порог: " + checkedKT.MinSpeed + "км/ч)", MessageType.MT_NotifyMessage, Redirect);
                            }
                        }
                    }
                    // Cleared so that PrevKT stays null after a pass-through, and the next record
                    // does not report a second exit.
                    checkedKT = null;

                }
                else
                {
                    // The vehicle was inside PrevKT and is now inside no checkpoint, so this is an
                    // exit.
                    if (CondID == 1 || CondID == 2)
                    {
                        if ((KTCheckedList.Contains(0) || KTCheckedList.Contains(PrevKT.ID)) && NotifyEnabled)
                        {
                            Core.InsertNewNotify(_cgp, NotifyType, DT, "Выход из " + itemName + ": " + PrevKT.Name, MessageType.MT_NotifyMessage, Redirect);
                        }
                    }
                }
            }
            else
            {
                // A direct move from one checkpoint into another reports the exit from the old one
                // first. It also resets the latches so the new checkpoint's speed is judged from
                // scratch.
                if (PrevKT != null && PrevKT != checkedKT)
                {
                    if (CondID == 1 || CondID == 2)
                    {
                        if ((KTCheckedList.Contains(0) || KTCheckedList.Contains(PrevKT.ID)) && NotifyEnabled)
                        {
                            Core.InsertNewNotify(_cgp, NotifyType, DT, "Выход из " + itemName + ": " + PrevKT.Name, MessageType.MT_NotifyMessage, Redirect);
                        }
                    }
                    KTMinSpeedFlag = KTMaxSpeedFlag = false;
                }
                if ((KTCheckedList.Contains(0) || KTCheckedList.Contains(checkedKT.ID)) && NotifyEnabled)
                {
                    if (CondID == 0 || CondID == 2)
                    {
                        // While the vehicle stays in the same checkpoint, PrevKT equals checkedKT,
                        // so no repeated entry message is written.
                        if (PrevKT != checkedKT)
                        {
                            Core.InsertNewNotify(_cgp, NotifyType, DT, "Вход в " + propName + ": " + checkedKT.Name, MessageType.MT_NotifyMessage, Redirect);
                        }
                    }
                    if (checkSpeed)
                    {
                        // A MaxSpeed of 0 means no upper limit. With MaxSpeed 60, speeds 70, 75,
                        // 50, 65 on successive records give messages at 70 and at 65 only.
                        if (checkedKT.MaxSpeed != 0 && _cgp.CurrSpeed > checkedKT.MaxSpeed)
                        {
                            if (!KTMaxSpeedFlag)
                            {
                                Core.InsertNewNotify(_cgp, NotifyType, DT, "Превышена скорость в " + itemPrep + ": " + checkedKT.Name + " (текущая скорость " + _cgp.CurrSpeed + " км/ч, порог: " + checkedKT.MaxSpeed + "км/ч)", MessageType.MT_NotifyMessage, Redirect);
                                KTMaxSpeedFlag = true;
                            }
                        }
                        else
                        {
                            KTMaxSpeedFlag = false;
                        }
                        if (checkedKT.MinSpeed != 0 && _cgp.CurrSpeed < checkedKT.MinSpeed)
                        {
                            if (!KTMinSpeedFlag)
                            {
                                Core.InsertNewNotify(_cgp, NotifyType, DT, "Скорость в " + itemPrep + ": " + checkedKT.Name + " меньше допустимой (текущая скорость " + _cgp.CurrSpeed + " км/ч, порог: " + checkedKT.MinSpeed + "км/ч)", MessageType.MT_NotifyMessage, Redirect);
                                KTMinSpeedFlag = true;
                            }
                        }
                        else
                        {
                            KTMinSpeedFlag = false;
                        }
                    }
                }
            }
            // The result is also stored on the shared car parameters, in PrevKT or PrevZone
            // depending on NotifyType.
            PrevKT = checkedKT;
            if (NotifyType == NotifiesEnum.NT_KT)
            {
                cgp.PrevKT = checkedKT;
            }
            else
            {
                cgp.PrevZone = checkedKT;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckKTComplex(CarGRParams _cgp, double Lat, double Lng, DateTime DT)
        {
            // Cleared even when _cgp is null, so the state text never shows a stale name.
            CurrKTName = string.Empty;
            if (_cgp == null) return;
            // The line-crossing check runs only when the position is not inside any checkpoint.
            Checkpoint KTStay = Checkpoint.CheckIntersect(KTList, PrevKT, Lat, Lng, _cgp.PrevPointLat, _cgp.PrevPointLong), KTIntersectLine = null;
            if (KTStay == null)
            {
                KTIntersectLine = Checkpoint.CheckIntersectLine(KTList, PrevKT, Lat, Lng, _cgp.PrevPointLat, _cgp.PrevPointLong);
            }
            if (KTIntersectLine != null)
                CurrKTName = KTIntersectLine.Name;
            KTMaxSpeedFlag = KTMinSpeedFlag = false;
            switch (CondID)
            {
                case 0:
                    if (KTStay == null)
                    {
                        if (KTIntersectLine == null)
                        {
                            ExtraState = false;
                        }
                        else
                        {
                            if ((KTCheckedList.Contains(0) || KTCheckedList.Contains(KTIntersectLine.ID)))
                            {
                                ExtraState = NeedResetExtraState = true;
                            }
                            else
                            {
                                ExtraState = false;
                            }
                        }
                    }
                    else
                    {
                        if ((KTCheckedList.Contains(0) || KTCheckedList.Contains(KTStay.ID)))
                        {
                            ExtraState = true;
                        }
                        else
                        {
                            ExtraState = false;
                        }
                    }
                    break;
                case 1:
                    // CondID 1 holds the state whenever the position is outside every checkpoint,
                    // selected or not. The name of the checkpoint just left is recorded in
                    // CurrKTName.
                    ExtraState = KTStay == null;
                    if (PrevKT != null)
                    {
                        CurrKTName = "Выехал из " + PrevKT.Name;
                    }
                    break;
                case 2:
                    // CondID 2 holds the state when the speed is outside MaxSpeed or MinSpeed of a
                    // selected checkpoint, whether the vehicle is inside it or crossing it. Any
                    // other CondID leaves ExtraState as it was.
                    if (KTStay != null)
                    {
                        if ((KTCheckedList.Contains(0) || KTCheckedList.Contains(KTStay.ID)))
                        {
                            KTMaxSpeedFlag = KTStay.MaxSpeed != 0 && _cgp.CurrSpeed > KTStay.MaxSpeed;
                            KTMinSpeedFlag = KTStay.MinSpeed != 0 && _cgp.CurrSpeed < KTStay.MinSpeed;
                        }
                    }
                    else if (KTIntersectLine != null)
                    {
                        if ((KTCheckedList.Contains(0) || KTCheckedList.Contains(KTIntersectLine.ID)))
                        {
                            KTMaxSpeedFlag = KTIntersectLine.MaxSpeed != 0 && _cgp.CurrSpeed > KTIntersectLine.MaxSpeed;
                            KTMinSpeedFlag = KTIntersectLine.MinSpeed != 0 && _cgp.CurrSpeed < KTIntersectLine.MinSpeed;
                        }
                    }
                    ExtraState = KTMaxSpeedFlag || KTMinSpeedFlag;
                    break;
            }
            if (ExtraState || NeedResetExtraState)
            {
                ExtraDT = DT;
            }
            // Only a checkpoint that contains the position becomes PrevKT. A crossing-line result
            // does not, and cgp's PrevKT and PrevZone are not updated on this path.
            PrevKT = KTStay;
        }
    }
}
