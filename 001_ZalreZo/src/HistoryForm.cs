using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZalreZo
{
    /// <summary>
    /// Окно истории событий ТС
    /// </summary>
    public class HistoryForm : XtraForm
    {
        public bool CanClose = false;

        public HistoryForm()
        {
            InitializeComponent();
        }

        private void HistoryForm_FormClosing(object sender, FormClosingEventArgs e)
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
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "История событий";
            this.FormClosing += new FormClosingEventHandler(this.HistoryForm_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
