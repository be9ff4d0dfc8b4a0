using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZalreZo
{
    /// <summary>
    /// Окно сообщений: вкладка на каждое ТС с его новыми уведомлениями; показанные отмечаются прочитанными
    /// </summary>
    public class MessageViewer : XtraForm
    {
        public bool CanClose = false;

        private TabControl tabCars;

        public MessageViewer()
        {
            InitializeComponent();
            TZalreZoForm.OnChangeCarName += new OnChangeCarNameDelegate(MessageViewer_OnChangeCarName);
        }

        private TabPage FindTabPage(CarGRParams cgp)
        {
            return tabCars.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Tag == cgp);
        }

        public void ShowTabPage(CarGRParams cgp)
        {
            TabPage page = FindTabPage(cgp);
            if (page == null)
            {
                page = new TabPage(cgp.Name) { Tag = cgp };
                page.Controls.Add(new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical });
                tabCars.TabPages.Add(page);
            }
            var memo = (TextBox)page.Controls[0];
            var font = new Font(CS.FontName, CS.FontSize);
            if (font.Equals(memo.Font))
                font.Dispose();
            else
                memo.Font = font;
            foreach (DataRow row in NotifyDB.GetNewDataBySernum(cgp.CarDevice).Rows)
            {
                memo.AppendText(DateTime.SpecifyKind((DateTime)row["DT"], DateTimeKind.Utc).ToLocalTime() + ": " + row["Message"] + "\r\n");
            }
            NotifyDB.CommitBySernum(cgp.CarDevice);
            tabCars.SelectedTab = page;
        }

        public void RemoveTabPage(CarGRParams cgp)
        {
            TabPage page = FindTabPage(cgp);
            if (page != null)
                tabCars.TabPages.Remove(page);
        }

        private void MessageViewer_OnChangeCarName(CarGRParams cgp)
        {
            TabPage page = FindTabPage(cgp);
            if (page != null)
                page.Text = cgp.Name;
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
            this.tabCars = new TabControl();
            this.SuspendLayout();
            this.tabCars.Dock = DockStyle.Fill;
            this.ClientSize = new System.Drawing.Size(500, 350);
            this.Controls.Add(this.tabCars);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Сообщения";
            this.FormClosing += new FormClosingEventHandler(this.MessageViewer_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
