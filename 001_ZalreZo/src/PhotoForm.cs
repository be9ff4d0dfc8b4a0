using System;
using System.Windows.Forms;
using DataLoader;
using DevExpress.XtraEditors;

namespace ZalreZo
{
    /// <summary>
    /// Запрос фотоснимка с камеры ТС через сервер данных
    /// </summary>
    public class PhotoForm : XtraForm
    {
        public bool CanClose = false;
        private CarGRParams cgp;

        private LabelControl lblCar;
        private LabelControl lblCamera;
        private SpinEdit spnCamera;
        private CheckEdit chbRemote;
        private SimpleButton btnPhoto;
        private LabelControl lblResult;

        public PhotoForm()
        {
            InitializeComponent();
            Program.photoLoader.OnPhotoRequestComplete += new OnPhotoRequestCompleteDelegate(photoLoader_OnPhotoRequestComplete);
        }

        public void SetParams(CarGRParams _cgp)
        {
            cgp = _cgp;
            lblCar.Text = "ТС: " + cgp.Name + " (" + cgp.CarDevice + ")";
            lblResult.Text = "";
        }

        private void btnPhoto_Click(object sender, EventArgs e)
        {
            if (cgp == null) return;
            lblResult.Text = "Запрос отправлен...";
            Program.photoLoader.SendPhotoRequest(cgp.CarDevice, (int)spnCamera.Value, chbRemote.Checked ? CameraType.Remote : CameraType.Local);
        }

        private void photoLoader_OnPhotoRequestComplete(string ExceptionMeassage)
        {
            Action act = () => lblResult.Text = string.IsNullOrEmpty(ExceptionMeassage) ? "Запрос выполнен" : ExceptionMeassage;
            if (IsHandleCreated)
                BeginInvoke(act);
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
            this.lblCar = new LabelControl();
            this.lblCamera = new LabelControl();
            this.spnCamera = new SpinEdit();
            this.chbRemote = new CheckEdit();
            this.btnPhoto = new SimpleButton();
            this.lblResult = new LabelControl();
            this.SuspendLayout();
            this.lblCar.Location = new System.Drawing.Point(12, 12);
            this.lblCamera.Location = new System.Drawing.Point(12, 40);
            this.lblCamera.Text = "Номер камеры:";
            this.spnCamera.Location = new System.Drawing.Point(110, 37);
            this.spnCamera.Size = new System.Drawing.Size(60, 20);
            this.spnCamera.Minimum = 1;
            this.spnCamera.Maximum = 16;
            this.spnCamera.Value = 1;
            this.chbRemote.Location = new System.Drawing.Point(12, 64);
            this.chbRemote.Size = new System.Drawing.Size(270, 20);
            this.chbRemote.Properties.Caption = "Выносная камера";
            this.btnPhoto.Location = new System.Drawing.Point(12, 92);
            this.btnPhoto.Size = new System.Drawing.Size(120, 23);
            this.btnPhoto.Text = "Сделать снимок";
            this.btnPhoto.Click += new EventHandler(this.btnPhoto_Click);
            this.lblResult.AutoSize = false;
            this.lblResult.Location = new System.Drawing.Point(12, 122);
            this.lblResult.Size = new System.Drawing.Size(276, 60);
            this.ClientSize = new System.Drawing.Size(300, 190);
            this.Controls.Add(this.lblCar);
            this.Controls.Add(this.lblCamera);
            this.Controls.Add(this.spnCamera);
            this.Controls.Add(this.chbRemote);
            this.Controls.Add(this.btnPhoto);
            this.Controls.Add(this.lblResult);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Фотоснимок";
            this.FormClosing += new FormClosingEventHandler(this.PhotoForm_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
