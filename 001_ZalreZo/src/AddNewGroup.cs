using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZalreZo
{
    /// <summary>
    /// Диалог добавления группы; открытый с группой - переименовывает её
    /// </summary>
    public class AddNewGroup : XtraForm
    {
        public bool IsOK = false;
        public string _Name = "";
        private readonly CarGRParams cgp;

        private LabelControl lblName;
        private TextEdit txtName;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public AddNewGroup()
        {
            InitializeComponent();
        }

        public AddNewGroup(CarGRParams _cgp)
        {
            InitializeComponent();
            cgp = _cgp;
            Text = "Переименовать группу";
            txtName.Text = cgp.Name;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _Name = txtName.Text;
            if (cgp != null)
            {
                cgp.Name = _Name;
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
            this.txtName = new TextEdit();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Text = "Название группы:";
            this.txtName.Location = new System.Drawing.Point(12, 34);
            this.txtName.Size = new System.Drawing.Size(270, 20);
            this.txtName.TabIndex = 0;
            this.btnOK.Location = new System.Drawing.Point(126, 66);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new System.Drawing.Point(207, 66);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(294, 101);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Добавить группу";
            this.ResumeLayout(false);
        }
    }
}
