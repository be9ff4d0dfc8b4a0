namespace ZalreZo.UC
{
    partial class BasicUC
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicUC));
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.chbSMSRedirect = new DevExpress.XtraEditors.CheckEdit();
            this.chbMailRedirect = new DevExpress.XtraEditors.CheckEdit();
            this.chbJabberRedirect = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbSMSRedirect.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbMailRedirect.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbJabberRedirect.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "notify-mail.png");
            this.imageCollection1.Images.SetKeyName(1, "notify-mail_dis.png");
            this.imageCollection1.Images.SetKeyName(2, "notify-jabber.png");
            this.imageCollection1.Images.SetKeyName(3, "notify-jabber_dis.png");
            this.imageCollection1.Images.SetKeyName(4, "notify-SMS.png");
            this.imageCollection1.Images.SetKeyName(5, "notify-SMS_dis.png");
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.chbSMSRedirect);
            this.groupControl1.Controls.Add(this.chbMailRedirect);
            this.groupControl1.Controls.Add(this.chbJabberRedirect);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupControl1.Location = new System.Drawing.Point(0, 100);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(162, 50);
            this.groupControl1.TabIndex = 68;
            this.groupControl1.Text = "Оповещения";
            // 
            // chbSMSRedirect
            // 
            this.chbSMSRedirect.Location = new System.Drawing.Point(64, 25);
            this.chbSMSRedirect.Name = "chbSMSRedirect";
            this.chbSMSRedirect.Properties.Caption = "";
            this.chbSMSRedirect.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.chbSMSRedirect.Properties.ImageIndexChecked = 4;
            this.chbSMSRedirect.Properties.ImageIndexUnchecked = 5;
            this.chbSMSRedirect.Properties.Images = this.imageCollection1;
            this.chbSMSRedirect.Size = new System.Drawing.Size(20, 20);
            this.chbSMSRedirect.TabIndex = 12;
            this.chbSMSRedirect.CheckedChanged += new System.EventHandler(this.chbSMSRedirect_CheckedChanged);
            // 
            // chbMailRedirect
            // 
            this.chbMailRedirect.Location = new System.Drawing.Point(12, 25);
            this.chbMailRedirect.Name = "chbMailRedirect";
            this.chbMailRedirect.Properties.Caption = "";
            this.chbMailRedirect.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.chbMailRedirect.Properties.ImageIndexChecked = 0;
            this.chbMailRedirect.Properties.ImageIndexUnchecked = 1;
            this.chbMailRedirect.Properties.Images = this.imageCollection1;
            this.chbMailRedirect.Size = new System.Drawing.Size(20, 20);
            this.chbMailRedirect.TabIndex = 10;
            this.chbMailRedirect.CheckedChanged += new System.EventHandler(this.chkMailRedirect_CheckedChanged);
            // 
            // chbJabberRedirect
            // 
            this.chbJabberRedirect.Location = new System.Drawing.Point(38, 25);
            this.chbJabberRedirect.Name = "chbJabberRedirect";
            this.chbJabberRedirect.Properties.Caption = "";
            this.chbJabberRedirect.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.chbJabberRedirect.Properties.ImageIndexChecked = 2;
            this.chbJabberRedirect.Properties.ImageIndexUnchecked = 3;
            this.chbJabberRedirect.Properties.Images = this.imageCollection1;
            this.chbJabberRedirect.Size = new System.Drawing.Size(20, 20);
            this.chbJabberRedirect.TabIndex = 11;
            this.chbJabberRedirect.CheckedChanged += new System.EventHandler(this.chkJabberRedirect_CheckedChanged);
            // 
            // BasicUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "BasicUC";
            this.Size = new System.Drawing.Size(162, 150);
            this.VisibleChanged += new System.EventHandler(this.BasicUC_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chbSMSRedirect.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbMailRedirect.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbJabberRedirect.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        internal DevExpress.XtraEditors.CheckEdit chbMailRedirect;
        internal DevExpress.XtraEditors.CheckEdit chbJabberRedirect;
        internal DevExpress.XtraEditors.CheckEdit chbSMSRedirect;
    }
}
