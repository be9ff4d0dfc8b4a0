using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZalreZo
{
    /// <summary>
    /// Окно сообщений: вкладка на каждое ТС
    /// </summary>
    public class MessageViewer : XtraForm
    {
        public bool CanClose = false;

        public MessageViewer()
        {
            InitializeComponent();
        }

        public void ShowTabPage(CarGRParams cgp)
        {
        }

        public void RemoveTabPage(CarGRParams cgp)
        {
        }

        private void MessageViewer_FormClosing(object sender, FormClosingEventArgs e)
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
            this.ClientSize = new System.Drawing.Size(500, 350);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Сообщения";
            this.FormClosing += new FormClosingEventHandler(this.MessageViewer_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
