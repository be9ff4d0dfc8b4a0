namespace ZalreZo
{
    partial class MainSettingForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainSettingForm));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.btnHide = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl33 = new DevExpress.XtraEditors.LabelControl();
            this.spnPreloadTime = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.spnIgnoreTime = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.btnDataFolder = new DevExpress.XtraEditors.ButtonEdit();
            this.chbGenerateNANotify = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPage6 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.chkT8 = new DevExpress.XtraEditors.CheckEdit();
            this.chkT7 = new DevExpress.XtraEditors.CheckEdit();
            this.chkT6 = new DevExpress.XtraEditors.CheckEdit();
            this.chkT5 = new DevExpress.XtraEditors.CheckEdit();
            this.chkT4 = new DevExpress.XtraEditors.CheckEdit();
            this.chkT3 = new DevExpress.XtraEditors.CheckEdit();
            this.chkT2 = new DevExpress.XtraEditors.CheckEdit();
            this.chkT1 = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.chkSens8 = new DevExpress.XtraEditors.CheckEdit();
            this.chkSens7 = new DevExpress.XtraEditors.CheckEdit();
            this.chkSens6 = new DevExpress.XtraEditors.CheckEdit();
            this.chkSens5 = new DevExpress.XtraEditors.CheckEdit();
            this.chkSens4 = new DevExpress.XtraEditors.CheckEdit();
            this.chkSens3 = new DevExpress.XtraEditors.CheckEdit();
            this.chkSens2 = new DevExpress.XtraEditors.CheckEdit();
            this.chkSens1 = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.chkPhoto = new DevExpress.XtraEditors.CheckEdit();
            this.chkPower = new DevExpress.XtraEditors.CheckEdit();
            this.chbOnTrip = new DevExpress.XtraEditors.CheckEdit();
            this.chkRing = new DevExpress.XtraEditors.CheckEdit();
            this.chkCarDevice = new DevExpress.XtraEditors.CheckEdit();
            this.chkTelNum = new DevExpress.XtraEditors.CheckEdit();
            this.chkSpeed = new DevExpress.XtraEditors.CheckEdit();
            this.chkPriem = new DevExpress.XtraEditors.CheckEdit();
            this.chkZones = new DevExpress.XtraEditors.CheckEdit();
            this.chkPlace = new DevExpress.XtraEditors.CheckEdit();
            this.chkKT = new DevExpress.XtraEditors.CheckEdit();
            this.chkMove = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
            this.btnClearCarList = new DevExpress.XtraEditors.SimpleButton();
            this.btnLoadFromAG = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.chbShowAlerts = new DevExpress.XtraEditors.CheckEdit();
            this.spnAlertShowTime = new DevExpress.XtraEditors.SpinEdit();
            this.lblAlertShowTime = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.sizeEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.fontEdit1 = new DevExpress.XtraEditors.FontEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl11 = new DevExpress.XtraEditors.GroupControl();
            this.txtJBName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtJBPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txtJID = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.txtJBPort = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.txtJBServ = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl7 = new DevExpress.XtraEditors.GroupControl();
            this.chbJabberOperator = new DevExpress.XtraEditors.CheckEdit();
            this.chbJabberDriver = new DevExpress.XtraEditors.CheckEdit();
            this.chbJabberNotify = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.txtJIDRedirect = new DevExpress.XtraEditors.TextEdit();
            this.chbUseJabber = new DevExpress.XtraEditors.CheckEdit();
            this.chbJabberRedirect = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPage7 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl10 = new DevExpress.XtraEditors.GroupControl();
            this.chbMailNotify = new DevExpress.XtraEditors.CheckEdit();
            this.chbMailOperator = new DevExpress.XtraEditors.CheckEdit();
            this.chbMailDriver = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl9 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.txtMailRedirectAddress = new DevExpress.XtraEditors.TextEdit();
            this.groupControl8 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.txtMailPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.txtMailAddress = new DevExpress.XtraEditors.TextEdit();
            this.groupControl6 = new DevExpress.XtraEditors.GroupControl();
            this.cmbConnectionType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.txtMailPort = new DevExpress.XtraEditors.TextEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.txtSMTPServer = new DevExpress.XtraEditors.TextEdit();
            this.chbMailRedirect = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPage8 = new DevExpress.XtraTab.XtraTabPage();
            this.btnDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnUp = new DevExpress.XtraEditors.SimpleButton();
            this.chbLoopPlay = new DevExpress.XtraEditors.CheckEdit();
            this.chbSoundsEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.btnPlaySound = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colpriority = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNotify = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSound = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSounds = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraTabPage9 = new DevExpress.XtraTab.XtraTabPage();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.memoInitializeStrings = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.txtReadTimeout = new DevExpress.XtraEditors.TextEdit();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.txtWriteTimeout = new DevExpress.XtraEditors.TextEdit();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.cmbStopBits = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.txtDataBits = new DevExpress.XtraEditors.TextEdit();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.cmbParity = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.txtBaudRate = new DevExpress.XtraEditors.TextEdit();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.txtPinCode = new DevExpress.XtraEditors.TextEdit();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.txtCOMPortName = new DevExpress.XtraEditors.TextEdit();
            this.chbUseModem = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPage10 = new DevExpress.XtraTab.XtraTabPage();
            this.chbEnableSMSLog = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl13 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl32 = new DevExpress.XtraEditors.LabelControl();
            this.chbSMSNotify = new DevExpress.XtraEditors.CheckEdit();
            this.spnSMSTimeout = new DevExpress.XtraEditors.SpinEdit();
            this.chbSMSOperator = new DevExpress.XtraEditors.CheckEdit();
            this.chbSMSDriver = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl12 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.txtSMSNumbers = new DevExpress.XtraEditors.TextEdit();
            this.chbSMSRedirect = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPage11 = new DevExpress.XtraTab.XtraTabPage();
            this.chbPhotoNotify = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
            this.txtPhotoFolder = new DevExpress.XtraEditors.ButtonEdit();
            this.groupControl15 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.txtServerPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl30 = new DevExpress.XtraEditors.LabelControl();
            this.txtServerUser = new DevExpress.XtraEditors.TextEdit();
            this.txtServerPort = new DevExpress.XtraEditors.TextEdit();
            this.labelControl31 = new DevExpress.XtraEditors.LabelControl();
            this.txtServerAddress = new DevExpress.XtraEditors.TextEdit();
            this.chbPhotoControl = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.cmbAlertsFontSize = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl34 = new DevExpress.XtraEditors.LabelControl();
            this.spnAlertsWidth = new DevExpress.XtraEditors.SpinEdit();
            this.spnAlertsHeight = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl35 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl36 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl37 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl38 = new DevExpress.XtraEditors.LabelControl();
            this.colorAlertsBackColor = new DevExpress.XtraEditors.ColorEdit();
            this.colorAlertsForeColor = new DevExpress.XtraEditors.ColorEdit();
            this.labelControl39 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl40 = new DevExpress.XtraEditors.LabelControl();
            this.cmbAlertsPosition = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spnPreloadTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnIgnoreTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDataFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbGenerateNANotify.Properties)).BeginInit();
            this.xtraTabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkT8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkT7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkT6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkT5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkT4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkT3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkT2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkT1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSens8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSens7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSens6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSens5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSens4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSens3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSens2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSens1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPhoto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPower.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbOnTrip.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCarDevice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTelNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSpeed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPriem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkZones.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPlace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkKT.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMove.Properties)).BeginInit();
            this.xtraTabPage5.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            this.groupControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbShowAlerts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnAlertShowTime.Properties)).BeginInit();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sizeEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fontEdit1.Properties)).BeginInit();
            this.xtraTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl11)).BeginInit();
            this.groupControl11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtJBName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJBPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJBPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJBServ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl7)).BeginInit();
            this.groupControl7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbJabberOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbJabberDriver.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbJabberNotify.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJIDRedirect.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbUseJabber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbJabberRedirect.Properties)).BeginInit();
            this.xtraTabPage7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl10)).BeginInit();
            this.groupControl10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbMailNotify.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbMailOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbMailDriver.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl9)).BeginInit();
            this.groupControl9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailRedirectAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl8)).BeginInit();
            this.groupControl8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl6)).BeginInit();
            this.groupControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbConnectionType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSMTPServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbMailRedirect.Properties)).BeginInit();
            this.xtraTabPage8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbLoopPlay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSoundsEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSounds)).BeginInit();
            this.xtraTabPage9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoInitializeStrings.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReadTimeout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWriteTimeout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStopBits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDataBits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbParity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBaudRate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPinCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCOMPortName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbUseModem.Properties)).BeginInit();
            this.xtraTabPage10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbEnableSMSLog.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl13)).BeginInit();
            this.groupControl13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbSMSNotify.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnSMSTimeout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSMSOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSMSDriver.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl12)).BeginInit();
            this.groupControl12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSMSNumbers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSMSRedirect.Properties)).BeginInit();
            this.xtraTabPage11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbPhotoNotify.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPhotoFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl15)).BeginInit();
            this.groupControl15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbPhotoControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAlertsFontSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnAlertsWidth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnAlertsHeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorAlertsBackColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorAlertsForeColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAlertsPosition.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.panelControl3);
            this.layoutControl1.Controls.Add(this.panelControl2);
            this.layoutControl1.Controls.Add(this.panelControl1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(660, 478);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.btnHide);
            this.panelControl3.Controls.Add(this.btnSave);
            this.panelControl3.Location = new System.Drawing.Point(12, 433);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(636, 33);
            this.panelControl3.TabIndex = 6;
            // 
            // btnHide
            // 
            this.btnHide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHide.Location = new System.Drawing.Point(539, 5);
            this.btnHide.Name = "btnHide";
            this.btnHide.Size = new System.Drawing.Size(90, 23);
            this.btnHide.TabIndex = 1;
            this.btnHide.Text = "Закрыть";
            this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(443, 5);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 23);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Применить";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.xtraTabControl1);
            this.panelControl2.Location = new System.Drawing.Point(214, 12);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(434, 417);
            this.panelControl2.TabIndex = 5;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(2, 2);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(430, 413);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage6,
            this.xtraTabPage5,
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage4,
            this.xtraTabPage7,
            this.xtraTabPage8,
            this.xtraTabPage9,
            this.xtraTabPage10,
            this.xtraTabPage11});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.labelControl33);
            this.xtraTabPage1.Controls.Add(this.spnPreloadTime);
            this.xtraTabPage1.Controls.Add(this.labelControl25);
            this.xtraTabPage1.Controls.Add(this.spnIgnoreTime);
            this.xtraTabPage1.Controls.Add(this.labelControl8);
            this.xtraTabPage1.Controls.Add(this.btnDataFolder);
            this.xtraTabPage1.Controls.Add(this.chbGenerateNANotify);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(424, 385);
            this.xtraTabPage1.Text = "Общие";
            // 
            // labelControl33
            // 
            this.labelControl33.Location = new System.Drawing.Point(16, 76);
            this.labelControl33.Name = "labelControl33";
            this.labelControl33.Size = new System.Drawing.Size(142, 13);
            this.labelControl33.TabIndex = 6;
            this.labelControl33.Text = "Предзагрузка данных, мин:";
            // 
            // spnPreloadTime
            // 
            this.spnPreloadTime.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spnPreloadTime.Location = new System.Drawing.Point(193, 73);
            this.spnPreloadTime.Name = "spnPreloadTime";
            this.spnPreloadTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spnPreloadTime.Properties.Mask.EditMask = "n0";
            this.spnPreloadTime.Properties.MaxValue = new decimal(new int[] {
            240,
            0,
            0,
            0});
            this.spnPreloadTime.Size = new System.Drawing.Size(60, 20);
            this.spnPreloadTime.TabIndex = 5;
            // 
            // labelControl25
            // 
            this.labelControl25.Location = new System.Drawing.Point(16, 48);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Size = new System.Drawing.Size(171, 13);
            this.labelControl25.TabIndex = 4;
            this.labelControl25.Text = "Игнорировать данные старше, ч:";
            // 
            // spnIgnoreTime
            // 
            this.spnIgnoreTime.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spnIgnoreTime.Location = new System.Drawing.Point(193, 45);
            this.spnIgnoreTime.Name = "spnIgnoreTime";
            this.spnIgnoreTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spnIgnoreTime.Properties.Mask.EditMask = "n0";
            this.spnIgnoreTime.Size = new System.Drawing.Size(60, 20);
            this.spnIgnoreTime.TabIndex = 3;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(16, 109);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(91, 13);
            this.labelControl8.TabIndex = 2;
            this.labelControl8.Text = "Папка с данными:";
            // 
            // btnDataFolder
            // 
            this.btnDataFolder.Location = new System.Drawing.Point(113, 106);
            this.btnDataFolder.Name = "btnDataFolder";
            this.btnDataFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btnDataFolder.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.btnDataFolder.Size = new System.Drawing.Size(273, 20);
            this.btnDataFolder.TabIndex = 1;
            this.btnDataFolder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnDataFolder_ButtonClick);
            // 
            // chbGenerateNANotify
            // 
            this.chbGenerateNANotify.Location = new System.Drawing.Point(14, 16);
            this.chbGenerateNANotify.Name = "chbGenerateNANotify";
            this.chbGenerateNANotify.Properties.Caption = "Генерировать события при неопределенном предыдущем состоянии";
            this.chbGenerateNANotify.Size = new System.Drawing.Size(382, 19);
            this.chbGenerateNANotify.TabIndex = 0;
            // 
            // xtraTabPage6
            // 
            this.xtraTabPage6.Controls.Add(this.groupControl4);
            this.xtraTabPage6.Controls.Add(this.groupControl3);
            this.xtraTabPage6.Controls.Add(this.groupControl2);
            this.xtraTabPage6.Name = "xtraTabPage6";
            this.xtraTabPage6.Size = new System.Drawing.Size(424, 385);
            this.xtraTabPage6.Text = "Настройка отображаемых полей";
            // 
            // groupControl4
            // 
            this.groupControl4.Controls.Add(this.chkT8);
            this.groupControl4.Controls.Add(this.chkT7);
            this.groupControl4.Controls.Add(this.chkT6);
            this.groupControl4.Controls.Add(this.chkT5);
            this.groupControl4.Controls.Add(this.chkT4);
            this.groupControl4.Controls.Add(this.chkT3);
            this.groupControl4.Controls.Add(this.chkT2);
            this.groupControl4.Controls.Add(this.chkT1);
            this.groupControl4.Location = new System.Drawing.Point(213, 162);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(189, 218);
            this.groupControl4.TabIndex = 14;
            this.groupControl4.Text = "1Wire температуры";
            // 
            // chkT8
            // 
            this.chkT8.Location = new System.Drawing.Point(5, 193);
            this.chkT8.Name = "chkT8";
            this.chkT8.Properties.Caption = "Tемпература 8";
            this.chkT8.Size = new System.Drawing.Size(144, 19);
            this.chkT8.TabIndex = 13;
            this.chkT8.Tag = "21";
            this.chkT8.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkT7
            // 
            this.chkT7.Location = new System.Drawing.Point(5, 169);
            this.chkT7.Name = "chkT7";
            this.chkT7.Properties.Caption = "Tемпература 7";
            this.chkT7.Size = new System.Drawing.Size(144, 19);
            this.chkT7.TabIndex = 12;
            this.chkT7.Tag = "20";
            this.chkT7.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkT6
            // 
            this.chkT6.Location = new System.Drawing.Point(5, 145);
            this.chkT6.Name = "chkT6";
            this.chkT6.Properties.Caption = "Tемпература 6";
            this.chkT6.Size = new System.Drawing.Size(144, 19);
            this.chkT6.TabIndex = 11;
            this.chkT6.Tag = "19";
            this.chkT6.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkT5
            // 
            this.chkT5.Location = new System.Drawing.Point(5, 121);
            this.chkT5.Name = "chkT5";
            this.chkT5.Properties.Caption = "Tемпература 5";
            this.chkT5.Size = new System.Drawing.Size(144, 19);
            this.chkT5.TabIndex = 10;
            this.chkT5.Tag = "18";
            this.chkT5.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkT4
            // 
            this.chkT4.Location = new System.Drawing.Point(5, 97);
            this.chkT4.Name = "chkT4";
            this.chkT4.Properties.Caption = "Tемпература 4";
            this.chkT4.Size = new System.Drawing.Size(144, 19);
            this.chkT4.TabIndex = 9;
            this.chkT4.Tag = "17";
            this.chkT4.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkT3
            // 
            this.chkT3.Location = new System.Drawing.Point(5, 73);
            this.chkT3.Name = "chkT3";
            this.chkT3.Properties.Caption = "Tемпература 3";
            this.chkT3.Size = new System.Drawing.Size(144, 19);
            this.chkT3.TabIndex = 8;
            this.chkT3.Tag = "16";
            this.chkT3.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkT2
            // 
            this.chkT2.Location = new System.Drawing.Point(5, 49);
            this.chkT2.Name = "chkT2";
            this.chkT2.Properties.Caption = "Tемпература 2";
            this.chkT2.Size = new System.Drawing.Size(144, 19);
            this.chkT2.TabIndex = 7;
            this.chkT2.Tag = "15";
            this.chkT2.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkT1
            // 
            this.chkT1.Location = new System.Drawing.Point(5, 25);
            this.chkT1.Name = "chkT1";
            this.chkT1.Properties.Caption = "Tемпература 1";
            this.chkT1.Size = new System.Drawing.Size(144, 19);
            this.chkT1.TabIndex = 6;
            this.chkT1.Tag = "14";
            this.chkT1.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.chkSens8);
            this.groupControl3.Controls.Add(this.chkSens7);
            this.groupControl3.Controls.Add(this.chkSens6);
            this.groupControl3.Controls.Add(this.chkSens5);
            this.groupControl3.Controls.Add(this.chkSens4);
            this.groupControl3.Controls.Add(this.chkSens3);
            this.groupControl3.Controls.Add(this.chkSens2);
            this.groupControl3.Controls.Add(this.chkSens1);
            this.groupControl3.Location = new System.Drawing.Point(13, 162);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(194, 218);
            this.groupControl3.TabIndex = 12;
            this.groupControl3.Text = "Датчики";
            // 
            // chkSens8
            // 
            this.chkSens8.Location = new System.Drawing.Point(5, 193);
            this.chkSens8.Name = "chkSens8";
            this.chkSens8.Properties.Caption = "Датчик 8";
            this.chkSens8.Size = new System.Drawing.Size(144, 19);
            this.chkSens8.TabIndex = 13;
            this.chkSens8.Tag = "13";
            this.chkSens8.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkSens7
            // 
            this.chkSens7.Location = new System.Drawing.Point(5, 169);
            this.chkSens7.Name = "chkSens7";
            this.chkSens7.Properties.Caption = "Датчик 7";
            this.chkSens7.Size = new System.Drawing.Size(144, 19);
            this.chkSens7.TabIndex = 12;
            this.chkSens7.Tag = "12";
            this.chkSens7.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkSens6
            // 
            this.chkSens6.Location = new System.Drawing.Point(5, 145);
            this.chkSens6.Name = "chkSens6";
            this.chkSens6.Properties.Caption = "Датчик 6";
            this.chkSens6.Size = new System.Drawing.Size(144, 19);
            this.chkSens6.TabIndex = 11;
            this.chkSens6.Tag = "11";
            this.chkSens6.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkSens5
            // 
            this.chkSens5.Location = new System.Drawing.Point(5, 121);
            this.chkSens5.Name = "chkSens5";
            this.chkSens5.Properties.Caption = "Датчик 5";
            this.chkSens5.Size = new System.Drawing.Size(144, 19);
            this.chkSens5.TabIndex = 10;
            this.chkSens5.Tag = "10";
            this.chkSens5.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkSens4
            // 
            this.chkSens4.Location = new System.Drawing.Point(5, 97);
            this.chkSens4.Name = "chkSens4";
            this.chkSens4.Properties.Caption = "Датчик 4";
            this.chkSens4.Size = new System.Drawing.Size(144, 19);
            this.chkSens4.TabIndex = 9;
            this.chkSens4.Tag = "9";
            this.chkSens4.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkSens3
            // 
            this.chkSens3.Location = new System.Drawing.Point(5, 73);
            this.chkSens3.Name = "chkSens3";
            this.chkSens3.Properties.Caption = "Датчик 3";
            this.chkSens3.Size = new System.Drawing.Size(144, 19);
            this.chkSens3.TabIndex = 8;
            this.chkSens3.Tag = "8";
            this.chkSens3.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkSens2
            // 
            this.chkSens2.Location = new System.Drawing.Point(5, 49);
            this.chkSens2.Name = "chkSens2";
            this.chkSens2.Properties.Caption = "Датчик 2";
            this.chkSens2.Size = new System.Drawing.Size(144, 19);
            this.chkSens2.TabIndex = 7;
            this.chkSens2.Tag = "7";
            this.chkSens2.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkSens1
            // 
            this.chkSens1.Location = new System.Drawing.Point(5, 25);
            this.chkSens1.Name = "chkSens1";
            this.chkSens1.Properties.Caption = "Датчик 1";
            this.chkSens1.Size = new System.Drawing.Size(144, 19);
            this.chkSens1.TabIndex = 6;
            this.chkSens1.Tag = "6";
            this.chkSens1.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.chkPhoto);
            this.groupControl2.Controls.Add(this.chkPower);
            this.groupControl2.Controls.Add(this.chbOnTrip);
            this.groupControl2.Controls.Add(this.chkRing);
            this.groupControl2.Controls.Add(this.chkCarDevice);
            this.groupControl2.Controls.Add(this.chkTelNum);
            this.groupControl2.Controls.Add(this.chkSpeed);
            this.groupControl2.Controls.Add(this.chkPriem);
            this.groupControl2.Controls.Add(this.chkZones);
            this.groupControl2.Controls.Add(this.chkPlace);
            this.groupControl2.Controls.Add(this.chkKT);
            this.groupControl2.Controls.Add(this.chkMove);
            this.groupControl2.Location = new System.Drawing.Point(13, 13);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(389, 143);
            this.groupControl2.TabIndex = 6;
            this.groupControl2.Text = "Основные";
            // 
            // chkPhoto
            // 
            this.chkPhoto.Location = new System.Drawing.Point(205, 119);
            this.chkPhoto.Name = "chkPhoto";
            this.chkPhoto.Properties.Caption = "Фотоснимок";
            this.chkPhoto.Size = new System.Drawing.Size(144, 19);
            this.chkPhoto.TabIndex = 12;
            this.chkPhoto.Tag = "31";
            this.chkPhoto.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkPower
            // 
            this.chkPower.Location = new System.Drawing.Point(5, 100);
            this.chkPower.Name = "chkPower";
            this.chkPower.Properties.Caption = "Питание";
            this.chkPower.Size = new System.Drawing.Size(144, 19);
            this.chkPower.TabIndex = 5;
            this.chkPower.Tag = "25";
            this.chkPower.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chbOnTrip
            // 
            this.chbOnTrip.Location = new System.Drawing.Point(205, 100);
            this.chbOnTrip.Name = "chbOnTrip";
            this.chbOnTrip.Properties.Caption = "Рейс (поставлен/снят)";
            this.chbOnTrip.Size = new System.Drawing.Size(144, 19);
            this.chbOnTrip.TabIndex = 11;
            this.chbOnTrip.Tag = "30";
            this.chbOnTrip.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkRing
            // 
            this.chkRing.Location = new System.Drawing.Point(5, 119);
            this.chkRing.Name = "chkRing";
            this.chkRing.Properties.Caption = "Звонок";
            this.chkRing.Size = new System.Drawing.Size(144, 19);
            this.chkRing.TabIndex = 6;
            this.chkRing.Tag = "29";
            this.chkRing.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkCarDevice
            // 
            this.chkCarDevice.Location = new System.Drawing.Point(5, 24);
            this.chkCarDevice.Name = "chkCarDevice";
            this.chkCarDevice.Properties.Caption = "Номер прибора";
            this.chkCarDevice.Size = new System.Drawing.Size(144, 19);
            this.chkCarDevice.TabIndex = 1;
            this.chkCarDevice.Tag = "27";
            this.chkCarDevice.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkTelNum
            // 
            this.chkTelNum.Location = new System.Drawing.Point(205, 24);
            this.chkTelNum.Name = "chkTelNum";
            this.chkTelNum.Properties.Caption = "Номер телефона";
            this.chkTelNum.Size = new System.Drawing.Size(144, 19);
            this.chkTelNum.TabIndex = 7;
            this.chkTelNum.Tag = "28";
            this.chkTelNum.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkSpeed
            // 
            this.chkSpeed.Location = new System.Drawing.Point(205, 81);
            this.chkSpeed.Name = "chkSpeed";
            this.chkSpeed.Properties.Caption = "Скорость";
            this.chkSpeed.Size = new System.Drawing.Size(144, 19);
            this.chkSpeed.TabIndex = 10;
            this.chkSpeed.Tag = "5";
            this.chkSpeed.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkPriem
            // 
            this.chkPriem.Location = new System.Drawing.Point(5, 43);
            this.chkPriem.Name = "chkPriem";
            this.chkPriem.Properties.Caption = "Прием";
            this.chkPriem.Size = new System.Drawing.Size(144, 19);
            this.chkPriem.TabIndex = 2;
            this.chkPriem.Tag = "0";
            this.chkPriem.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkZones
            // 
            this.chkZones.Location = new System.Drawing.Point(205, 62);
            this.chkZones.Name = "chkZones";
            this.chkZones.Properties.Caption = "Геозоны";
            this.chkZones.Size = new System.Drawing.Size(144, 19);
            this.chkZones.TabIndex = 9;
            this.chkZones.Tag = "4";
            this.chkZones.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkPlace
            // 
            this.chkPlace.Location = new System.Drawing.Point(5, 62);
            this.chkPlace.Name = "chkPlace";
            this.chkPlace.Properties.Caption = "Местоположение";
            this.chkPlace.Size = new System.Drawing.Size(144, 19);
            this.chkPlace.TabIndex = 3;
            this.chkPlace.Tag = "1";
            this.chkPlace.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkKT
            // 
            this.chkKT.Location = new System.Drawing.Point(205, 43);
            this.chkKT.Name = "chkKT";
            this.chkKT.Properties.Caption = "Контрольные точки";
            this.chkKT.Size = new System.Drawing.Size(144, 19);
            this.chkKT.TabIndex = 8;
            this.chkKT.Tag = "3";
            this.chkKT.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // chkMove
            // 
            this.chkMove.Location = new System.Drawing.Point(5, 81);
            this.chkMove.Name = "chkMove";
            this.chkMove.Properties.Caption = "Движение/остановка";
            this.chkMove.Size = new System.Drawing.Size(144, 19);
            this.chkMove.TabIndex = 4;
            this.chkMove.Tag = "2";
            this.chkMove.CheckedChanged += new System.EventHandler(this.checkEdit_CheckedChanged);
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Controls.Add(this.btnClearCarList);
            this.xtraTabPage5.Controls.Add(this.btnLoadFromAG);
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Size = new System.Drawing.Size(424, 385);
            this.xtraTabPage5.Text = "Список транспорта";
            // 
            // btnClearCarList
            // 
            this.btnClearCarList.Location = new System.Drawing.Point(21, 69);
            this.btnClearCarList.Name = "btnClearCarList";
            this.btnClearCarList.Size = new System.Drawing.Size(104, 23);
            this.btnClearCarList.TabIndex = 1;
            this.btnClearCarList.Text = "Очистить список";
            this.btnClearCarList.Click += new System.EventHandler(this.btnClearCarList_Click);
            // 
            // btnLoadFromAG
            // 
            this.btnLoadFromAG.Location = new System.Drawing.Point(21, 27);
            this.btnLoadFromAG.Name = "btnLoadFromAG";
            this.btnLoadFromAG.Size = new System.Drawing.Size(222, 23);
            this.btnLoadFromAG.TabIndex = 0;
            this.btnLoadFromAG.Text = "Загрузить из программы \"АвтоГРАФа\"";
            this.btnLoadFromAG.Click += new System.EventHandler(this.btnLoadFromAG_Click);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.groupControl5);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(424, 385);
            this.xtraTabPage2.Text = "Настройка оповещений";
            // 
            // groupControl5
            // 
            this.groupControl5.Controls.Add(this.cmbAlertsPosition);
            this.groupControl5.Controls.Add(this.labelControl40);
            this.groupControl5.Controls.Add(this.colorAlertsForeColor);
            this.groupControl5.Controls.Add(this.labelControl39);
            this.groupControl5.Controls.Add(this.colorAlertsBackColor);
            this.groupControl5.Controls.Add(this.labelControl38);
            this.groupControl5.Controls.Add(this.labelControl37);
            this.groupControl5.Controls.Add(this.labelControl36);
            this.groupControl5.Controls.Add(this.labelControl35);
            this.groupControl5.Controls.Add(this.spnAlertsHeight);
            this.groupControl5.Controls.Add(this.spnAlertsWidth);
            this.groupControl5.Controls.Add(this.cmbAlertsFontSize);
            this.groupControl5.Controls.Add(this.labelControl34);
            this.groupControl5.Controls.Add(this.chbShowAlerts);
            this.groupControl5.Controls.Add(this.spnAlertShowTime);
            this.groupControl5.Controls.Add(this.lblAlertShowTime);
            this.groupControl5.Location = new System.Drawing.Point(8, 9);
            this.groupControl5.Name = "groupControl5";
            this.groupControl5.Size = new System.Drawing.Size(403, 364);
            this.groupControl5.TabIndex = 4;
            this.groupControl5.Text = "Всплывающие сообщения";
            // 
            // chbShowAlerts
            // 
            this.chbShowAlerts.Location = new System.Drawing.Point(8, 28);
            this.chbShowAlerts.Name = "chbShowAlerts";
            this.chbShowAlerts.Properties.Caption = "Показывать всплывающие сообщения";
            this.chbShowAlerts.Size = new System.Drawing.Size(224, 19);
            this.chbShowAlerts.TabIndex = 0;
            this.chbShowAlerts.CheckedChanged += new System.EventHandler(this.chbShowAlerts_CheckedChanged);
            // 
            // spnAlertShowTime
            // 
            this.spnAlertShowTime.EditValue = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.spnAlertShowTime.Location = new System.Drawing.Point(108, 50);
            this.spnAlertShowTime.Name = "spnAlertShowTime";
            this.spnAlertShowTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spnAlertShowTime.Properties.Mask.EditMask = "n0";
            this.spnAlertShowTime.Properties.MaxLength = 6;
            this.spnAlertShowTime.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.spnAlertShowTime.Size = new System.Drawing.Size(78, 20);
            this.spnAlertShowTime.TabIndex = 1;
            // 
            // lblAlertShowTime
            // 
            this.lblAlertShowTime.Location = new System.Drawing.Point(10, 53);
            this.lblAlertShowTime.Name = "lblAlertShowTime";
            this.lblAlertShowTime.Size = new System.Drawing.Size(92, 13);
            this.lblAlertShowTime.TabIndex = 2;
            this.lblAlertShowTime.Text = "Время показа, сек";
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.groupControl1);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(424, 385);
            this.xtraTabPage3.Text = "Сообщения";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.sizeEdit1);
            this.groupControl1.Controls.Add(this.fontEdit1);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Location = new System.Drawing.Point(13, 12);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(190, 129);
            this.groupControl1.TabIndex = 4;
            this.groupControl1.Text = "Сво-ва текста сообщений";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 28);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(40, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Шрифт:";
            // 
            // sizeEdit1
            // 
            this.sizeEdit1.Location = new System.Drawing.Point(6, 97);
            this.sizeEdit1.Name = "sizeEdit1";
            this.sizeEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sizeEdit1.Properties.Items.AddRange(new object[] {
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18"});
            this.sizeEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.sizeEdit1.Size = new System.Drawing.Size(179, 20);
            this.sizeEdit1.TabIndex = 3;
            // 
            // fontEdit1
            // 
            this.fontEdit1.Location = new System.Drawing.Point(5, 47);
            this.fontEdit1.Name = "fontEdit1";
            this.fontEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.fontEdit1.Size = new System.Drawing.Size(180, 20);
            this.fontEdit1.TabIndex = 0;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(6, 78);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(82, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Размер шрифта:";
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Controls.Add(this.groupControl11);
            this.xtraTabPage4.Controls.Add(this.groupControl7);
            this.xtraTabPage4.Controls.Add(this.chbUseJabber);
            this.xtraTabPage4.Controls.Add(this.chbJabberRedirect);
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Size = new System.Drawing.Size(424, 385);
            this.xtraTabPage4.Text = "Jabber-сервер";
            // 
            // groupControl11
            // 
            this.groupControl11.Controls.Add(this.txtJBName);
            this.groupControl11.Controls.Add(this.labelControl3);
            this.groupControl11.Controls.Add(this.txtJBPassword);
            this.groupControl11.Controls.Add(this.labelControl4);
            this.groupControl11.Controls.Add(this.txtJID);
            this.groupControl11.Controls.Add(this.labelControl5);
            this.groupControl11.Controls.Add(this.txtJBPort);
            this.groupControl11.Controls.Add(this.labelControl6);
            this.groupControl11.Controls.Add(this.txtJBServ);
            this.groupControl11.Controls.Add(this.labelControl7);
            this.groupControl11.Location = new System.Drawing.Point(8, 42);
            this.groupControl11.Name = "groupControl11";
            this.groupControl11.Size = new System.Drawing.Size(403, 178);
            this.groupControl11.TabIndex = 9;
            this.groupControl11.Text = "Настройки";
            // 
            // txtJBName
            // 
            this.txtJBName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtJBName.Location = new System.Drawing.Point(117, 149);
            this.txtJBName.Name = "txtJBName";
            this.txtJBName.Size = new System.Drawing.Size(277, 20);
            this.txtJBName.TabIndex = 9;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(10, 28);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(76, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Jabber-сервер:";
            // 
            // txtJBPassword
            // 
            this.txtJBPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtJBPassword.Location = new System.Drawing.Point(117, 118);
            this.txtJBPassword.Name = "txtJBPassword";
            this.txtJBPassword.Properties.PasswordChar = '*';
            this.txtJBPassword.Size = new System.Drawing.Size(277, 20);
            this.txtJBPassword.TabIndex = 8;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(10, 90);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(97, 13);
            this.labelControl4.TabIndex = 1;
            this.labelControl4.Text = "Имя пользователя:";
            // 
            // txtJID
            // 
            this.txtJID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtJID.Location = new System.Drawing.Point(117, 87);
            this.txtJID.Name = "txtJID";
            this.txtJID.Size = new System.Drawing.Size(277, 20);
            this.txtJID.TabIndex = 7;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(10, 59);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(29, 13);
            this.labelControl5.TabIndex = 2;
            this.labelControl5.Text = "Порт:";
            // 
            // txtJBPort
            // 
            this.txtJBPort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtJBPort.Location = new System.Drawing.Point(117, 56);
            this.txtJBPort.Name = "txtJBPort";
            this.txtJBPort.Size = new System.Drawing.Size(277, 20);
            this.txtJBPort.TabIndex = 6;
            this.txtJBPort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtJBPort_KeyDown);
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(10, 121);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(41, 13);
            this.labelControl6.TabIndex = 3;
            this.labelControl6.Text = "Пароль:";
            // 
            // txtJBServ
            // 
            this.txtJBServ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtJBServ.Location = new System.Drawing.Point(117, 25);
            this.txtJBServ.Name = "txtJBServ";
            this.txtJBServ.Size = new System.Drawing.Size(277, 20);
            this.txtJBServ.TabIndex = 5;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(10, 152);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(101, 13);
            this.labelControl7.TabIndex = 4;
            this.labelControl7.Text = "Отображаемое имя:";
            // 
            // groupControl7
            // 
            this.groupControl7.Controls.Add(this.chbJabberOperator);
            this.groupControl7.Controls.Add(this.chbJabberDriver);
            this.groupControl7.Controls.Add(this.chbJabberNotify);
            this.groupControl7.Controls.Add(this.labelControl10);
            this.groupControl7.Controls.Add(this.txtJIDRedirect);
            this.groupControl7.Location = new System.Drawing.Point(8, 251);
            this.groupControl7.Name = "groupControl7";
            this.groupControl7.Size = new System.Drawing.Size(403, 126);
            this.groupControl7.TabIndex = 10;
            this.groupControl7.Text = "Оповещения через Jabber";
            // 
            // chbJabberOperator
            // 
            this.chbJabberOperator.Location = new System.Drawing.Point(5, 95);
            this.chbJabberOperator.Name = "chbJabberOperator";
            this.chbJabberOperator.Properties.Caption = "Оповещать о сообщениях от оператора";
            this.chbJabberOperator.Size = new System.Drawing.Size(389, 19);
            this.chbJabberOperator.TabIndex = 8;
            // 
            // chbJabberDriver
            // 
            this.chbJabberDriver.Location = new System.Drawing.Point(5, 75);
            this.chbJabberDriver.Name = "chbJabberDriver";
            this.chbJabberDriver.Properties.Caption = "Оповещать о сообщениях от водителя";
            this.chbJabberDriver.Size = new System.Drawing.Size(389, 19);
            this.chbJabberDriver.TabIndex = 7;
            // 
            // chbJabberNotify
            // 
            this.chbJabberNotify.Location = new System.Drawing.Point(5, 55);
            this.chbJabberNotify.Name = "chbJabberNotify";
            this.chbJabberNotify.Properties.Caption = "Оповещать о событиях";
            this.chbJabberNotify.Size = new System.Drawing.Size(389, 19);
            this.chbJabberNotify.TabIndex = 6;
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(10, 32);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(92, 13);
            this.labelControl10.TabIndex = 5;
            this.labelControl10.Text = "Логин пересылки:";
            // 
            // txtJIDRedirect
            // 
            this.txtJIDRedirect.Location = new System.Drawing.Point(117, 29);
            this.txtJIDRedirect.Name = "txtJIDRedirect";
            this.txtJIDRedirect.Size = new System.Drawing.Size(277, 20);
            this.txtJIDRedirect.TabIndex = 4;
            // 
            // chbUseJabber
            // 
            this.chbUseJabber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.chbUseJabber.Location = new System.Drawing.Point(6, 17);
            this.chbUseJabber.Name = "chbUseJabber";
            this.chbUseJabber.Properties.Caption = "Использовать Jabber-сервер для приема и передачи сообщений";
            this.chbUseJabber.Size = new System.Drawing.Size(401, 19);
            this.chbUseJabber.TabIndex = 0;
            this.chbUseJabber.CheckedChanged += new System.EventHandler(this.chbUseJabber_CheckedChanged);
            // 
            // chbJabberRedirect
            // 
            this.chbJabberRedirect.Location = new System.Drawing.Point(6, 226);
            this.chbJabberRedirect.Name = "chbJabberRedirect";
            this.chbJabberRedirect.Properties.Caption = "Оповещать через Jabber";
            this.chbJabberRedirect.Size = new System.Drawing.Size(396, 19);
            this.chbJabberRedirect.TabIndex = 3;
            this.chbJabberRedirect.CheckedChanged += new System.EventHandler(this.chbJabberRedirect_CheckedChanged);
            // 
            // xtraTabPage7
            // 
            this.xtraTabPage7.Controls.Add(this.groupControl10);
            this.xtraTabPage7.Controls.Add(this.groupControl9);
            this.xtraTabPage7.Controls.Add(this.groupControl8);
            this.xtraTabPage7.Controls.Add(this.groupControl6);
            this.xtraTabPage7.Controls.Add(this.chbMailRedirect);
            this.xtraTabPage7.Name = "xtraTabPage7";
            this.xtraTabPage7.Size = new System.Drawing.Size(424, 385);
            this.xtraTabPage7.Text = "Отправка сообщений через E-mail";
            // 
            // groupControl10
            // 
            this.groupControl10.Controls.Add(this.chbMailNotify);
            this.groupControl10.Controls.Add(this.chbMailOperator);
            this.groupControl10.Controls.Add(this.chbMailDriver);
            this.groupControl10.Location = new System.Drawing.Point(8, 279);
            this.groupControl10.Name = "groupControl10";
            this.groupControl10.Size = new System.Drawing.Size(403, 98);
            this.groupControl10.TabIndex = 17;
            this.groupControl10.Text = "Настройки оповещений";
            // 
            // chbMailNotify
            // 
            this.chbMailNotify.EditValue = true;
            this.chbMailNotify.Location = new System.Drawing.Point(8, 26);
            this.chbMailNotify.Name = "chbMailNotify";
            this.chbMailNotify.Properties.Caption = "Оповещать о событиях";
            this.chbMailNotify.Size = new System.Drawing.Size(390, 19);
            this.chbMailNotify.TabIndex = 6;
            // 
            // chbMailOperator
            // 
            this.chbMailOperator.Location = new System.Drawing.Point(8, 66);
            this.chbMailOperator.Name = "chbMailOperator";
            this.chbMailOperator.Properties.Caption = "Оповещать о сообщениях от оператора";
            this.chbMailOperator.Size = new System.Drawing.Size(390, 19);
            this.chbMailOperator.TabIndex = 8;
            // 
            // chbMailDriver
            // 
            this.chbMailDriver.Location = new System.Drawing.Point(8, 46);
            this.chbMailDriver.Name = "chbMailDriver";
            this.chbMailDriver.Properties.Caption = "Оповещать о сообщениях от водителя";
            this.chbMailDriver.Size = new System.Drawing.Size(390, 19);
            this.chbMailDriver.TabIndex = 7;
            // 
            // groupControl9
            // 
            this.groupControl9.Controls.Add(this.labelControl15);
            this.groupControl9.Controls.Add(this.txtMailRedirectAddress);
            this.groupControl9.Location = new System.Drawing.Point(8, 218);
            this.groupControl9.Name = "groupControl9";
            this.groupControl9.Size = new System.Drawing.Size(403, 55);
            this.groupControl9.TabIndex = 17;
            this.groupControl9.Text = "E-mail адрес отправки:";
            // 
            // labelControl15
            // 
            this.labelControl15.Location = new System.Drawing.Point(10, 29);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(35, 13);
            this.labelControl15.TabIndex = 10;
            this.labelControl15.Text = "Адрес:";
            // 
            // txtMailRedirectAddress
            // 
            this.txtMailRedirectAddress.Location = new System.Drawing.Point(121, 26);
            this.txtMailRedirectAddress.Name = "txtMailRedirectAddress";
            this.txtMailRedirectAddress.Size = new System.Drawing.Size(277, 20);
            this.txtMailRedirectAddress.TabIndex = 9;
            // 
            // groupControl8
            // 
            this.groupControl8.Controls.Add(this.labelControl14);
            this.groupControl8.Controls.Add(this.txtMailPassword);
            this.groupControl8.Controls.Add(this.labelControl16);
            this.groupControl8.Controls.Add(this.txtMailAddress);
            this.groupControl8.Location = new System.Drawing.Point(8, 126);
            this.groupControl8.Name = "groupControl8";
            this.groupControl8.Size = new System.Drawing.Size(403, 86);
            this.groupControl8.TabIndex = 16;
            this.groupControl8.Text = "Настройки авторизации";
            // 
            // labelControl14
            // 
            this.labelControl14.Location = new System.Drawing.Point(10, 59);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(41, 13);
            this.labelControl14.TabIndex = 12;
            this.labelControl14.Text = "Пароль:";
            // 
            // txtMailPassword
            // 
            this.txtMailPassword.Location = new System.Drawing.Point(121, 56);
            this.txtMailPassword.Name = "txtMailPassword";
            this.txtMailPassword.Properties.PasswordChar = '*';
            this.txtMailPassword.Size = new System.Drawing.Size(277, 20);
            this.txtMailPassword.TabIndex = 11;
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(10, 29);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(106, 13);
            this.labelControl16.TabIndex = 10;
            this.labelControl16.Text = "E-mail пользователя:";
            // 
            // txtMailAddress
            // 
            this.txtMailAddress.Location = new System.Drawing.Point(121, 26);
            this.txtMailAddress.Name = "txtMailAddress";
            this.txtMailAddress.Size = new System.Drawing.Size(277, 20);
            this.txtMailAddress.TabIndex = 9;
            // 
            // groupControl6
            // 
            this.groupControl6.Controls.Add(this.cmbConnectionType);
            this.groupControl6.Controls.Add(this.labelControl13);
            this.groupControl6.Controls.Add(this.labelControl12);
            this.groupControl6.Controls.Add(this.txtMailPort);
            this.groupControl6.Controls.Add(this.labelControl11);
            this.groupControl6.Controls.Add(this.txtSMTPServer);
            this.groupControl6.Location = new System.Drawing.Point(8, 38);
            this.groupControl6.Name = "groupControl6";
            this.groupControl6.Size = new System.Drawing.Size(403, 82);
            this.groupControl6.TabIndex = 6;
            this.groupControl6.Text = "Настройки SMTP-сервера";
            // 
            // cmbConnectionType
            // 
            this.cmbConnectionType.EditValue = "Обычное";
            this.cmbConnectionType.Location = new System.Drawing.Point(121, 54);
            this.cmbConnectionType.Name = "cmbConnectionType";
            this.cmbConnectionType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbConnectionType.Properties.Items.AddRange(new object[] {
            "Обычное",
            "SSL"});
            this.cmbConnectionType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbConnectionType.Size = new System.Drawing.Size(142, 20);
            this.cmbConnectionType.TabIndex = 15;
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(10, 57);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(85, 13);
            this.labelControl13.TabIndex = 14;
            this.labelControl13.Text = "Тип соединения:";
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(296, 57);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(29, 13);
            this.labelControl12.TabIndex = 12;
            this.labelControl12.Text = "Порт:";
            // 
            // txtMailPort
            // 
            this.txtMailPort.Location = new System.Drawing.Point(331, 54);
            this.txtMailPort.Name = "txtMailPort";
            this.txtMailPort.Properties.EditFormat.FormatString = "n0";
            this.txtMailPort.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtMailPort.Size = new System.Drawing.Size(67, 20);
            this.txtMailPort.TabIndex = 11;
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(10, 29);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(69, 13);
            this.labelControl11.TabIndex = 10;
            this.labelControl11.Text = "SMTP-сервер:";
            // 
            // txtSMTPServer
            // 
            this.txtSMTPServer.Location = new System.Drawing.Point(121, 26);
            this.txtSMTPServer.Name = "txtSMTPServer";
            this.txtSMTPServer.Size = new System.Drawing.Size(277, 20);
            this.txtSMTPServer.TabIndex = 9;
            // 
            // chbMailRedirect
            // 
            this.chbMailRedirect.Location = new System.Drawing.Point(6, 13);
            this.chbMailRedirect.Name = "chbMailRedirect";
            this.chbMailRedirect.Properties.Caption = "Отправлять события через E-mail";
            this.chbMailRedirect.Size = new System.Drawing.Size(390, 19);
            this.chbMailRedirect.TabIndex = 3;
            this.chbMailRedirect.CheckedChanged += new System.EventHandler(this.chbMailRedirect_CheckedChanged);
            // 
            // xtraTabPage8
            // 
            this.xtraTabPage8.Controls.Add(this.btnDown);
            this.xtraTabPage8.Controls.Add(this.btnUp);
            this.xtraTabPage8.Controls.Add(this.chbLoopPlay);
            this.xtraTabPage8.Controls.Add(this.chbSoundsEnabled);
            this.xtraTabPage8.Controls.Add(this.btnPlaySound);
            this.xtraTabPage8.Controls.Add(this.gridControl1);
            this.xtraTabPage8.Name = "xtraTabPage8";
            this.xtraTabPage8.Size = new System.Drawing.Size(424, 385);
            this.xtraTabPage8.Text = "Звуки";
            // 
            // btnDown
            // 
            this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
            this.btnDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnDown.Location = new System.Drawing.Point(376, 213);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(31, 23);
            this.btnDown.TabIndex = 5;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
            this.btnUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnUp.Location = new System.Drawing.Point(377, 175);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(31, 23);
            this.btnUp.TabIndex = 4;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // chbLoopPlay
            // 
            this.chbLoopPlay.Location = new System.Drawing.Point(3, 37);
            this.chbLoopPlay.Name = "chbLoopPlay";
            this.chbLoopPlay.Properties.Caption = "Цикличное воспроизведение";
            this.chbLoopPlay.Size = new System.Drawing.Size(178, 19);
            this.chbLoopPlay.TabIndex = 3;
            // 
            // chbSoundsEnabled
            // 
            this.chbSoundsEnabled.Location = new System.Drawing.Point(3, 12);
            this.chbSoundsEnabled.Name = "chbSoundsEnabled";
            this.chbSoundsEnabled.Properties.Caption = "Включить звуковое оповещение";
            this.chbSoundsEnabled.Size = new System.Drawing.Size(200, 19);
            this.chbSoundsEnabled.TabIndex = 2;
            this.chbSoundsEnabled.CheckedChanged += new System.EventHandler(this.chbSoundsEnabled_CheckedChanged);
            // 
            // btnPlaySound
            // 
            this.btnPlaySound.Image = ((System.Drawing.Image)(resources.GetObject("btnPlaySound.Image")));
            this.btnPlaySound.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnPlaySound.Location = new System.Drawing.Point(377, 62);
            this.btnPlaySound.Name = "btnPlaySound";
            this.btnPlaySound.Size = new System.Drawing.Size(31, 23);
            this.btnPlaySound.TabIndex = 1;
            this.btnPlaySound.Click += new System.EventHandler(this.btnPlaySound_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.Location = new System.Drawing.Point(5, 62);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSounds});
            this.gridControl1.Size = new System.Drawing.Size(368, 315);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colpriority,
            this.colNotify,
            this.colSound,
            this.colType});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsDetail.AllowZoomDetail = false;
            this.gridView1.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colpriority, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colpriority
            // 
            this.colpriority.Caption = "Приоритет";
            this.colpriority.FieldName = "priority";
            this.colpriority.Name = "colpriority";
            this.colpriority.OptionsColumn.AllowEdit = false;
            this.colpriority.OptionsColumn.AllowMove = false;
            this.colpriority.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colpriority.OptionsColumn.ShowInCustomizationForm = false;
            this.colpriority.OptionsFilter.AllowAutoFilter = false;
            this.colpriority.OptionsFilter.AllowFilter = false;
            this.colpriority.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colpriority.Visible = true;
            this.colpriority.VisibleIndex = 0;
            this.colpriority.Width = 79;
            // 
            // colNotify
            // 
            this.colNotify.Caption = "Сработка события";
            this.colNotify.FieldName = "NotifyName";
            this.colNotify.Name = "colNotify";
            this.colNotify.OptionsColumn.AllowEdit = false;
            this.colNotify.OptionsColumn.AllowMove = false;
            this.colNotify.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colNotify.OptionsColumn.ShowInCustomizationForm = false;
            this.colNotify.OptionsFilter.AllowAutoFilter = false;
            this.colNotify.OptionsFilter.AllowFilter = false;
            this.colNotify.Visible = true;
            this.colNotify.VisibleIndex = 1;
            this.colNotify.Width = 123;
            // 
            // colSound
            // 
            this.colSound.Caption = "Звуковой файл";
            this.colSound.ColumnEdit = this.repositoryItemSounds;
            this.colSound.FieldName = "SoundFileName";
            this.colSound.Name = "colSound";
            this.colSound.OptionsColumn.AllowMove = false;
            this.colSound.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colSound.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colSound.Visible = true;
            this.colSound.VisibleIndex = 2;
            this.colSound.Width = 162;
            // 
            // repositoryItemSounds
            // 
            this.repositoryItemSounds.AutoHeight = false;
            this.repositoryItemSounds.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 16, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("repositoryItemSounds.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true)});
            this.repositoryItemSounds.Name = "repositoryItemSounds";
            this.repositoryItemSounds.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.repositoryItemSounds.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemSounds_ButtonClick);
            // 
            // colType
            // 
            this.colType.FieldName = "type";
            this.colType.Name = "colType";
            this.colType.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // xtraTabPage9
            // 
            this.xtraTabPage9.Controls.Add(this.simpleButton1);
            this.xtraTabPage9.Controls.Add(this.panelControl4);
            this.xtraTabPage9.Controls.Add(this.chbUseModem);
            this.xtraTabPage9.Name = "xtraTabPage9";
            this.xtraTabPage9.Size = new System.Drawing.Size(424, 385);
            this.xtraTabPage9.Text = "Настройки модема";
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(303, 5);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(104, 23);
            this.simpleButton1.TabIndex = 4;
            this.simpleButton1.Text = "По умолчанию";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.memoInitializeStrings);
            this.panelControl4.Controls.Add(this.labelControl24);
            this.panelControl4.Controls.Add(this.txtReadTimeout);
            this.panelControl4.Controls.Add(this.labelControl23);
            this.panelControl4.Controls.Add(this.txtWriteTimeout);
            this.panelControl4.Controls.Add(this.labelControl22);
            this.panelControl4.Controls.Add(this.cmbStopBits);
            this.panelControl4.Controls.Add(this.labelControl21);
            this.panelControl4.Controls.Add(this.txtDataBits);
            this.panelControl4.Controls.Add(this.labelControl20);
            this.panelControl4.Controls.Add(this.cmbParity);
            this.panelControl4.Controls.Add(this.labelControl19);
            this.panelControl4.Controls.Add(this.txtBaudRate);
            this.panelControl4.Controls.Add(this.labelControl18);
            this.panelControl4.Controls.Add(this.txtPinCode);
            this.panelControl4.Controls.Add(this.labelControl17);
            this.panelControl4.Controls.Add(this.labelControl9);
            this.panelControl4.Controls.Add(this.txtCOMPortName);
            this.panelControl4.Location = new System.Drawing.Point(3, 32);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(409, 346);
            this.panelControl4.TabIndex = 3;
            // 
            // memoInitializeStrings
            // 
            this.memoInitializeStrings.Location = new System.Drawing.Point(196, 258);
            this.memoInitializeStrings.Name = "memoInitializeStrings";
            this.memoInitializeStrings.Size = new System.Drawing.Size(208, 83);
            this.memoInitializeStrings.TabIndex = 20;
            // 
            // labelControl24
            // 
            this.labelControl24.Location = new System.Drawing.Point(10, 256);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(172, 26);
            this.labelControl24.TabIndex = 19;
            this.labelControl24.Text = "Команды инициализации модема:\r\n(каждая команда с новой строки)";
            // 
            // txtReadTimeout
            // 
            this.txtReadTimeout.Location = new System.Drawing.Point(196, 224);
            this.txtReadTimeout.Name = "txtReadTimeout";
            this.txtReadTimeout.Size = new System.Drawing.Size(208, 20);
            this.txtReadTimeout.TabIndex = 18;
            // 
            // labelControl23
            // 
            this.labelControl23.Location = new System.Drawing.Point(10, 227);
            this.labelControl23.Name = "labelControl23";
            this.labelControl23.Size = new System.Drawing.Size(103, 13);
            this.labelControl23.TabIndex = 17;
            this.labelControl23.Text = "Таймаут чтения, мс:";
            // 
            // txtWriteTimeout
            // 
            this.txtWriteTimeout.Location = new System.Drawing.Point(196, 194);
            this.txtWriteTimeout.Name = "txtWriteTimeout";
            this.txtWriteTimeout.Size = new System.Drawing.Size(208, 20);
            this.txtWriteTimeout.TabIndex = 16;
            // 
            // labelControl22
            // 
            this.labelControl22.Location = new System.Drawing.Point(10, 197);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(101, 13);
            this.labelControl22.TabIndex = 15;
            this.labelControl22.Text = "Таймаут записи, мс:";
            // 
            // cmbStopBits
            // 
            this.cmbStopBits.Location = new System.Drawing.Point(196, 164);
            this.cmbStopBits.Name = "cmbStopBits";
            this.cmbStopBits.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbStopBits.Properties.Items.AddRange(new object[] {
            "None",
            "One",
            "Two",
            "OnePointFive"});
            this.cmbStopBits.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbStopBits.Size = new System.Drawing.Size(208, 20);
            this.cmbStopBits.TabIndex = 14;
            // 
            // labelControl21
            // 
            this.labelControl21.Location = new System.Drawing.Point(10, 167);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(119, 13);
            this.labelControl21.TabIndex = 13;
            this.labelControl21.Text = "Число стоповых битов:";
            // 
            // txtDataBits
            // 
            this.txtDataBits.Location = new System.Drawing.Point(196, 134);
            this.txtDataBits.Name = "txtDataBits";
            this.txtDataBits.Size = new System.Drawing.Size(208, 20);
            this.txtDataBits.TabIndex = 12;
            // 
            // labelControl20
            // 
            this.labelControl20.Location = new System.Drawing.Point(10, 137);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(109, 13);
            this.labelControl20.TabIndex = 11;
            this.labelControl20.Text = "Число битов данных:";
            // 
            // cmbParity
            // 
            this.cmbParity.Location = new System.Drawing.Point(196, 104);
            this.cmbParity.Name = "cmbParity";
            this.cmbParity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbParity.Properties.Items.AddRange(new object[] {
            "None",
            "Odd",
            "Even",
            "Mark",
            "Space"});
            this.cmbParity.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbParity.Size = new System.Drawing.Size(208, 20);
            this.cmbParity.TabIndex = 10;
            // 
            // labelControl19
            // 
            this.labelControl19.Location = new System.Drawing.Point(10, 107);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(139, 13);
            this.labelControl19.TabIndex = 9;
            this.labelControl19.Text = "Контроль четности(Parity):";
            // 
            // txtBaudRate
            // 
            this.txtBaudRate.Location = new System.Drawing.Point(196, 74);
            this.txtBaudRate.Name = "txtBaudRate";
            this.txtBaudRate.Size = new System.Drawing.Size(208, 20);
            this.txtBaudRate.TabIndex = 8;
            // 
            // labelControl18
            // 
            this.labelControl18.Location = new System.Drawing.Point(10, 77);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(140, 13);
            this.labelControl18.TabIndex = 7;
            this.labelControl18.Text = "Скорость порта(baud rate):";
            // 
            // txtPinCode
            // 
            this.txtPinCode.Location = new System.Drawing.Point(196, 44);
            this.txtPinCode.Name = "txtPinCode";
            this.txtPinCode.Size = new System.Drawing.Size(208, 20);
            this.txtPinCode.TabIndex = 6;
            // 
            // labelControl17
            // 
            this.labelControl17.Location = new System.Drawing.Point(10, 47);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(180, 13);
            this.labelControl17.TabIndex = 5;
            this.labelControl17.Text = "PIN-код(если включена проверка):";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(10, 17);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(112, 13);
            this.labelControl9.TabIndex = 4;
            this.labelControl9.Text = "Название COM-порта:";
            // 
            // txtCOMPortName
            // 
            this.txtCOMPortName.Location = new System.Drawing.Point(196, 14);
            this.txtCOMPortName.Name = "txtCOMPortName";
            this.txtCOMPortName.Size = new System.Drawing.Size(208, 20);
            this.txtCOMPortName.TabIndex = 3;
            // 
            // chbUseModem
            // 
            this.chbUseModem.Location = new System.Drawing.Point(6, 7);
            this.chbUseModem.Name = "chbUseModem";
            this.chbUseModem.Properties.Caption = "Использовать модем";
            this.chbUseModem.Size = new System.Drawing.Size(192, 19);
            this.chbUseModem.TabIndex = 0;
            this.chbUseModem.CheckedChanged += new System.EventHandler(this.chbUseModem_CheckedChanged);
            // 
            // xtraTabPage10
            // 
            this.xtraTabPage10.Controls.Add(this.chbEnableSMSLog);
            this.xtraTabPage10.Controls.Add(this.groupControl13);
            this.xtraTabPage10.Controls.Add(this.groupControl12);
            this.xtraTabPage10.Controls.Add(this.chbSMSRedirect);
            this.xtraTabPage10.Name = "xtraTabPage10";
            this.xtraTabPage10.Size = new System.Drawing.Size(424, 385);
            this.xtraTabPage10.Text = "Оповещение через SMS";
            // 
            // chbEnableSMSLog
            // 
            this.chbEnableSMSLog.Location = new System.Drawing.Point(16, 235);
            this.chbEnableSMSLog.Name = "chbEnableSMSLog";
            this.chbEnableSMSLog.Properties.Caption = "Включить логирование AT команд";
            this.chbEnableSMSLog.Size = new System.Drawing.Size(390, 19);
            this.chbEnableSMSLog.TabIndex = 20;
            // 
            // groupControl13
            // 
            this.groupControl13.Controls.Add(this.labelControl32);
            this.groupControl13.Controls.Add(this.chbSMSNotify);
            this.groupControl13.Controls.Add(this.spnSMSTimeout);
            this.groupControl13.Controls.Add(this.chbSMSOperator);
            this.groupControl13.Controls.Add(this.chbSMSDriver);
            this.groupControl13.Location = new System.Drawing.Point(8, 102);
            this.groupControl13.Name = "groupControl13";
            this.groupControl13.Size = new System.Drawing.Size(403, 127);
            this.groupControl13.TabIndex = 19;
            this.groupControl13.Text = "Настройки оповещений";
            // 
            // labelControl32
            // 
            this.labelControl32.Location = new System.Drawing.Point(10, 97);
            this.labelControl32.Name = "labelControl32";
            this.labelControl32.Size = new System.Drawing.Size(182, 13);
            this.labelControl32.TabIndex = 11;
            this.labelControl32.Text = "Таймаут между отправками СМС, с:";
            // 
            // chbSMSNotify
            // 
            this.chbSMSNotify.EditValue = true;
            this.chbSMSNotify.Location = new System.Drawing.Point(8, 26);
            this.chbSMSNotify.Name = "chbSMSNotify";
            this.chbSMSNotify.Properties.Caption = "Оповещать о событиях";
            this.chbSMSNotify.Size = new System.Drawing.Size(390, 19);
            this.chbSMSNotify.TabIndex = 6;
            // 
            // spnSMSTimeout
            // 
            this.spnSMSTimeout.EditValue = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.spnSMSTimeout.Location = new System.Drawing.Point(298, 94);
            this.spnSMSTimeout.Name = "spnSMSTimeout";
            this.spnSMSTimeout.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spnSMSTimeout.Properties.IsFloatValue = false;
            this.spnSMSTimeout.Properties.Mask.EditMask = "N00";
            this.spnSMSTimeout.Size = new System.Drawing.Size(100, 20);
            this.spnSMSTimeout.TabIndex = 21;
            // 
            // chbSMSOperator
            // 
            this.chbSMSOperator.Location = new System.Drawing.Point(8, 66);
            this.chbSMSOperator.Name = "chbSMSOperator";
            this.chbSMSOperator.Properties.Caption = "Оповещать о сообщениях от оператора";
            this.chbSMSOperator.Size = new System.Drawing.Size(390, 19);
            this.chbSMSOperator.TabIndex = 8;
            // 
            // chbSMSDriver
            // 
            this.chbSMSDriver.Location = new System.Drawing.Point(8, 46);
            this.chbSMSDriver.Name = "chbSMSDriver";
            this.chbSMSDriver.Properties.Caption = "Оповещать о сообщениях от водителя";
            this.chbSMSDriver.Size = new System.Drawing.Size(390, 19);
            this.chbSMSDriver.TabIndex = 7;
            // 
            // groupControl12
            // 
            this.groupControl12.Controls.Add(this.labelControl26);
            this.groupControl12.Controls.Add(this.txtSMSNumbers);
            this.groupControl12.Location = new System.Drawing.Point(8, 41);
            this.groupControl12.Name = "groupControl12";
            this.groupControl12.Size = new System.Drawing.Size(403, 55);
            this.groupControl12.TabIndex = 18;
            this.groupControl12.Text = "Номера телефонов для оповещения (через ;)";
            // 
            // labelControl26
            // 
            this.labelControl26.Location = new System.Drawing.Point(10, 29);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new System.Drawing.Size(41, 13);
            this.labelControl26.TabIndex = 10;
            this.labelControl26.Text = "Номера:";
            // 
            // txtSMSNumbers
            // 
            this.txtSMSNumbers.Location = new System.Drawing.Point(66, 26);
            this.txtSMSNumbers.Name = "txtSMSNumbers";
            this.txtSMSNumbers.Size = new System.Drawing.Size(332, 20);
            this.txtSMSNumbers.TabIndex = 9;
            // 
            // chbSMSRedirect
            // 
            this.chbSMSRedirect.Location = new System.Drawing.Point(6, 16);
            this.chbSMSRedirect.Name = "chbSMSRedirect";
            this.chbSMSRedirect.Properties.Caption = "Оповещать о событиях через SMS (должен быть настроен модем)";
            this.chbSMSRedirect.Size = new System.Drawing.Size(390, 19);
            this.chbSMSRedirect.TabIndex = 4;
            this.chbSMSRedirect.CheckedChanged += new System.EventHandler(this.chbSMSRedirect_CheckedChanged);
            // 
            // xtraTabPage11
            // 
            this.xtraTabPage11.Controls.Add(this.chbPhotoNotify);
            this.xtraTabPage11.Controls.Add(this.labelControl29);
            this.xtraTabPage11.Controls.Add(this.txtPhotoFolder);
            this.xtraTabPage11.Controls.Add(this.groupControl15);
            this.xtraTabPage11.Controls.Add(this.chbPhotoControl);
            this.xtraTabPage11.Name = "xtraTabPage11";
            this.xtraTabPage11.Size = new System.Drawing.Size(424, 385);
            this.xtraTabPage11.Text = "Контроль фотоснимков";
            // 
            // chbPhotoNotify
            // 
            this.chbPhotoNotify.EditValue = true;
            this.chbPhotoNotify.Location = new System.Drawing.Point(6, 222);
            this.chbPhotoNotify.Name = "chbPhotoNotify";
            this.chbPhotoNotify.Properties.Caption = "Выдавать оповещение о приходе новых фотоснимков";
            this.chbPhotoNotify.Size = new System.Drawing.Size(328, 19);
            this.chbPhotoNotify.TabIndex = 20;
            // 
            // labelControl29
            // 
            this.labelControl29.Location = new System.Drawing.Point(8, 199);
            this.labelControl29.Name = "labelControl29";
            this.labelControl29.Size = new System.Drawing.Size(119, 13);
            this.labelControl29.TabIndex = 19;
            this.labelControl29.Text = "Папка с фотоснимками:";
            // 
            // txtPhotoFolder
            // 
            this.txtPhotoFolder.Location = new System.Drawing.Point(129, 196);
            this.txtPhotoFolder.Name = "txtPhotoFolder";
            this.txtPhotoFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtPhotoFolder.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.txtPhotoFolder.Size = new System.Drawing.Size(282, 20);
            this.txtPhotoFolder.TabIndex = 18;
            this.txtPhotoFolder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtPhotoFolder_ButtonClick);
            // 
            // groupControl15
            // 
            this.groupControl15.Controls.Add(this.labelControl27);
            this.groupControl15.Controls.Add(this.txtServerPassword);
            this.groupControl15.Controls.Add(this.labelControl28);
            this.groupControl15.Controls.Add(this.labelControl30);
            this.groupControl15.Controls.Add(this.txtServerUser);
            this.groupControl15.Controls.Add(this.txtServerPort);
            this.groupControl15.Controls.Add(this.labelControl31);
            this.groupControl15.Controls.Add(this.txtServerAddress);
            this.groupControl15.Location = new System.Drawing.Point(8, 41);
            this.groupControl15.Name = "groupControl15";
            this.groupControl15.Size = new System.Drawing.Size(403, 141);
            this.groupControl15.TabIndex = 17;
            this.groupControl15.Text = "Настройки АвтоГРАФ-сервера (v4)";
            // 
            // labelControl27
            // 
            this.labelControl27.Location = new System.Drawing.Point(10, 113);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(41, 13);
            this.labelControl27.TabIndex = 12;
            this.labelControl27.Text = "Пароль:";
            // 
            // txtServerPassword
            // 
            this.txtServerPassword.Location = new System.Drawing.Point(121, 110);
            this.txtServerPassword.Name = "txtServerPassword";
            this.txtServerPassword.Properties.PasswordChar = '*';
            this.txtServerPassword.Size = new System.Drawing.Size(277, 20);
            this.txtServerPassword.TabIndex = 11;
            // 
            // labelControl28
            // 
            this.labelControl28.Location = new System.Drawing.Point(10, 83);
            this.labelControl28.Name = "labelControl28";
            this.labelControl28.Size = new System.Drawing.Size(76, 13);
            this.labelControl28.TabIndex = 10;
            this.labelControl28.Text = "Пользователь:";
            // 
            // labelControl30
            // 
            this.labelControl30.Location = new System.Drawing.Point(10, 57);
            this.labelControl30.Name = "labelControl30";
            this.labelControl30.Size = new System.Drawing.Size(29, 13);
            this.labelControl30.TabIndex = 12;
            this.labelControl30.Text = "Порт:";
            // 
            // txtServerUser
            // 
            this.txtServerUser.Location = new System.Drawing.Point(121, 80);
            this.txtServerUser.Name = "txtServerUser";
            this.txtServerUser.Size = new System.Drawing.Size(277, 20);
            this.txtServerUser.TabIndex = 9;
            // 
            // txtServerPort
            // 
            this.txtServerPort.EditValue = "2230";
            this.txtServerPort.Location = new System.Drawing.Point(121, 54);
            this.txtServerPort.Name = "txtServerPort";
            this.txtServerPort.Properties.EditFormat.FormatString = "n0";
            this.txtServerPort.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtServerPort.Size = new System.Drawing.Size(67, 20);
            this.txtServerPort.TabIndex = 11;
            // 
            // labelControl31
            // 
            this.labelControl31.Location = new System.Drawing.Point(10, 29);
            this.labelControl31.Name = "labelControl31";
            this.labelControl31.Size = new System.Drawing.Size(79, 13);
            this.labelControl31.TabIndex = 10;
            this.labelControl31.Text = "Адрес сервера:";
            // 
            // txtServerAddress
            // 
            this.txtServerAddress.Location = new System.Drawing.Point(121, 26);
            this.txtServerAddress.Name = "txtServerAddress";
            this.txtServerAddress.Size = new System.Drawing.Size(277, 20);
            this.txtServerAddress.TabIndex = 9;
            // 
            // chbPhotoControl
            // 
            this.chbPhotoControl.Location = new System.Drawing.Point(6, 16);
            this.chbPhotoControl.Name = "chbPhotoControl";
            this.chbPhotoControl.Properties.Caption = "Контролировать фотоснимки";
            this.chbPhotoControl.Size = new System.Drawing.Size(331, 19);
            this.chbPhotoControl.TabIndex = 0;
            this.chbPhotoControl.CheckedChanged += new System.EventHandler(this.chbPhotoControl_CheckedChanged);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.treeList1);
            this.panelControl1.Location = new System.Drawing.Point(12, 12);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(196, 417);
            this.panelControl1.TabIndex = 4;
            // 
            // treeList1
            // 
            this.treeList1.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(240)))), ((int)(((byte)(249)))));
            this.treeList1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeList1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colID});
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.ImageIndexFieldName = "";
            this.treeList1.Location = new System.Drawing.Point(2, 2);
            this.treeList1.Name = "treeList1";
            this.treeList1.BeginUnboundLoad();
            this.treeList1.AppendNode(new object[] {
            " Общие",
            0}, -1);
            this.treeList1.AppendNode(new object[] {
            " Настройка отображаемых колонок",
            1}, -1);
            this.treeList1.AppendNode(new object[] {
            " Список транспорта",
            2}, -1);
            this.treeList1.AppendNode(new object[] {
            " Настройка оповещений",
            3}, -1);
            this.treeList1.AppendNode(new object[] {
            " Сообщения",
            4}, -1);
            this.treeList1.AppendNode(new object[] {
            " Настройки Jabber",
            5}, -1);
            this.treeList1.AppendNode(new object[] {
            " Отправка сообщений через E-mail",
            6}, -1);
            this.treeList1.AppendNode(new object[] {
            " Звуки",
            7}, -1);
            this.treeList1.AppendNode(new object[] {
            " Настройки модема",
            8}, -1);
            this.treeList1.AppendNode(new object[] {
            " Оповещение через SMS",
            9}, -1);
            this.treeList1.AppendNode(new object[] {
            " Контроль фотоснимков",
            10}, -1);
            this.treeList1.EndUnboundLoad();
            this.treeList1.OptionsBehavior.AllowExpandOnDblClick = false;
            this.treeList1.OptionsBehavior.AutoChangeParent = false;
            this.treeList1.OptionsBehavior.AutoNodeHeight = false;
            this.treeList1.OptionsBehavior.AutoSelectAllInEditor = false;
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.OptionsBehavior.ExpandNodeOnDrag = false;
            this.treeList1.OptionsBehavior.ImmediateEditor = false;
            this.treeList1.OptionsBehavior.KeepSelectedOnClick = false;
            this.treeList1.OptionsBehavior.ResizeNodes = false;
            this.treeList1.OptionsMenu.EnableColumnMenu = false;
            this.treeList1.OptionsMenu.EnableFooterMenu = false;
            this.treeList1.OptionsNavigation.MoveOnEdit = false;
            this.treeList1.OptionsView.ExpandButtonCentered = false;
            this.treeList1.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.treeList1.OptionsView.ShowButtons = false;
            this.treeList1.OptionsView.ShowColumns = false;
            this.treeList1.OptionsView.ShowHorzLines = false;
            this.treeList1.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.OptionsView.ShowRoot = false;
            this.treeList1.OptionsView.ShowVertLines = false;
            this.treeList1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1});
            this.treeList1.RowHeight = 30;
            this.treeList1.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowOnlyInEditor;
            this.treeList1.Size = new System.Drawing.Size(192, 413);
            this.treeList1.TabIndex = 0;
            this.treeList1.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
            this.treeList1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
            // 
            // colName
            // 
            this.colName.AppearanceCell.Options.UseTextOptions = true;
            this.colName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // colID
            // 
            this.colID.Name = "colID";
            this.colID.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "Root";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.simpleSeparator1,
            this.layoutControlItem2,
            this.layoutControlItem3});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(660, 478);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.panelControl1;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(200, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(200, 24);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(200, 421);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.CustomizationFormText = "simpleSeparator1";
            this.simpleSeparator1.Location = new System.Drawing.Point(200, 0);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(2, 421);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.panelControl2;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(202, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(438, 421);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.panelControl3;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem3";
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 421);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(640, 37);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            // 
            // cmbAlertsFontSize
            // 
            this.cmbAlertsFontSize.EditValue = "8";
            this.cmbAlertsFontSize.Location = new System.Drawing.Point(139, 207);
            this.cmbAlertsFontSize.Name = "cmbAlertsFontSize";
            this.cmbAlertsFontSize.Properties.Appearance.Options.UseTextOptions = true;
            this.cmbAlertsFontSize.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cmbAlertsFontSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbAlertsFontSize.Properties.Items.AddRange(new object[] {
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18"});
            this.cmbAlertsFontSize.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbAlertsFontSize.Size = new System.Drawing.Size(47, 20);
            this.cmbAlertsFontSize.TabIndex = 5;
            // 
            // labelControl34
            // 
            this.labelControl34.Location = new System.Drawing.Point(10, 210);
            this.labelControl34.Name = "labelControl34";
            this.labelControl34.Size = new System.Drawing.Size(82, 13);
            this.labelControl34.TabIndex = 4;
            this.labelControl34.Text = "Размер шрифта:";
            // 
            // spnAlertsWidth
            // 
            this.spnAlertsWidth.EditValue = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.spnAlertsWidth.Location = new System.Drawing.Point(108, 126);
            this.spnAlertsWidth.Name = "spnAlertsWidth";
            this.spnAlertsWidth.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spnAlertsWidth.Properties.Mask.EditMask = "n0";
            this.spnAlertsWidth.Properties.MaxLength = 6;
            this.spnAlertsWidth.Properties.MaxValue = new decimal(new int[] {
            1500,
            0,
            0,
            0});
            this.spnAlertsWidth.Properties.MinValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.spnAlertsWidth.Size = new System.Drawing.Size(78, 20);
            this.spnAlertsWidth.TabIndex = 6;
            // 
            // spnAlertsHeight
            // 
            this.spnAlertsHeight.EditValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.spnAlertsHeight.Location = new System.Drawing.Point(108, 148);
            this.spnAlertsHeight.Name = "spnAlertsHeight";
            this.spnAlertsHeight.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spnAlertsHeight.Properties.Mask.EditMask = "n0";
            this.spnAlertsHeight.Properties.MaxLength = 6;
            this.spnAlertsHeight.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.spnAlertsHeight.Properties.MinValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.spnAlertsHeight.Size = new System.Drawing.Size(78, 20);
            this.spnAlertsHeight.TabIndex = 7;
            // 
            // labelControl35
            // 
            this.labelControl35.Location = new System.Drawing.Point(10, 107);
            this.labelControl35.Name = "labelControl35";
            this.labelControl35.Size = new System.Drawing.Size(162, 13);
            this.labelControl35.TabIndex = 8;
            this.labelControl35.Text = "Размер окна оповещения, пикс:";
            // 
            // labelControl36
            // 
            this.labelControl36.Location = new System.Drawing.Point(28, 129);
            this.labelControl36.Name = "labelControl36";
            this.labelControl36.Size = new System.Drawing.Size(44, 13);
            this.labelControl36.TabIndex = 9;
            this.labelControl36.Text = "Ширина:";
            // 
            // labelControl37
            // 
            this.labelControl37.Location = new System.Drawing.Point(28, 151);
            this.labelControl37.Name = "labelControl37";
            this.labelControl37.Size = new System.Drawing.Size(41, 13);
            this.labelControl37.TabIndex = 10;
            this.labelControl37.Text = "Высота:";
            // 
            // labelControl38
            // 
            this.labelControl38.Location = new System.Drawing.Point(10, 178);
            this.labelControl38.Name = "labelControl38";
            this.labelControl38.Size = new System.Drawing.Size(123, 13);
            this.labelControl38.TabIndex = 11;
            this.labelControl38.Text = "Цвет окна оповещения:";
            // 
            // colorAlertsBackColor
            // 
            this.colorAlertsBackColor.EditValue = System.Drawing.Color.Empty;
            this.colorAlertsBackColor.Location = new System.Drawing.Point(139, 175);
            this.colorAlertsBackColor.Name = "colorAlertsBackColor";
            this.colorAlertsBackColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.colorAlertsBackColor.Size = new System.Drawing.Size(100, 20);
            this.colorAlertsBackColor.TabIndex = 12;
            // 
            // colorAlertsForeColor
            // 
            this.colorAlertsForeColor.EditValue = System.Drawing.Color.Empty;
            this.colorAlertsForeColor.Location = new System.Drawing.Point(139, 233);
            this.colorAlertsForeColor.Name = "colorAlertsForeColor";
            this.colorAlertsForeColor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.colorAlertsForeColor.Size = new System.Drawing.Size(100, 20);
            this.colorAlertsForeColor.TabIndex = 14;
            // 
            // labelControl39
            // 
            this.labelControl39.Location = new System.Drawing.Point(10, 236);
            this.labelControl39.Name = "labelControl39";
            this.labelControl39.Size = new System.Drawing.Size(73, 13);
            this.labelControl39.TabIndex = 13;
            this.labelControl39.Text = "Цвет шрифта:";
            // 
            // labelControl40
            // 
            this.labelControl40.Location = new System.Drawing.Point(10, 81);
            this.labelControl40.Name = "labelControl40";
            this.labelControl40.Size = new System.Drawing.Size(46, 13);
            this.labelControl40.TabIndex = 15;
            this.labelControl40.Text = "Позиция:";
            // 
            // cmbAlertsPosition
            // 
            this.cmbAlertsPosition.EditValue = "Внизу справа";
            this.cmbAlertsPosition.Location = new System.Drawing.Point(72, 78);
            this.cmbAlertsPosition.Name = "cmbAlertsPosition";
            this.cmbAlertsPosition.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbAlertsPosition.Properties.DropDownRows = 5;
            this.cmbAlertsPosition.Properties.Items.AddRange(new object[] {
            "Внизу справа",
            "Внизу слева",
            "Вверху справа",
            "Вверху слева",
            "По центру экрана"});
            this.cmbAlertsPosition.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbAlertsPosition.Size = new System.Drawing.Size(114, 20);
            this.cmbAlertsPosition.TabIndex = 16;
            // 
            // MainSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 478);
            this.Controls.Add(this.layoutControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainSettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Общие настройки";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainSettingForm_FormClosing);
            this.Load += new System.EventHandler(this.MainSettingForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spnPreloadTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnIgnoreTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDataFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbGenerateNANotify.Properties)).EndInit();
            this.xtraTabPage6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkT8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkT7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkT6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkT5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkT4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkT3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkT2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkT1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSens8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSens7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSens6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSens5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSens4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSens3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSens2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSens1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkPhoto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPower.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbOnTrip.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCarDevice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTelNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSpeed.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPriem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkZones.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPlace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkKT.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMove.Properties)).EndInit();
            this.xtraTabPage5.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
            this.groupControl5.ResumeLayout(false);
            this.groupControl5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbShowAlerts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnAlertShowTime.Properties)).EndInit();
            this.xtraTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sizeEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fontEdit1.Properties)).EndInit();
            this.xtraTabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl11)).EndInit();
            this.groupControl11.ResumeLayout(false);
            this.groupControl11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtJBName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJBPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJBPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJBServ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl7)).EndInit();
            this.groupControl7.ResumeLayout(false);
            this.groupControl7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbJabberOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbJabberDriver.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbJabberNotify.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJIDRedirect.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbUseJabber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbJabberRedirect.Properties)).EndInit();
            this.xtraTabPage7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl10)).EndInit();
            this.groupControl10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chbMailNotify.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbMailOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbMailDriver.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl9)).EndInit();
            this.groupControl9.ResumeLayout(false);
            this.groupControl9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailRedirectAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl8)).EndInit();
            this.groupControl8.ResumeLayout(false);
            this.groupControl8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl6)).EndInit();
            this.groupControl6.ResumeLayout(false);
            this.groupControl6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbConnectionType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMailPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSMTPServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbMailRedirect.Properties)).EndInit();
            this.xtraTabPage8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chbLoopPlay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSoundsEnabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSounds)).EndInit();
            this.xtraTabPage9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            this.panelControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoInitializeStrings.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReadTimeout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWriteTimeout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStopBits.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDataBits.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbParity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBaudRate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPinCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCOMPortName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbUseModem.Properties)).EndInit();
            this.xtraTabPage10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chbEnableSMSLog.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl13)).EndInit();
            this.groupControl13.ResumeLayout(false);
            this.groupControl13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbSMSNotify.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnSMSTimeout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSMSOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSMSDriver.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl12)).EndInit();
            this.groupControl12.ResumeLayout(false);
            this.groupControl12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSMSNumbers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSMSRedirect.Properties)).EndInit();
            this.xtraTabPage11.ResumeLayout(false);
            this.xtraTabPage11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbPhotoNotify.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPhotoFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl15)).EndInit();
            this.groupControl15.ResumeLayout(false);
            this.groupControl15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbPhotoControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAlertsFontSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnAlertsWidth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnAlertsHeight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorAlertsBackColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorAlertsForeColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAlertsPosition.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colID;
        private DevExpress.XtraEditors.CheckEdit chbGenerateNANotify;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.ComboBoxEdit sizeEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.FontEdit fontEdit1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        private DevExpress.XtraEditors.CheckEdit chbUseJabber;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit txtJBName;
        private DevExpress.XtraEditors.TextEdit txtJBPassword;
        private DevExpress.XtraEditors.TextEdit txtJID;
        private DevExpress.XtraEditors.TextEdit txtJBPort;
        private DevExpress.XtraEditors.TextEdit txtJBServ;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
        private DevExpress.XtraEditors.SimpleButton btnLoadFromAG;
        private DevExpress.XtraEditors.SimpleButton btnClearCarList;
        private DevExpress.XtraEditors.ButtonEdit btnDataFolder;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.CheckEdit chbShowAlerts;
        private DevExpress.XtraEditors.LabelControl lblAlertShowTime;
        private DevExpress.XtraEditors.SpinEdit spnAlertShowTime;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage6;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.CheckEdit chkT8;
        private DevExpress.XtraEditors.CheckEdit chkT7;
        private DevExpress.XtraEditors.CheckEdit chkT6;
        private DevExpress.XtraEditors.CheckEdit chkT5;
        private DevExpress.XtraEditors.CheckEdit chkT4;
        private DevExpress.XtraEditors.CheckEdit chkT3;
        private DevExpress.XtraEditors.CheckEdit chkT2;
        private DevExpress.XtraEditors.CheckEdit chkT1;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.CheckEdit chkSens8;
        private DevExpress.XtraEditors.CheckEdit chkSens7;
        private DevExpress.XtraEditors.CheckEdit chkSens5;
        private DevExpress.XtraEditors.CheckEdit chkSens4;
        private DevExpress.XtraEditors.CheckEdit chkSens3;
        private DevExpress.XtraEditors.CheckEdit chkSens2;
        private DevExpress.XtraEditors.CheckEdit chkSens1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.CheckEdit chkSpeed;
        private DevExpress.XtraEditors.CheckEdit chkPriem;
        private DevExpress.XtraEditors.CheckEdit chkZones;
        private DevExpress.XtraEditors.CheckEdit chkPlace;
        private DevExpress.XtraEditors.CheckEdit chkKT;
        private DevExpress.XtraEditors.CheckEdit chkMove;
        private DevExpress.XtraEditors.CheckEdit chkSens6;
        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage7;
        private DevExpress.XtraEditors.GroupControl groupControl9;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.TextEdit txtMailRedirectAddress;
        private DevExpress.XtraEditors.GroupControl groupControl8;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.TextEdit txtMailPassword;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.TextEdit txtMailAddress;
        private DevExpress.XtraEditors.GroupControl groupControl6;
        private DevExpress.XtraEditors.ComboBoxEdit cmbConnectionType;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.TextEdit txtMailPort;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.TextEdit txtSMTPServer;
        private DevExpress.XtraEditors.CheckEdit chbMailRedirect;
        private DevExpress.XtraEditors.CheckEdit chbMailNotify;
        private DevExpress.XtraEditors.CheckEdit chbMailDriver;
        private DevExpress.XtraEditors.CheckEdit chbMailOperator;
        private DevExpress.XtraEditors.GroupControl groupControl11;
        private DevExpress.XtraEditors.GroupControl groupControl7;
        private DevExpress.XtraEditors.CheckEdit chbJabberOperator;
        private DevExpress.XtraEditors.CheckEdit chbJabberDriver;
        private DevExpress.XtraEditors.CheckEdit chbJabberNotify;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.TextEdit txtJIDRedirect;
        private DevExpress.XtraEditors.CheckEdit chbJabberRedirect;
        private DevExpress.XtraEditors.GroupControl groupControl10;
        private DevExpress.XtraEditors.SimpleButton btnHide;
        private DevExpress.XtraEditors.CheckEdit chkCarDevice;
        private DevExpress.XtraEditors.CheckEdit chkTelNum;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage8;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colNotify;
        private DevExpress.XtraGrid.Columns.GridColumn colSound;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemSounds;
        private DevExpress.XtraEditors.SimpleButton btnPlaySound;
        private DevExpress.XtraGrid.Columns.GridColumn colType;
        private DevExpress.XtraEditors.CheckEdit chbLoopPlay;
        private DevExpress.XtraEditors.CheckEdit chbSoundsEnabled;
        private DevExpress.XtraGrid.Columns.GridColumn colpriority;
        private DevExpress.XtraEditors.SimpleButton btnDown;
        private DevExpress.XtraEditors.SimpleButton btnUp;
        private DevExpress.XtraEditors.CheckEdit chkRing;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage9;
        private DevExpress.XtraEditors.CheckEdit chbUseModem;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.TextEdit txtCOMPortName;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.TextEdit txtPinCode;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.TextEdit txtBaudRate;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.ComboBoxEdit cmbParity;
        private DevExpress.XtraEditors.TextEdit txtDataBits;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.ComboBoxEdit cmbStopBits;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.TextEdit txtReadTimeout;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.TextEdit txtWriteTimeout;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.MemoEdit memoInitializeStrings;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.SpinEdit spnIgnoreTime;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage10;
        private DevExpress.XtraEditors.CheckEdit chbSMSRedirect;
        private DevExpress.XtraEditors.GroupControl groupControl12;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private DevExpress.XtraEditors.TextEdit txtSMSNumbers;
        private DevExpress.XtraEditors.GroupControl groupControl13;
        private DevExpress.XtraEditors.CheckEdit chbSMSNotify;
        private DevExpress.XtraEditors.CheckEdit chbSMSOperator;
        private DevExpress.XtraEditors.CheckEdit chbSMSDriver;
        private DevExpress.XtraEditors.CheckEdit chbEnableSMSLog;
        private DevExpress.XtraEditors.CheckEdit chbOnTrip;
        private DevExpress.XtraEditors.CheckEdit chkPower;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage11;
        private DevExpress.XtraEditors.CheckEdit chbPhotoControl;
        private DevExpress.XtraEditors.GroupControl groupControl15;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.TextEdit txtServerPassword;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        private DevExpress.XtraEditors.TextEdit txtServerUser;
        private DevExpress.XtraEditors.TextEdit txtServerPort;
        private DevExpress.XtraEditors.LabelControl labelControl31;
        private DevExpress.XtraEditors.TextEdit txtServerAddress;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        private DevExpress.XtraEditors.ButtonEdit txtPhotoFolder;
        private DevExpress.XtraEditors.CheckEdit chkPhoto;
        private DevExpress.XtraEditors.CheckEdit chbPhotoNotify;
        private DevExpress.XtraEditors.LabelControl labelControl32;
        private DevExpress.XtraEditors.SpinEdit spnSMSTimeout;
        private DevExpress.XtraEditors.LabelControl labelControl33;
        private DevExpress.XtraEditors.SpinEdit spnPreloadTime;
        private DevExpress.XtraEditors.ComboBoxEdit cmbAlertsFontSize;
        private DevExpress.XtraEditors.LabelControl labelControl34;
        private DevExpress.XtraEditors.SpinEdit spnAlertsHeight;
        private DevExpress.XtraEditors.SpinEdit spnAlertsWidth;
        private DevExpress.XtraEditors.LabelControl labelControl37;
        private DevExpress.XtraEditors.LabelControl labelControl36;
        private DevExpress.XtraEditors.LabelControl labelControl35;
        private DevExpress.XtraEditors.LabelControl labelControl40;
        private DevExpress.XtraEditors.ColorEdit colorAlertsForeColor;
        private DevExpress.XtraEditors.LabelControl labelControl39;
        private DevExpress.XtraEditors.ColorEdit colorAlertsBackColor;
        private DevExpress.XtraEditors.LabelControl labelControl38;
        private DevExpress.XtraEditors.ComboBoxEdit cmbAlertsPosition;
    }
}
