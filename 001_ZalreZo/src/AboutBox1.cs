using System;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZalreZo
{
    /// <summary>
    /// О программе: название и версия сборки
    /// </summary>
    public class AboutBox1 : XtraForm
    {
        private LabelControl lblProduct;
        private LabelControl lblVersion;
        private SimpleButton btnOK;

        public AboutBox1()
        {
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            var product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
            lblProduct.Text = product != null ? product.Product : assembly.GetName().Name;
            lblVersion.Text = "Версия " + assembly.GetName().Version;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblProduct = new LabelControl();
            this.lblVersion = new LabelControl();
            this.btnOK = new SimpleButton();
            this.SuspendLayout();
            this.lblProduct.Location = new System.Drawing.Point(12, 15);
            this.lblVersion.Location = new System.Drawing.Point(12, 38);
            this.btnOK.Location = new System.Drawing.Point(187, 70);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(274, 105);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "О программе";
            this.ResumeLayout(false);
        }
    }
}
