using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZalreZo
{
    /// <summary>
    /// Диалог добавления ТС (название, номер прибора, телефоны через ';'); открытый с ТС - изменяет его
    /// </summary>
    public class AddNewDevice : XtraForm
    {
        public bool IsOK = false;
        public string _Name = "";
        public int _DevNum;
        public string _TelNum = "";
        private readonly CarGRParams cgp;

        private LabelControl lblName;
        private LabelControl lblDevNum;
        private LabelControl lblTelNum;
        private TextEdit txtName;
        private TextEdit txtDevNum;
        private TextEdit txtTelNum;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public AddNewDevice()
        {
            InitializeComponent();
        }

        public AddNewDevice(CarGRParams _cgp)
        {
            InitializeComponent();
            cgp = _cgp;
            Text = "Изменить параметры ТС";
            txtName.Text = cgp.Name;
            txtDevNum.Text = cgp.CarDevice.ToString();
            txtTelNum.Text = cgp.TelNum;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!int.TryParse(txtDevNum.Text, out _DevNum) || _DevNum <= 0)
            {
                MessageBox.Show("Некорректный номер прибора");
                return;
            }
            _Name = txtName.Text;
            _TelNum = txtTelNum.Text;
            if (cgp != null)
            {
                if (cgp.CarDevice != _DevNum)
                {
                    if (Core.IDByCarNumDict.ContainsKey(_DevNum))
                    {
                        MessageBox.Show("Прибор с таким номером уже внесен в список");
                        return;
                    }
                    cgp.CarDevice = _DevNum;
                }
                cgp.Name = _Name;
                cgp.TelNum = _TelNum;
            }
            IsOK = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblName = new LabelControl();
            this.lblDevNum = new LabelControl();
            this.lblTelNum = new LabelControl();
            this.txtName = new TextEdit();
            this.txtDevNum = new TextEdit();
            this.txtTelNum = new TextEdit();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Text = "Название ТС:";
            this.txtName.Location = new System.Drawing.Point(12, 34);
            this.txtName.Size = new System.Drawing.Size(270, 20);
            this.txtName.TabIndex = 0;
            this.lblDevNum.Location = new System.Drawing.Point(12, 62);
            this.lblDevNum.Text = "Номер прибора:";
            this.txtDevNum.Location = new System.Drawing.Point(12, 81);
            this.txtDevNum.Size = new System.Drawing.Size(270, 20);
            this.txtDevNum.TabIndex = 1;
            this.lblTelNum.Location = new System.Drawing.Point(12, 109);
            this.lblTelNum.Text = "Телефоны (через \";\"):";
            this.txtTelNum.Location = new System.Drawing.Point(12, 128);
            this.txtTelNum.Size = new System.Drawing.Size(270, 20);
            this.txtTelNum.TabIndex = 2;
            this.btnOK.Location = new System.Drawing.Point(126, 160);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new System.Drawing.Point(207, 160);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(294, 195);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblDevNum);
            this.Controls.Add(this.txtDevNum);
            this.Controls.Add(this.lblTelNum);
            this.Controls.Add(this.txtTelNum);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Добавить ТС";
            this.ResumeLayout(false);
        }
    }
}
