/*
 * Holds the settings of one notification rule and the state shared by its concrete checkers. A
 * rule arrives either as a database row or as a NotifyParams object. The row constructor copies
 * named columns into a NotifyParams and forwards to the main constructor, which parses the type
 * string and copies the numbers. Subclasses implement Check for each device record and report
 * state through PrevState, which is pushed into cgp for simple rules, or through ExtraState and
 * ExtraDT for parts of a composite rule.
 */
using System;
using System.Data;
using BINParser;

namespace ZalreZo
{
    /// <summary>
    /// Класс-контейнер для просмотра параметров при конструировании нового уведомления
    /// </summary>
    public class NotifyParams
    {
        /// <summary>
        /// Type and ExtraType are not read by the BasicNotifyItem constructors, which derive both
        /// types from ComplexType instead.
        /// </summary>
        public CS.NotifiesEnum Type;
        public CS.NotifiesEnum ExtraType;
        public String ComplexType;
        public int CondID;
        public int Period;
        public int Radius;
        public int T1;
        public int T2;
        public int T3;
        public int Redirect;
        public string Params;
        public string KTFileName;
    }

    /// <summary>
    /// Базовый класс для сбора и регистрации уведомлений
    /// </summary>
    public abstract class BasicNotifyItem
    {
        #region PrivateThings

        /// <summary>
        /// Регистрация нового уведомления
        /// </summary>
        /// <param name="dataRow">Параметры уведомления</param>
        internal BasicNotifyItem(CarGRParams cgp, DataRow dataRow):this(cgp, new NotifyParams()
        {
            ComplexType = ((String)dataRow["Type"]),
            CondID = ((int)dataRow["CondID"]),
            Period = ((int)dataRow["Period"]),
            Radius = ((int)dataRow["Radius"]),
            T1 = ((int)dataRow["T1"]),
            T2 = ((int)dataRow["T2"]),
            T3 = ((int)dataRow["T3"]),
            KTFileName = ((String)dataRow["KTFileName"]),
            Redirect = ((int)dataRow["Redirect"]),
            Params = ((String)dataRow["Params"])
        }
            ){}

        /// <summary>
        /// True only when ComplexType held exactly two names; it is set before PrevState is first
        /// assigned, since the PrevState setter reads it.
        /// </summary>
        public bool IsExtra = false;
        /// <summary>
        /// Регистрация нового уведомления
        /// </summary>
        /// <param name="notifyParam">Параметры уведомления</param>
        internal BasicNotifyItem(CarGRParams cgp, NotifyParams notifyParam)
        {
            // Assigned first, because the PrevState setter at the end of this constructor calls
            // into cgp.
            this.cgp = cgp;

            // Example: "A&B" gives ExtraType A, NotifyType B and IsExtra true, while "A" sets only
            // NotifyType. Empty parts are dropped, so "A&" counts as one name. Zero, three or more
            // names leave both types at their defaults. Enum.Parse throws on a name the enum
            // lacks.
            var notifyTypes = notifyParam.ComplexType.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
            switch (notifyTypes.Length)
            {
                case 1:
                    NotifyType = (CS.NotifiesEnum)Enum.Parse(typeof(CS.NotifiesEnum), notifyTypes[0]);
                    break;
                case 2:
                    ExtraType = (CS.NotifiesEnum)Enum.Parse(typeof(CS.NotifiesEnum), notifyTypes[0]);
                    NotifyType = (CS.NotifiesEnum)Enum.Parse(typeof(CS.NotifiesEnum), notifyTypes[1]);
                    IsExtra = true;
                    break;
            }

            CondID = notifyParam.CondID;
            Period = notifyParam.Period;
            Radius = notifyParam.Radius;
            KTFileName = notifyParam.KTFileName;
            T1 = notifyParam.T1;
            T2 = notifyParam.T2;
            T3 = notifyParam.T3;
            Redirect = notifyParam.Redirect;
            Params = notifyParam.Params;

            // With CS.GenerateNANotify set, PrevState stays at its default 0 and cgp.SetStates is
            // not called here.
            if (!CS.GenerateNANotify)
            {
                PrevState = -1;
            }
        }

        /// <summary>
        /// Обновление параметров
        /// </summary>
        /// <param name="notifyParam">Параметры</param>
        public void UpdateParams(NotifyParams notifyParam)
        {
            // The type names are not re-read, so a changed ComplexType needs a new item; PrevState
            // and ExtraState are kept as they are.
            CondID = notifyParam.CondID;
            Period = notifyParam.Period;
            Radius = notifyParam.Radius;
            KTFileName = notifyParam.KTFileName;
            T1 = notifyParam.T1;
            T2 = notifyParam.T2;
            T3 = notifyParam.T3;
            Params = notifyParam.Params;
            Redirect = notifyParam.Redirect;

            // Called after the fields are updated so that subclasses see the new values.
            InitParams(notifyParam);
        }

        #endregion

        /// <summary>
        /// Строка текущего состояния
        /// </summary>
        public abstract string CurrentStateStr { get; }

        /// <summary>
        /// Событие изменения состояния
        /// </summary>
        public event OnExtraStateChangedDelegate OnExtraStateChanged;

        /// <summary>
        /// Включено ли текущее уведомление для условия сработки со стороны мониторинга
        /// </summary>
        public bool NotifyEnabled
        {
            get
            {
                // A composite rule is enabled by the type of its first part, a simple rule by its
                // own type.
                return cgp.IsNotifyEnabledByType(IsExtra ? ExtraType : NotifyType);
            }
        }

        /// <summary>
        /// Состояние настройки вычисления составного события
        /// true - оно в состоянии сработки
        /// false - не в состоянии сработки
        /// </summary>
        internal virtual bool ExtraState
        {
            get { return _ExtraState; }
            set { _ExtraState = value; }
        }

        /// <summary>
        /// Предыдущее состояние
        /// </summary>
        internal int PrevState
        {
            get { return _PrevState; }
            set
            {
                _PrevState = value;
                // Every assignment, even of an unchanged value, is forwarded to cgp for simple
                // rules; composite parts keep the value local.
                if (!IsExtra)
                {
                    cgp.SetStates(NotifyType, value);
                }
            }
        }

        /// <summary>
        /// Инициировать событие состояния составного уведомления
        /// </summary>
        internal void ExtraStateChanged()
        {
            // Checked so that raising the event with no subscribers does not throw.
            if (OnExtraStateChanged != null)
            {
                OnExtraStateChanged();
            }
        }

        /// <summary>
        /// Инициализация параметров
        /// </summary>
        /// <param name="notifyParam">Параметры</param>
        public abstract void InitParams(NotifyParams notifyParam);

        /// <summary>
        /// Выполнить проверку
        /// </summary>
        /// <param name="dr">Блок данных</param>
        public abstract void Check(DeviceRecord dr);

        internal bool _ExtraState;

        public DateTime ExtraDT;

        public bool NeedResetExtraState;

        int _PrevState;

        #region PublicThings

        /// <summary>
        /// Параметры
        /// </summary>
        public CarGRParams cgp;
        public CS.NotifiesEnum NotifyType;
        public CS.NotifiesEnum ExtraType;
        public int CondID;
        /// <summary>
        /// The meaning of Period, Radius and T1 depends on the subclass; SpeedNotifyItem reads them
        /// as speed limit, maximum speed and acceleration in tenths.
        /// </summary>
        public int Period;
        public int Radius;
        public int T1;
        public int T2;
        public int T3;
        public int Redirect;
        public string Params;
        public string KTFileName;

        #endregion
    }
}
