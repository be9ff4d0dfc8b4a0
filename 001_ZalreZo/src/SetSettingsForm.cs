using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalreZo.UC;

namespace ZalreZo
{
    /// <summary>
    /// Настройки оповещений ТС или группы (для группы - и всех её ТС)
    /// </summary>
    public class SetSettingsForm : XtraForm
    {
        public bool CanClose = false;

        private ListBox lstCars;
        private ComboBoxEdit cmbExtra;
        private ListBox lstTypes;
        private NotifyUC notifyUC;
        private SimpleButton btnSave;
        private SimpleButton btnDelete;

        public SetSettingsForm()
        {
            InitializeComponent();
            cmbExtra.Properties.Items.AddRange(new object[] { "Простое уведомление", "Условие составного 1", "Условие составного 2", "Условие составного 3" });
            cmbExtra.SelectedIndex = 0;
            for (int i = (int)CS.NotifiesEnum.NT_Priem; i <= (int)CS.NotifiesEnum.NT_Pressure; i++)
            {
                lstTypes.Items.Add(new TypeItem((CS.NotifiesEnum)i));
            }
        }

        private CarGRParams SelectedCar
        {
            get { return lstCars.SelectedItem is CarItem ? ((CarItem)lstCars.SelectedItem).cgp : null; }
        }

        private List<CarGRParams> SelectedCars
        {
            get
            {
                var list = new List<CarGRParams> { SelectedCar };
                list.AddRange(CarGRParams.GetChildList(SelectedCar));
                return list;
            }
        }

        private void SetSettingsForm_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible) return;
            CarGRParams selected = SelectedCar;
            lstCars.Items.Clear();
            foreach (CarGRParams cgp in Core.CarsList.Values.OrderBy(p => !p.IsGroup).ThenBy(p => p.Name))
            {
                lstCars.Items.Add(new CarItem(cgp));
                if (cgp == selected) lstCars.SelectedIndex = lstCars.Items.Count - 1;
            }
        }

        private void Selection_Changed(object sender, EventArgs e)
        {
            var typeItem = lstTypes.SelectedItem as TypeItem;
            notifyUC.Visible = SelectedCar != null && typeItem != null;
            if (!notifyUC.Visible) return;
            CS.NotifiesEnum extraType = cmbExtra.SelectedIndex > 0 ? CS.NotifiesEnum.NT_Extra1 + cmbExtra.SelectedIndex - 1 : CS.NotifiesEnum.NT_Priem;
            notifyUC.type = typeItem.type;
            notifyUC.extraType = extraType;
            notifyUC.UpdateContent(SelectedCar, SelectedCar.GetNotifyItemByType(typeItem.type, extraType), typeItem.type, extraType != CS.NotifiesEnum.NT_Priem);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!notifyUC.Visible) return;
            notifyUC.ParamsSave(SelectedCars);
            Program.MainMessengerForm.tlCarListRefreshDataSource();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!notifyUC.Visible) return;
            notifyUC.ParamsDelete(SelectedCars);
            Selection_Changed(null, null);
            Program.MainMessengerForm.tlCarListRefreshDataSource();
        }

        private void SetSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!CanClose)
            {
                Hide();
                e.Cancel = true;
            }
        }

        private class CarItem
        {
            public readonly CarGRParams cgp;
            public CarItem(CarGRParams _cgp) { cgp = _cgp; }
            public override string ToString() { return cgp.IsGroup ? "[" + cgp.Name + "]" : cgp.Name + " (" + cgp.CarDevice + ")"; }
        }

        private class TypeItem
        {
            public readonly CS.NotifiesEnum type;
            public TypeItem(CS.NotifiesEnum _type) { type = _type; }
            public override string ToString()
            {
                SoundClass sc = CS.Sounds == null ? null : CS.Sounds.FirstOrDefault(p => p.type == type);
                return sc != null ? sc.NotifyName.Trim('"') : type.ToString();
            }
        }

        private void InitializeComponent()
        {
            this.lstCars = new ListBox();
            this.cmbExtra = new ComboBoxEdit();
            this.lstTypes = new ListBox();
            this.notifyUC = new NotifyUC();
            this.btnSave = new SimpleButton();
            this.btnDelete = new SimpleButton();
            this.SuspendLayout();
            this.lstCars.Location = new System.Drawing.Point(12, 12);
            this.lstCars.Size = new System.Drawing.Size(200, 420);
            this.lstCars.SelectedIndexChanged += new EventHandler(this.Selection_Changed);
            this.cmbExtra.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbExtra.Location = new System.Drawing.Point(220, 12);
            this.cmbExtra.Size = new System.Drawing.Size(180, 20);
            this.cmbExtra.SelectedIndexChanged += new EventHandler(this.Selection_Changed);
            this.lstTypes.Location = new System.Drawing.Point(220, 40);
            this.lstTypes.Size = new System.Drawing.Size(180, 392);
            this.lstTypes.SelectedIndexChanged += new EventHandler(this.Selection_Changed);
            this.notifyUC.Location = new System.Drawing.Point(410, 12);
            this.notifyUC.Visible = false;
            this.btnSave.Location = new System.Drawing.Point(560, 440);
            this.btnSave.Size = new System.Drawing.Size(90, 23);
            this.btnSave.Text = "Сохранить";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnDelete.Location = new System.Drawing.Point(655, 440);
            this.btnDelete.Size = new System.Drawing.Size(90, 23);
            this.btnDelete.Text = "Удалить";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.ClientSize = new System.Drawing.Size(755, 475);
            this.Controls.Add(this.lstCars);
            this.Controls.Add(this.cmbExtra);
            this.Controls.Add(this.lstTypes);
            this.Controls.Add(this.notifyUC);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDelete);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Настройки оповещений";
            this.FormClosing += new FormClosingEventHandler(this.SetSettingsForm_FormClosing);
            this.VisibleChanged += new EventHandler(this.SetSettingsForm_VisibleChanged);
            this.ResumeLayout(false);
        }
    }
}
