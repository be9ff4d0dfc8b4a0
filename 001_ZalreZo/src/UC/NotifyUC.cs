using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZalreZo.UC
{
    /// <summary>
    /// Параметры одного уведомления (как их читают классы NotifyItem) и перенаправления
    /// </summary>
    public class NotifyUC : BasicUC
    {
        private CheckEdit chbEnabled;
        private SpinEdit spnCondID, spnPeriod, spnRadius, spnT1, spnT2, spnT3;
        private TextEdit txtKTFileName, txtParams, txtSettingsName;

        public NotifyUC()
        {
            chbEnabled = new CheckEdit { Location = new System.Drawing.Point(6, 4), Width = 300 };
            chbEnabled.Properties.Caption = "Уведомление включено";
            Controls.Add(chbEnabled);
            int y = 30;
            spnCondID = AddSpin("Условие (CondID)", ref y);
            spnPeriod = AddSpin("Период / порог (Period)", ref y);
            spnRadius = AddSpin("Радиус (Radius)", ref y);
            spnT1 = AddSpin("T1", ref y);
            spnT2 = AddSpin("T2", ref y);
            spnT3 = AddSpin("T3", ref y);
            txtKTFileName = AddText("Файл .chp / текст сообщения", ref y);
            txtParams = AddText("Параметры (Params)", ref y);
            txtSettingsName = AddText("Название настройки", ref y);
            Size = new System.Drawing.Size(330, y + 60);
            // картинок перенаправлений нет: обычные флажки с подписями
            chbMailRedirect.Properties.Caption = "E-mail";
            chbJabberRedirect.Properties.Caption = "Jabber";
            chbSMSRedirect.Properties.Caption = "SMS";
            int x = 12;
            foreach (CheckEdit chb in new[] { chbMailRedirect, chbJabberRedirect, chbSMSRedirect })
            {
                chb.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
                chb.Left = x;
                chb.Width = 75;
                x += 80;
            }
        }

        private void AddLabel(string caption, int y)
        {
            Controls.Add(new LabelControl { Text = caption, Location = new System.Drawing.Point(6, y + 3) });
        }

        private SpinEdit AddSpin(string caption, ref int y)
        {
            AddLabel(caption, y);
            var spin = new SpinEdit { Location = new System.Drawing.Point(170, y), Width = 150 };
            spin.ValueChanged += (s, e) => IsChange = true;
            Controls.Add(spin);
            y += 26;
            return spin;
        }

        private TextEdit AddText(string caption, ref int y)
        {
            AddLabel(caption, y);
            var text = new TextEdit { Location = new System.Drawing.Point(170, y), Width = 150 };
            text.TextChanged += (s, e) => IsChange = true;
            Controls.Add(text);
            y += 26;
            return text;
        }

        internal override void InitContent(BasicNotifyItem item, CS.NotifiesEnum _type, bool IsExtra)
        {
            bool temp = _type >= CS.NotifiesEnum.NT_T1 && _type <= CS.NotifiesEnum.NT_T8;
            chbEnabled.Enabled = !IsExtra;
            chbEnabled.Checked = cgp.IsNotifyEnabledByType(_type);
            spnCondID.Value = item != null ? item.CondID : 0;
            spnPeriod.Value = item != null ? item.Period : 0;
            spnRadius.Value = item != null ? item.Radius : 0;
            spnT1.Value = item != null ? item.T1 : (temp ? CS.NULLTEMP : 0);
            spnT2.Value = item != null ? item.T2 : (temp ? CS.NULLTEMP : 0);
            spnT3.Value = item != null ? item.T3 : (temp ? CS.NULLTEMP : 0);
            txtKTFileName.Text = item != null ? item.KTFileName : "";
            txtParams.Text = item != null ? item.Params : "";
            txtSettingsName.Text = cgp.GetSettingName(_type) ?? "";
            IsChange = false;
        }

        public override void ParamsSave(List<CarGRParams> cgpList)
        {
            foreach (CarGRParams c in cgpList)
            {
                c.SetParams(type.ToString(), extraType, (int)spnCondID.Value, (int)spnPeriod.Value, (int)spnRadius.Value,
                            (int)spnT1.Value, (int)spnT2.Value, (int)spnT3.Value, txtKTFileName.Text, Redirect, txtParams.Text, true);
                c.SetSettingsName(type.ToString(), txtSettingsName.Text, true);
                if (extraType == CS.NotifiesEnum.NT_Priem)
                    SetEnabled(c, type, chbEnabled.Checked);
            }
            IsChange = false;
        }

        public void ParamsDelete(List<CarGRParams> cgpList)
        {
            string complexType = extraType != CS.NotifiesEnum.NT_Priem ? extraType + "&" + type : type.ToString();
            foreach (CarGRParams c in cgpList)
            {
                c.DeleteNotifyByIDAndType(complexType);
                if (extraType == CS.NotifiesEnum.NT_Priem)
                    SetEnabled(c, type, false);
            }
        }

        private static void SetEnabled(CarGRParams c, CS.NotifiesEnum t, bool value)
        {
            switch (t)
            {
                case CS.NotifiesEnum.NT_Priem: c.priem = value; break;
                case CS.NotifiesEnum.NT_Place: c.place = value; break;
                case CS.NotifiesEnum.NT_Move: c.move = value; break;
                case CS.NotifiesEnum.NT_KT: c.KT = value; break;
                case CS.NotifiesEnum.NT_Zone: c.zone = value; break;
                case CS.NotifiesEnum.NT_Speed: c.speed = value; break;
                case CS.NotifiesEnum.NT_Sens1: c.sens1 = value; break;
                case CS.NotifiesEnum.NT_Sens2: c.sens2 = value; break;
                case CS.NotifiesEnum.NT_Sens3: c.sens3 = value; break;
                case CS.NotifiesEnum.NT_Sens4: c.sens4 = value; break;
                case CS.NotifiesEnum.NT_Sens5: c.sens5 = value; break;
                case CS.NotifiesEnum.NT_Sens6: c.sens6 = value; break;
                case CS.NotifiesEnum.NT_Sens7: c.sens7 = value; break;
                case CS.NotifiesEnum.NT_Sens8: c.sens8 = value; break;
                case CS.NotifiesEnum.NT_Extra1: c.extra1 = value; break;
                case CS.NotifiesEnum.NT_Extra2: c.extra2 = value; break;
                case CS.NotifiesEnum.NT_Extra3: c.extra3 = value; break;
                case CS.NotifiesEnum.NT_Power: c.power = value; break;
                case CS.NotifiesEnum.NT_Pressure: c.pressure = value; break;
                default: c.setTempParam(t - CS.NotifiesEnum.NT_T1 + 1, value); break;
            }
        }
    }
}
