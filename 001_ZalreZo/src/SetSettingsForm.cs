using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZalreZo
{
    /// <summary>
    /// Окно настроек оповещений ТС и групп
    /// </summary>
    public class SetSettingsForm : XtraForm
    {
        public bool CanClose = false;

        public SetSettingsForm()
        {
            InitializeComponent();
        }

        private void SetSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!CanClose)
            {
                Hide();
                e.Cancel = true;
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(600, 450);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Настройки оповещений";
            this.FormClosing += new FormClosingEventHandler(this.SetSettingsForm_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
