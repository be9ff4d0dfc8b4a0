/*
 * Combines several simple notification items into one composite event that counts as triggered
 * only while every child is triggered. AddSimpleNotify builds each child from a data row, choosing
 * its concrete class from the row's Type column, and subscribes to the child's state-change event.
 * Check runs every child on a device record and then calls InsertNotify. InsertNotify registers a
 * notification through Core only on a false-to-true transition of the composite state. PrevState
 * carries that state between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BINParser;


namespace ZalreZo
{
    /// <summary>
    /// Класс для сбора и регистрации составного уведомления
    /// </summary>
    public class ExtraNotifyItem : BasicNotifyItem
    {
        /// <summary>
        /// Last composite state seen by InsertNotify, so a notification is registered once per
        /// rising edge rather than on every check.
        /// </summary>
        private bool PrevState;

        /// <summary>
        /// Сообщение составного события
        /// </summary>
        public string NotifyMessage
        {
            get
            {
                // Composite message text comes from the base KTFileName; when it is empty,
                // InsertNotify builds a default text instead.
                return KTFileName;
            }
        }

        /// <summary>
        /// Состояние составного события:
        /// true - в состоянии сработки
        /// false - не в состоянии сработки
        /// </summary>
        internal override bool ExtraState
        {
            // LINQ All returns true for an empty sequence, so a composite with no children reports
            // the triggered state.
            get { return NotifiesList.All(itemm => itemm.ExtraState); }
        }

        /// <summary>
        /// Необходимо ли печатать составной текущий статус
        /// </summary>
        private bool NeedCurrentState
        {
            // Child state strings are appended to the message only when Period equals 1.
            get { return Period == 1; }
        }

        /// <summary>
        /// Составная строка для печати состояний простых событий
        /// </summary>
        public override string CurrentStateStr
        {
            get
            {
                var result = String.Empty;
                // Children with empty state strings are skipped; for child strings "A", "" and "B"
                // the result is " (A, B)", and with none it stays empty.
                foreach (var item in NotifiesList.Where(p => !String.IsNullOrEmpty(p.CurrentStateStr)))
                {
                    if (String.IsNullOrEmpty(result))
                        result += " (";
                    else
                        result += ", ";
                    result += item.CurrentStateStr;
                }
                if (!String.IsNullOrEmpty(result))
                    result += ")";
                return result;
            }
        }

        /// <summary>
        /// Список всех простых уведомлений, входящих в составное
        /// </summary>
        public List<BasicNotifyItem> NotifiesList = new List<BasicNotifyItem>();

        /// <summary>
        /// Регистрация нового составного уведомления 
        /// </summary>
        /// <param name="ExtraDataRow">Параметры составного уведомления</param>
        public ExtraNotifyItem(CarGRParams cgp, DataRow ExtraDataRow) : base(cgp, ExtraDataRow) {}

        /// <summary>
        /// Регистрация нового составного уведомления 
        /// </summary>
        /// <param name="notifyParam">Параметры составного уведомления</param>
        public ExtraNotifyItem(CarGRParams cgp, NotifyParams notifyParam)
            : base(cgp, notifyParam)
        {
        }

        /// <summary>
        /// Добавление уведомления в список составного
        /// </summary>
        /// <param name="_cgp">Объект класса CarGRParams</param>
        /// <param name="dataRow">Параметры добавляемого простого события</param>
        public void AddSimpleNotify(CarGRParams _cgp, DataRow dataRow)
        {
            // Type holds either one enum name or two names joined by '&'; with two, the second one
            // selects the item class.
            var words = ((string)dataRow["Type"]).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries);

            // Any other part count keeps this default. An unknown name makes Enum.Parse throw.
            CS.NotifiesEnum type = CS.NotifiesEnum.NT_Priem;
            switch (words.Length)
            {
                case 1:
                    type = (CS.NotifiesEnum)Enum.Parse(typeof(CS.NotifiesEnum), words[0]);
                    break;
                case 2:
                    type = (CS.NotifiesEnum)Enum.Parse(typeof(CS.NotifiesEnum), words[1]);
                    break;
            }
            BasicNotifyItem notify = null;

            // Types not listed here leave notify null, so the row is dropped without error.
            switch (type)
            {
                case CS.NotifiesEnum.NT_Priem:
                case CS.NotifiesEnum.NT_Place:
                    notify = new PriemPlaceNotifyItem(_cgp, dataRow);
                    break;
                case CS.NotifiesEnum.NT_Move:
                    notify = new MoveNotifyItem(_cgp, dataRow);
                    break;
                case CS.NotifiesEnum.NT_Speed:
                    notify = new SpeedNotifyItem(_cgp, dataRow);
                    break;
                case CS.NotifiesEnum.NT_Sens1:
                case CS.NotifiesEnum.NT_Sens2:
                case CS.NotifiesEnum.NT_Sens3:
                case CS.NotifiesEnum.NT_Sens4:
                case CS.NotifiesEnum.NT_Sens5:
                case CS.NotifiesEnum.NT_Sens6:
                case CS.NotifiesEnum.NT_Sens7:
                case CS.NotifiesEnum.NT_Sens8:
                    notify = new SensorNotifyItem(_cgp, dataRow);
                    break;
                case CS.NotifiesEnum.NT_Power:
                    notify = new PowerNotifyItem(_cgp, dataRow);
                    break;
                case CS.NotifiesEnum.NT_Pressure:
                    notify = new PressureNotifyItem(_cgp, dataRow);
                    break;
                case CS.NotifiesEnum.NT_KT:
                case CS.NotifiesEnum.NT_Zone:
                    notify = new KTNotifyItem(_cgp, dataRow);
                    break;
                case CS.NotifiesEnum.NT_T1:
                case CS.NotifiesEnum.NT_T2:
                case CS.NotifiesEnum.NT_T3:
                case CS.NotifiesEnum.NT_T4:
                case CS.NotifiesEnum.NT_T5:
                case CS.NotifiesEnum.NT_T6:
                case CS.NotifiesEnum.NT_T7:
                case CS.NotifiesEnum.NT_T8:
                    notify = new WIREDetailNotifyItem(_cgp, dataRow);
                    break;
            }
            if (notify != null)
            {
                // Subscribing lets a child's own state change re-evaluate the composite
                // immediately, not only during Check.
                notify.OnExtraStateChanged += NotifyItemOnOnExtraStateChanged;
                NotifiesList.Add(notify);
            }
        }

        /// <summary>
        /// Обработка событий от простых уведомлений
        /// </summary>
        private void NotifyItemOnOnExtraStateChanged()
        {
            // Any child's state change triggers the same edge detection that Check uses.
            InsertNotify();
        }

        /// <summary>
        /// Инициализация параметров
        /// </summary>
        /// <param name="notifyParam">Параметры</param>
        public override void InitParams(NotifyParams notifyParam)
        {
        }

        /// <summary>
        /// Выполнить проверку
        /// </summary>
        /// <param name="dr">Блок данных</param>
        public override void Check(DeviceRecord dr)
        {
            // All children are checked first so that ExtraState, read next, reflects this record
            // for every child.
            foreach (var t in NotifiesList)
                t.Check(dr);
            InsertNotify();
        }

        /// <summary>
        /// Вставить уведомления
        /// </summary>
        private void InsertNotify()
        {
            if (ExtraState)
            {
                if (!PrevState)
                {
                    // The default text ends with the last character of the NotifyType name.
                    var newText = String.IsNullOrEmpty(NotifyMessage) ? "Сработка составного события " + NotifyType.ToString().Last() : NotifyMessage;

                    if (NeedCurrentState)
                        newText += CurrentStateStr;

                    // The composite timestamp is the latest ExtraDT among the children, which is
                    // the moment the final condition became true.
                    var newDT = NotifiesList.Max(item => item.ExtraDT);
                    Core.InsertNewNotify(cgp, NotifyType, newDT, newText, CS.MessageType.MT_NotifyMessage, Redirect);
                        
                    // After registration, children that request it are reset, so the composite can
                    // trigger again only after they re-trigger.
                    foreach (var basicNotifyItem in NotifiesList.Where(item => item.NeedResetExtraState))
                            basicNotifyItem.ExtraState = basicNotifyItem.NeedResetExtraState = false;
                }
            }
            // PrevState is updated on every call and after the resets, so a reset that drops
            // ExtraState to false arms the next rising edge.
            PrevState = ExtraState;
        }
    }
}
