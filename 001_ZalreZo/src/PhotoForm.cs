using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZalreZo
{
    /// <summary>
    /// Окно запроса фотоснимка с камеры ТС
    /// </summary>
    public class PhotoForm : XtraForm
    {
        public bool CanClose = false;

        public PhotoForm()
        {
            InitializeComponent();
        }

        public void SetParams(CarGRParams cgp)
        {
        }

        private void PhotoForm_FormClosing(object sender, FormClosingEventArgs e)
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
            this.ClientSize = new System.Drawing.Size(300, 150);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Фотоснимок";
            this.FormClosing += new FormClosingEventHandler(this.PhotoForm_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
