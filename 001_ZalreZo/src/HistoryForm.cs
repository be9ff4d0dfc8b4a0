using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZalreZo
{
    /// <summary>
    /// История событий: сохранённые уведомления выбранного ТС (Notifies.db3)
    /// </summary>
    public class HistoryForm : XtraForm
    {
        public bool CanClose = false;

        private LabelControl lblCar;
        private ComboBoxEdit cmbCar;
        private SimpleButton btnRefresh;
        private DataGridView gridHistory;

        public HistoryForm()
        {
            InitializeComponent();
        }

        private void HistoryForm_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible) return;
            object selected = cmbCar.SelectedItem;
            cmbCar.Properties.Items.Clear();
            cmbCar.Properties.Items.AddRange(Core.CarsList.Values.Where(p => !p.IsGroup).OrderBy(p => p.Name).Select(p => (object)new CarItem(p)).ToArray());
            if (selected != null)
                cmbCar.SelectedItem = cmbCar.Properties.Items.Cast<CarItem>().FirstOrDefault(p => p.cgp == ((CarItem)selected).cgp);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            var item = cmbCar.SelectedItem as CarItem;
            if (item == null) return;
            var table = new DataTable();
            table.Columns.Add("Время", typeof(DateTime));
            table.Columns.Add("Событие", typeof(string));
            foreach (DataRow row in NotifyDB.GetDataBySernum(item.cgp.CarDevice).Rows)
            {
                table.Rows.Add(DateTime.SpecifyKind((DateTime)row["DT"], DateTimeKind.Utc).ToLocalTime(), row["Message"]);
            }
            gridHistory.DataSource = table;
        }

        private void HistoryForm_FormClosing(object sender, FormClosingEventArgs e)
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
            public override string ToString() { return cgp.Name + " (" + cgp.CarDevice + ")"; }
        }

        private void InitializeComponent()
        {
            this.lblCar = new LabelControl();
            this.cmbCar = new ComboBoxEdit();
            this.btnRefresh = new SimpleButton();
            this.gridHistory = new DataGridView();
            this.SuspendLayout();
            this.lblCar.Location = new System.Drawing.Point(12, 15);
            this.lblCar.Text = "ТС:";
            this.cmbCar.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbCar.Location = new System.Drawing.Point(40, 12);
            this.cmbCar.Size = new System.Drawing.Size(300, 20);
            this.cmbCar.SelectedIndexChanged += new EventHandler(this.btnRefresh_Click);
            this.btnRefresh.Location = new System.Drawing.Point(350, 10);
            this.btnRefresh.Size = new System.Drawing.Size(90, 23);
            this.btnRefresh.Text = "Обновить";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            this.gridHistory.AllowUserToAddRows = false;
            this.gridHistory.AllowUserToDeleteRows = false;
            this.gridHistory.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridHistory.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gridHistory.Location = new System.Drawing.Point(12, 42);
            this.gridHistory.ReadOnly = true;
            this.gridHistory.RowHeadersVisible = false;
            this.gridHistory.Size = new System.Drawing.Size(576, 346);
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.lblCar);
            this.Controls.Add(this.cmbCar);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.gridHistory);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "История событий";
            this.FormClosing += new FormClosingEventHandler(this.HistoryForm_FormClosing);
            this.VisibleChanged += new EventHandler(this.HistoryForm_VisibleChanged);
            this.ResumeLayout(false);
        }
    }
}
