namespace ZalreZo
{
    partial class TZalreZoForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormatSpeedOverflow =
                new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat1 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat2 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat3 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat4 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat5 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat6 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat7 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat8 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat9 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat10 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat11 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat12 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat13 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat14 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat15 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat16 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat17 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat18 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat19 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat20 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat21 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat22 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat23 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition tlCarListStyleFormat24 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZalreZo.TZalreZoForm));
            DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem11 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem12 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem13 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip14 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem14 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip15 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem15 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip16 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem16 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip17 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem17 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip18 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem18 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip19 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem19 = new DevExpress.Utils.ToolTipItem();
            this.colSpeed = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colT1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colT2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colT3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colT4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colT5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colT6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colT7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colT8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colSpeedOverflow = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colIsGroup = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlCarList = new DevExpress.XtraTreeList.TreeList();
            this.colID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ColParentID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colNotifyBlink = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.colCarDevice = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colPhoto = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icmbPhoto = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageCollection2 = new DevExpress.Utils.ImageCollection(this.components);
            this.colRing = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icmbRing = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colTelNum = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colPriem = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icmbPriem = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colPlace = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icmbPlace = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colMove = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icmbMove = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colKT = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colZones = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colSens1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icmbSens1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colSens2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icmbSens2 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colSens3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icmbSens3 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colSens4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icmbSens4 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colSens5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icmbSens5 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colSens6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icmbSens6 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colSens7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icmbSens7 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colSens8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icmbSens8 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colState1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colState2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colState3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colState4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colState5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colState6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colState7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colState8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colOnTrip = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icmbOnTrip = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colPower = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icmbPower = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmShowHide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmExit = new System.Windows.Forms.ToolStripMenuItem();
            this.alertControl1 = new DevExpress.XtraBars.Alerter.AlertControl(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barGroupUngroup = new DevExpress.XtraBars.BarButtonItem();
            this.barbtnEdit = new DevExpress.XtraBars.BarButtonItem();
            this.barbtnIcon = new DevExpress.XtraBars.BarButtonItem();
            this.barbtnAddGroup = new DevExpress.XtraBars.BarSubItem();
            this.barsubbtnAddGroup = new DevExpress.XtraBars.BarButtonItem();
            this.barsubbtnAddSubGroup = new DevExpress.XtraBars.BarButtonItem();
            this.barbtnAddCar = new DevExpress.XtraBars.BarButtonItem();
            this.barbtnDelete = new DevExpress.XtraBars.BarButtonItem();
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barbtnSettings = new DevExpress.XtraBars.BarButtonItem();
            this.barbtnHistory = new DevExpress.XtraBars.BarButtonItem();
            this.barbtnNotSettings = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.popupRenameNode = new DevExpress.XtraBars.BarButtonItem();
            this.popupAddGroup = new DevExpress.XtraBars.BarButtonItem();
            this.popupAddDevice = new DevExpress.XtraBars.BarButtonItem();
            this.popupDelete = new DevExpress.XtraBars.BarButtonItem();
            this.popupDeleteGroup = new DevExpress.XtraBars.BarButtonItem();
            this.popupSetIcon = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemRadioGroup1 = new DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemRadioGroup2 = new DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.dialogSetIcon = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.tlCarList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbPhoto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbRing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbPriem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbPlace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbMove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbOnTrip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRadioGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRadioGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // colSpeed
            // 
            this.colSpeed.Caption = "Скорость";
            this.colSpeed.CustomizationCaption = "Скорость";
            this.colSpeed.FieldName = "stateSpeed";
            this.colSpeed.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colSpeed.ImageIndex = 9;
            this.colSpeed.MinWidth = 50;
            this.colSpeed.Name = "colSpeed";
            this.colSpeed.OptionsColumn.AllowEdit = false;
            this.colSpeed.OptionsColumn.AllowSize = false;
            this.colSpeed.OptionsColumn.FixedWidth = true;
            this.colSpeed.Width = 50;
            // 
            // colT1
            // 
            this.colT1.AppearanceHeader.Options.UseTextOptions = true;
            this.colT1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colT1.Caption = "T1";
            this.colT1.CustomizationCaption = "T1";
            this.colT1.FieldName = "currT1";
            this.colT1.MinWidth = 40;
            this.colT1.Name = "colT1";
            this.colT1.OptionsColumn.AllowEdit = false;
            this.colT1.OptionsColumn.FixedWidth = true;
            this.colT1.Width = 40;
            // 
            // colT2
            // 
            this.colT2.AppearanceHeader.Options.UseTextOptions = true;
            this.colT2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colT2.Caption = "T2";
            this.colT2.CustomizationCaption = "T2";
            this.colT2.FieldName = "currT2";
            this.colT2.MinWidth = 40;
            this.colT2.Name = "colT2";
            this.colT2.OptionsColumn.AllowEdit = false;
            this.colT2.OptionsColumn.FixedWidth = true;
            this.colT2.Width = 40;
            // 
            // colT3
            // 
            this.colT3.AppearanceHeader.Options.UseTextOptions = true;
            this.colT3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colT3.Caption = "T3";
            this.colT3.CustomizationCaption = "T3";
            this.colT3.FieldName = "currT3";
            this.colT3.MinWidth = 40;
            this.colT3.Name = "colT3";
            this.colT3.OptionsColumn.AllowEdit = false;
            this.colT3.OptionsColumn.FixedWidth = true;
            this.colT3.Width = 40;
            // 
            // colT4
            // 
            this.colT4.AppearanceHeader.Options.UseTextOptions = true;
            this.colT4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colT4.Caption = "T4";
            this.colT4.CustomizationCaption = "T4";
            this.colT4.FieldName = "currT4";
            this.colT4.MinWidth = 40;
            this.colT4.Name = "colT4";
            this.colT4.OptionsColumn.AllowEdit = false;
            this.colT4.OptionsColumn.FixedWidth = true;
            this.colT4.Width = 40;
            // 
            // colT5
            // 
            this.colT5.AppearanceHeader.Options.UseTextOptions = true;
            this.colT5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colT5.Caption = "T5";
            this.colT5.CustomizationCaption = "T5";
            this.colT5.FieldName = "currT5";
            this.colT5.MinWidth = 40;
            this.colT5.Name = "colT5";
            this.colT5.OptionsColumn.AllowEdit = false;
            this.colT5.OptionsColumn.FixedWidth = true;
            this.colT5.Width = 40;
            // 
            // colT6
            // 
            this.colT6.AppearanceHeader.Options.UseTextOptions = true;
            this.colT6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colT6.Caption = "T6";
            this.colT6.CustomizationCaption = "T6";
            this.colT6.FieldName = "currT6";
            this.colT6.MinWidth = 40;
            this.colT6.Name = "colT6";
            this.colT6.OptionsColumn.AllowEdit = false;
            this.colT6.OptionsColumn.FixedWidth = true;
            this.colT6.Width = 40;
            // 
            // colT7
            // 
            this.colT7.AppearanceHeader.Options.UseTextOptions = true;
            this.colT7.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colT7.Caption = "T7";
            this.colT7.CustomizationCaption = "T7";
            this.colT7.FieldName = "currT7";
            this.colT7.MinWidth = 40;
            this.colT7.Name = "colT7";
            this.colT7.OptionsColumn.AllowEdit = false;
            this.colT7.OptionsColumn.FixedWidth = true;
            this.colT7.Width = 40;
            // 
            // colT8
            // 
            this.colT8.AppearanceHeader.Options.UseTextOptions = true;
            this.colT8.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colT8.Caption = "T8";
            this.colT8.CustomizationCaption = "T8";
            this.colT8.FieldName = "currT8";
            this.colT8.MinWidth = 40;
            this.colT8.Name = "colT8";
            this.colT8.OptionsColumn.AllowEdit = false;
            this.colT8.OptionsColumn.FixedWidth = true;
            this.colT8.Width = 40;
            // 
            // colSpeedOverflow
            // 
            this.colSpeedOverflow.Caption = "stateSpeedOverflow";
            this.colSpeedOverflow.FieldName = "stateSpeedOverflow";
            this.colSpeedOverflow.Name = "colSpeedOverflow";
            this.colSpeedOverflow.OptionsColumn.AllowEdit = false;
            this.colSpeedOverflow.OptionsColumn.AllowFocus = false;
            this.colSpeedOverflow.OptionsColumn.AllowMove = false;
            this.colSpeedOverflow.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colSpeedOverflow.OptionsColumn.AllowSize = false;
            this.colSpeedOverflow.OptionsColumn.AllowSort = false;
            this.colSpeedOverflow.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // colIsGroup
            // 
            this.colIsGroup.FieldName = "IsGroup";
            this.colIsGroup.Name = "colIsGroup";
            this.colIsGroup.OptionsColumn.AllowEdit = false;
            this.colIsGroup.OptionsColumn.AllowFocus = false;
            this.colIsGroup.OptionsColumn.AllowMove = false;
            this.colIsGroup.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colIsGroup.OptionsColumn.AllowSize = false;
            this.colIsGroup.OptionsColumn.AllowSort = false;
            this.colIsGroup.OptionsColumn.ShowInCustomizationForm = false;
            this.colIsGroup.Width = 38;
            // 
            // tlCarList
            // 
            this.tlCarList.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
            this.tlCarList.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.White;
            this.tlCarList.Appearance.FocusedCell.BorderColor = System.Drawing.Color.White;
            this.tlCarList.Appearance.FocusedCell.Options.UseBackColor = true;
            this.tlCarList.Appearance.FocusedCell.Options.UseBorderColor = true;
            this.tlCarList.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(220)))), ((int)(((byte)(244)))));
            this.tlCarList.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.White;
            this.tlCarList.Appearance.FocusedRow.BorderColor = System.Drawing.Color.White;
            this.tlCarList.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.tlCarList.Appearance.FocusedRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.tlCarList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.tlCarList.Appearance.FocusedRow.Options.UseBorderColor = true;
            this.tlCarList.Appearance.FocusedRow.Options.UseForeColor = true;
            this.tlCarList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colID,
            this.colIsGroup,
            this.ColParentID,
            this.colName,
            this.colNotifyBlink,
            this.colCarDevice,
            this.colPhoto,
            this.colRing,
            this.colTelNum,
            this.colPriem,
            this.colPlace,
            this.colMove,
            this.colKT,
            this.colZones,
            this.colSpeedOverflow,
            this.colSpeed,
            this.colSens1,
            this.colSens2,
            this.colSens3,
            this.colSens4,
            this.colSens5,
            this.colSens6,
            this.colSens7,
            this.colSens8,
            this.colState1,
            this.colState2,
            this.colState3,
            this.colState4,
            this.colState5,
            this.colState6,
            this.colState7,
            this.colState8,
            this.colT1,
            this.colT2,
            this.colT3,
            this.colT4,
            this.colT5,
            this.colT6,
            this.colT7,
            this.colT8,
            this.colOnTrip,
            this.colPower});
            this.tlCarList.ColumnsImageList = this.imageCollection2;
            this.tlCarList.CustomizationFormBounds = new System.Drawing.Rectangle(829, 606, 208, 184);
            this.tlCarList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlCarList.DragExpandDelay = 300;
            this.tlCarList.DragNodesMode = DevExpress.XtraTreeList.TreeListDragNodesMode.Standard;
            tlCarListStyleFormatSpeedOverflow.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            tlCarListStyleFormatSpeedOverflow.Appearance.ForeColor = System.Drawing.Color.Red;
            tlCarListStyleFormatSpeedOverflow.Appearance.Options.UseFont = true;
            tlCarListStyleFormatSpeedOverflow.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormatSpeedOverflow.Column = this.colSpeed;
            tlCarListStyleFormatSpeedOverflow.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormatSpeedOverflow.Expression = "[stateSpeedOverflow]";
            tlCarListStyleFormat1.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat1.Appearance.ForeColor = System.Drawing.Color.Red;
            tlCarListStyleFormat1.Appearance.Options.UseFont = true;
            tlCarListStyleFormat1.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat1.Column = this.colT1;
            tlCarListStyleFormat1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat1.Expression = "[stateT1] == 1";
            tlCarListStyleFormat2.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat2.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            tlCarListStyleFormat2.Appearance.Options.UseFont = true;
            tlCarListStyleFormat2.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat2.Column = this.colT1;
            tlCarListStyleFormat2.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat2.Expression = "[stateT1] == 2";
            tlCarListStyleFormat3.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat3.Appearance.ForeColor = System.Drawing.Color.Blue;
            tlCarListStyleFormat3.Appearance.Options.UseFont = true;
            tlCarListStyleFormat3.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat3.Column = this.colT1;
            tlCarListStyleFormat3.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat3.Expression = "[stateT1] == 4";
            tlCarListStyleFormat4.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat4.Appearance.ForeColor = System.Drawing.Color.Red;
            tlCarListStyleFormat4.Appearance.Options.UseFont = true;
            tlCarListStyleFormat4.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat4.Column = this.colT2;
            tlCarListStyleFormat4.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat4.Expression = "[stateT2] == 1";
            tlCarListStyleFormat5.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat5.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            tlCarListStyleFormat5.Appearance.Options.UseFont = true;
            tlCarListStyleFormat5.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat5.Column = this.colT2;
            tlCarListStyleFormat5.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat5.Expression = "[stateT2] == 2";
            tlCarListStyleFormat6.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat6.Appearance.ForeColor = System.Drawing.Color.Blue;
            tlCarListStyleFormat6.Appearance.Options.UseFont = true;
            tlCarListStyleFormat6.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat6.Column = this.colT2;
            tlCarListStyleFormat6.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat6.Expression = "[stateT2] == 4";
            tlCarListStyleFormat7.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat7.Appearance.ForeColor = System.Drawing.Color.Red;
            tlCarListStyleFormat7.Appearance.Options.UseFont = true;
            tlCarListStyleFormat7.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat7.Column = this.colT3;
            tlCarListStyleFormat7.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat7.Expression = "[stateT3] == 1";
            tlCarListStyleFormat8.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat8.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            tlCarListStyleFormat8.Appearance.Options.UseFont = true;
            tlCarListStyleFormat8.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat8.Column = this.colT3;
            tlCarListStyleFormat8.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat8.Expression = "[stateT3] == 2";
            tlCarListStyleFormat9.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat9.Appearance.ForeColor = System.Drawing.Color.Blue;
            tlCarListStyleFormat9.Appearance.Options.UseFont = true;
            tlCarListStyleFormat9.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat9.Column = this.colT3;
            tlCarListStyleFormat9.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat9.Expression = "[stateT3] == 4";
            tlCarListStyleFormat10.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat10.Appearance.ForeColor = System.Drawing.Color.Red;
            tlCarListStyleFormat10.Appearance.Options.UseFont = true;
            tlCarListStyleFormat10.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat10.Column = this.colT4;
            tlCarListStyleFormat10.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat10.Expression = "[stateT4] == 1";
            tlCarListStyleFormat11.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat11.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            tlCarListStyleFormat11.Appearance.Options.UseFont = true;
            tlCarListStyleFormat11.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat11.Column = this.colT4;
            tlCarListStyleFormat11.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat11.Expression = "[stateT4] == 2";
            tlCarListStyleFormat12.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat12.Appearance.ForeColor = System.Drawing.Color.Blue;
            tlCarListStyleFormat12.Appearance.Options.UseFont = true;
            tlCarListStyleFormat12.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat12.Column = this.colT4;
            tlCarListStyleFormat12.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat12.Expression = "[stateT4] == 4";
            tlCarListStyleFormat13.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat13.Appearance.ForeColor = System.Drawing.Color.Red;
            tlCarListStyleFormat13.Appearance.Options.UseFont = true;
            tlCarListStyleFormat13.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat13.Column = this.colT5;
            tlCarListStyleFormat13.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat13.Expression = "[stateT5] == 1";
            tlCarListStyleFormat14.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat14.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            tlCarListStyleFormat14.Appearance.Options.UseFont = true;
            tlCarListStyleFormat14.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat14.Column = this.colT5;
            tlCarListStyleFormat14.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat14.Expression = "[stateT5] == 2";
            tlCarListStyleFormat15.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat15.Appearance.ForeColor = System.Drawing.Color.Blue;
            tlCarListStyleFormat15.Appearance.Options.UseFont = true;
            tlCarListStyleFormat15.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat15.Column = this.colT5;
            tlCarListStyleFormat15.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat15.Expression = "[stateT5] == 4";
            tlCarListStyleFormat16.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat16.Appearance.ForeColor = System.Drawing.Color.Red;
            tlCarListStyleFormat16.Appearance.Options.UseFont = true;
            tlCarListStyleFormat16.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat16.Column = this.colT6;
            tlCarListStyleFormat16.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat16.Expression = "[stateT6] == 1";
            tlCarListStyleFormat17.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat17.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            tlCarListStyleFormat17.Appearance.Options.UseFont = true;
            tlCarListStyleFormat17.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat17.Column = this.colT6;
            tlCarListStyleFormat17.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat17.Expression = "[stateT6] == 2";
            tlCarListStyleFormat18.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat18.Appearance.ForeColor = System.Drawing.Color.Blue;
            tlCarListStyleFormat18.Appearance.Options.UseFont = true;
            tlCarListStyleFormat18.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat18.Column = this.colT6;
            tlCarListStyleFormat18.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat18.Expression = "[stateT6] == 4";
            tlCarListStyleFormat19.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat19.Appearance.ForeColor = System.Drawing.Color.Red;
            tlCarListStyleFormat19.Appearance.Options.UseFont = true;
            tlCarListStyleFormat19.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat19.Column = this.colT7;
            tlCarListStyleFormat19.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat19.Expression = "[stateT7] == 1";
            tlCarListStyleFormat20.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat20.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            tlCarListStyleFormat20.Appearance.Options.UseFont = true;
            tlCarListStyleFormat20.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat20.Column = this.colT7;
            tlCarListStyleFormat20.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat20.Expression = "[stateT7] == 2";
            tlCarListStyleFormat21.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat21.Appearance.ForeColor = System.Drawing.Color.Blue;
            tlCarListStyleFormat21.Appearance.Options.UseFont = true;
            tlCarListStyleFormat21.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat21.Column = this.colT7;
            tlCarListStyleFormat21.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat21.Expression = "[stateT7] == 4";
            tlCarListStyleFormat22.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat22.Appearance.ForeColor = System.Drawing.Color.Red;
            tlCarListStyleFormat22.Appearance.Options.UseFont = true;
            tlCarListStyleFormat22.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat22.Column = this.colT8;
            tlCarListStyleFormat22.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat22.Expression = "[stateT8] == 1";
            tlCarListStyleFormat23.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat23.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            tlCarListStyleFormat23.Appearance.Options.UseFont = true;
            tlCarListStyleFormat23.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat23.Column = this.colT8;
            tlCarListStyleFormat23.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat23.Expression = "[stateT8] == 2";
            tlCarListStyleFormat24.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            tlCarListStyleFormat24.Appearance.ForeColor = System.Drawing.Color.Blue;
            tlCarListStyleFormat24.Appearance.Options.UseFont = true;
            tlCarListStyleFormat24.Appearance.Options.UseForeColor = true;
            tlCarListStyleFormat24.Column = this.colT8;
            tlCarListStyleFormat24.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            tlCarListStyleFormat24.Expression = "[stateT8] == 4";
            this.tlCarList.FormatConditions.AddRange(new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition[] {
            tlCarListStyleFormatSpeedOverflow,
            tlCarListStyleFormat1,
            tlCarListStyleFormat2,
            tlCarListStyleFormat3,
            tlCarListStyleFormat4,
            tlCarListStyleFormat5,
            tlCarListStyleFormat6,
            tlCarListStyleFormat7,
            tlCarListStyleFormat8,
            tlCarListStyleFormat9,
            tlCarListStyleFormat10,
            tlCarListStyleFormat11,
            tlCarListStyleFormat12,
            tlCarListStyleFormat13,
            tlCarListStyleFormat14,
            tlCarListStyleFormat15,
            tlCarListStyleFormat16,
            tlCarListStyleFormat17,
            tlCarListStyleFormat18,
            tlCarListStyleFormat19,
            tlCarListStyleFormat20,
            tlCarListStyleFormat21,
            tlCarListStyleFormat22,
            tlCarListStyleFormat23,
            tlCarListStyleFormat24});
            this.tlCarList.Location = new System.Drawing.Point(0, 31);
            this.tlCarList.MinimumSize = new System.Drawing.Size(150, 150);
            this.tlCarList.Name = "tlCarList";
            this.tlCarList.OptionsBehavior.DragNodes = true;
            this.tlCarList.OptionsBehavior.Editable = false;
            this.tlCarList.OptionsBehavior.ShowEditorOnMouseUp = true;
            this.tlCarList.OptionsNavigation.MoveOnEdit = false;
            this.tlCarList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tlCarList.OptionsSelection.MultiSelect = true;
            this.tlCarList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.tlCarList.OptionsView.ShowHorzLines = false;
            this.tlCarList.OptionsView.ShowIndentAsRowStyle = true;
            this.tlCarList.OptionsView.ShowIndicator = false;
            this.tlCarList.OptionsView.ShowVertLines = false;
            this.tlCarList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1,
            this.icmbPriem,
            this.icmbPlace,
            this.icmbSens1,
            this.icmbSens2,
            this.icmbSens3,
            this.icmbSens4,
            this.icmbSens5,
            this.icmbSens6,
            this.icmbSens7,
            this.icmbSens8,
            this.icmbMove,
            this.icmbRing,
            this.icmbOnTrip,
            this.icmbPower,
            this.icmbPhoto});
            this.tlCarList.RowHeight = 18;
            this.tlCarList.Size = new System.Drawing.Size(214, 563);
            this.tlCarList.TabIndex = 1;
            this.tlCarList.TreeLevelWidth = 12;
            this.tlCarList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.None;
            this.tlCarList.ColumnChanged += new DevExpress.XtraTreeList.ColumnChangedEventHandler(this.tlCarList_ColumnChanged);
            this.tlCarList.ColumnWidthChanged += new DevExpress.XtraTreeList.ColumnWidthChangedEventHandler(this.tlCarList_ColumnWidthChanged);
            this.tlCarList.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.tlCarList_CustomNodeCellEdit);
            this.tlCarList.GetNodeDisplayValue += new DevExpress.XtraTreeList.GetNodeDisplayValueEventHandler(this.tlCarList_GetNodeDisplayValue);
            this.tlCarList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tlCarList_FocusedNodeChanged);
            this.tlCarList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tlCarList_CustomDrawNodeCell);
            this.tlCarList.CustomDrawNodeButton += new DevExpress.XtraTreeList.CustomDrawNodeButtonEventHandler(this.tlCarList_CustomDrawNodeButton);
            this.tlCarList.DragDrop += new System.Windows.Forms.DragEventHandler(this.tlCarList_DragDrop);
            this.tlCarList.DragEnter += new System.Windows.Forms.DragEventHandler(this.tlCarList_DragEnter);
            this.tlCarList.DragOver += new System.Windows.Forms.DragEventHandler(this.tlCarList_DragOver);
            this.tlCarList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tlCarList_KeyDown);
            this.tlCarList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tlCarList_MouseClick);
            this.tlCarList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tlCarList_MouseDoubleClick);
            this.tlCarList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tlCarList_MouseUp);
            // 
            // colID
            // 
            this.colID.Caption = "ID";
            this.colID.FieldName = "ID";
            this.colID.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colID.Name = "colID";
            this.colID.OptionsColumn.AllowEdit = false;
            this.colID.OptionsColumn.AllowFocus = false;
            this.colID.OptionsColumn.AllowMove = false;
            this.colID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colID.OptionsColumn.AllowSize = false;
            this.colID.OptionsColumn.ShowInCustomizationForm = false;
            this.colID.Width = 38;
            // 
            // ColParentID
            // 
            this.ColParentID.FieldName = "ParentID";
            this.ColParentID.Name = "ColParentID";
            this.ColParentID.OptionsColumn.AllowEdit = false;
            this.ColParentID.OptionsColumn.AllowFocus = false;
            this.ColParentID.OptionsColumn.AllowMove = false;
            this.ColParentID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.ColParentID.OptionsColumn.AllowSize = false;
            this.ColParentID.OptionsColumn.AllowSort = false;
            this.ColParentID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // colName
            // 
            this.colName.AppearanceHeader.Options.UseTextOptions = true;
            this.colName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colName.Caption = "ТС";
            this.colName.CustomizationCaption = "ТС";
            this.colName.FieldName = "Name";
            this.colName.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;
            this.colName.MinWidth = 100;
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowMove = false;
            this.colName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colName.OptionsColumn.ShowInCustomizationForm = false;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 100;
            // 
            // colNotifyBlink
            // 
            this.colNotifyBlink.ColumnEdit = this.repositoryItemPictureEdit1;
            this.colNotifyBlink.FieldName = " ";
            this.colNotifyBlink.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;
            this.colNotifyBlink.MinWidth = 22;
            this.colNotifyBlink.Name = "colNotifyBlink";
            this.colNotifyBlink.OptionsColumn.AllowEdit = false;
            this.colNotifyBlink.OptionsColumn.AllowFocus = false;
            this.colNotifyBlink.OptionsColumn.AllowMove = false;
            this.colNotifyBlink.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colNotifyBlink.OptionsColumn.AllowSize = false;
            this.colNotifyBlink.OptionsColumn.AllowSort = false;
            this.colNotifyBlink.OptionsColumn.FixedWidth = true;
            this.colNotifyBlink.OptionsColumn.ReadOnly = true;
            this.colNotifyBlink.OptionsColumn.ShowInCustomizationForm = false;
            this.colNotifyBlink.Visible = true;
            this.colNotifyBlink.VisibleIndex = 1;
            this.colNotifyBlink.Width = 22;
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.CustomHeight = 1;
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // colCarDevice
            // 
            this.colCarDevice.Caption = "№ прибора";
            this.colCarDevice.CustomizationCaption = "№ прибора";
            this.colCarDevice.FieldName = "CarDevice";
            this.colCarDevice.Name = "colCarDevice";
            this.colCarDevice.OptionsColumn.AllowEdit = false;
            this.colCarDevice.Width = 38;
            // 
            // colPhoto
            // 
            this.colPhoto.Caption = "Фотоснимок";
            this.colPhoto.ColumnEdit = this.icmbPhoto;
            this.colPhoto.FieldName = "CanPhoto";
            this.colPhoto.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colPhoto.ImageIndex = 33;
            this.colPhoto.MinWidth = 25;
            this.colPhoto.Name = "colPhoto";
            this.colPhoto.OptionsColumn.AllowEdit = false;
            this.colPhoto.OptionsColumn.AllowSize = false;
            this.colPhoto.OptionsColumn.AllowSort = false;
            this.colPhoto.OptionsColumn.FixedWidth = true;
            this.colPhoto.OptionsColumn.ReadOnly = true;
            this.colPhoto.Width = 25;
            // 
            // icmbPhoto
            // 
            this.icmbPhoto.AutoHeight = false;
            this.icmbPhoto.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Сделать фотоснимок", true, 33),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Контроль фотоснимков выключен", false, 34)});
            this.icmbPhoto.LargeImages = this.imageCollection2;
            this.icmbPhoto.Name = "icmbPhoto";
            // 
            // imageCollection2
            // 
            this.imageCollection2.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection2.ImageStream")));
            this.imageCollection2.Images.SetKeyName(0, "AG_NA.png");
            this.imageCollection2.Images.SetKeyName(1, "AG_priem.png");
            this.imageCollection2.Images.SetKeyName(2, "AG_priemGR.png");
            this.imageCollection2.Images.SetKeyName(3, "AG_power.png");
            this.imageCollection2.Images.SetKeyName(4, "AG_powerGR.png");
            this.imageCollection2.Images.SetKeyName(5, "AG_stop.png");
            this.imageCollection2.Images.SetKeyName(6, "AG_stopGR.png");
            this.imageCollection2.Images.SetKeyName(7, "AG_zone.png");
            this.imageCollection2.Images.SetKeyName(8, "AG_zoneGR.png");
            this.imageCollection2.Images.SetKeyName(9, "AG_speed.gif");
            this.imageCollection2.Images.SetKeyName(10, "AG_speedGR.gif");
            this.imageCollection2.Images.SetKeyName(11, "AG_sens1.gif");
            this.imageCollection2.Images.SetKeyName(12, "AG_sens1GR.gif");
            this.imageCollection2.Images.SetKeyName(13, "AG_sens2.gif");
            this.imageCollection2.Images.SetKeyName(14, "AG_sens2GR.gif");
            this.imageCollection2.Images.SetKeyName(15, "AG_sens3.gif");
            this.imageCollection2.Images.SetKeyName(16, "AG_sens3GR.gif");
            this.imageCollection2.Images.SetKeyName(17, "AG_sens4.gif");
            this.imageCollection2.Images.SetKeyName(18, "AG_sens4GR.gif");
            this.imageCollection2.Images.SetKeyName(19, "AG_sens5.gif");
            this.imageCollection2.Images.SetKeyName(20, "AG_sens5GR.gif");
            this.imageCollection2.Images.SetKeyName(21, "AG_sens6.gif");
            this.imageCollection2.Images.SetKeyName(22, "AG_sens6GR.gif");
            this.imageCollection2.Images.SetKeyName(23, "AG_sens7.gif");
            this.imageCollection2.Images.SetKeyName(24, "AG_sens7GR.gif");
            this.imageCollection2.Images.SetKeyName(25, "AG_sens8.gif");
            this.imageCollection2.Images.SetKeyName(26, "AG_sens8GR.gif");
            this.imageCollection2.Images.SetKeyName(27, "call.png");
            this.imageCollection2.Images.SetKeyName(28, "cal_disl.png");
            this.imageCollection2.Images.SetKeyName(29, "OnTrip.png");
            this.imageCollection2.Images.SetKeyName(30, "OffTrip.png");
            this.imageCollection2.Images.SetKeyName(31, "AG_power.gif");
            this.imageCollection2.Images.SetKeyName(32, "AG_powerGR.gif");
            this.imageCollection2.Images.SetKeyName(33, "camera.png");
            this.imageCollection2.Images.SetKeyName(34, "cameraGR.png");
            // 
            // colRing
            // 
            this.colRing.Caption = "Звонок";
            this.colRing.ColumnEdit = this.icmbRing;
            this.colRing.FieldName = "CanRing";
            this.colRing.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colRing.ImageIndex = 27;
            this.colRing.MinWidth = 25;
            this.colRing.Name = "colRing";
            this.colRing.OptionsColumn.AllowEdit = false;
            this.colRing.OptionsColumn.AllowSize = false;
            this.colRing.OptionsColumn.AllowSort = false;
            this.colRing.OptionsColumn.FixedWidth = true;
            this.colRing.OptionsColumn.ReadOnly = true;
            this.colRing.Width = 25;
            // 
            // icmbRing
            // 
            this.icmbRing.AutoHeight = false;
            this.icmbRing.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Звонок", true, 27),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не задан телефон или не настроен модем", false, 28)});
            this.icmbRing.LargeImages = this.imageCollection2;
            this.icmbRing.Name = "icmbRing";
            // 
            // colTelNum
            // 
            this.colTelNum.Caption = "№ телефона";
            this.colTelNum.FieldName = "TelNum";
            this.colTelNum.Name = "colTelNum";
            // 
            // colPriem
            // 
            this.colPriem.AppearanceHeader.Options.UseTextOptions = true;
            this.colPriem.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPriem.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.colPriem.Caption = "Прием";
            this.colPriem.ColumnEdit = this.icmbPriem;
            this.colPriem.CustomizationCaption = "Прием";
            this.colPriem.FieldName = "statePriem";
            this.colPriem.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colPriem.ImageIndex = 1;
            this.colPriem.MinWidth = 25;
            this.colPriem.Name = "colPriem";
            this.colPriem.OptionsColumn.AllowEdit = false;
            this.colPriem.OptionsColumn.AllowSize = false;
            this.colPriem.OptionsColumn.FixedWidth = true;
            this.colPriem.Width = 25;
            // 
            // icmbPriem
            // 
            this.icmbPriem.AutoHeight = false;
            this.icmbPriem.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", -1, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Нет приема", 1, 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Есть прием", 2, 1)});
            this.icmbPriem.LargeImages = this.imageCollection2;
            this.icmbPriem.Name = "icmbPriem";
            // 
            // colPlace
            // 
            this.colPlace.Caption = "Местоположение";
            this.colPlace.ColumnEdit = this.icmbPlace;
            this.colPlace.CustomizationCaption = "Местоположение";
            this.colPlace.FieldName = "statePlace";
            this.colPlace.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colPlace.ImageIndex = 3;
            this.colPlace.MinWidth = 25;
            this.colPlace.Name = "colPlace";
            this.colPlace.OptionsColumn.AllowEdit = false;
            this.colPlace.OptionsColumn.AllowSize = false;
            this.colPlace.OptionsColumn.FixedWidth = true;
            this.colPlace.Width = 25;
            // 
            // icmbPlace
            // 
            this.icmbPlace.AutoHeight = false;
            this.icmbPlace.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", -1, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Координаты неопределены", 1, 4),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Координаты определены", 2, 3)});
            this.icmbPlace.LargeImages = this.imageCollection2;
            this.icmbPlace.Name = "icmbPlace";
            // 
            // colMove
            // 
            this.colMove.Caption = "Движение/Остановка";
            this.colMove.ColumnEdit = this.icmbMove;
            this.colMove.CustomizationCaption = "Движение/Остановка";
            this.colMove.FieldName = "stateMove";
            this.colMove.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colMove.ImageIndex = 5;
            this.colMove.MinWidth = 25;
            this.colMove.Name = "colMove";
            this.colMove.OptionsColumn.AllowEdit = false;
            this.colMove.OptionsColumn.AllowSize = false;
            this.colMove.OptionsColumn.FixedWidth = true;
            this.colMove.Width = 25;
            // 
            // icmbMove
            // 
            this.icmbMove.AutoHeight = false;
            this.icmbMove.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", -1, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Остановка", 1, 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("В движении", 2, 6)});
            this.icmbMove.LargeImages = this.imageCollection2;
            this.icmbMove.Name = "icmbMove";
            // 
            // colKT
            // 
            this.colKT.AppearanceHeader.Options.UseTextOptions = true;
            this.colKT.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colKT.Caption = "КТ";
            this.colKT.CustomizationCaption = "КТ";
            this.colKT.FieldName = "stateKT";
            this.colKT.Name = "colKT";
            this.colKT.OptionsColumn.AllowEdit = false;
            this.colKT.Width = 20;
            // 
            // colZones
            // 
            this.colZones.AppearanceHeader.Options.UseTextOptions = true;
            this.colZones.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colZones.Caption = "Геозона";
            this.colZones.CustomizationCaption = "Геозона";
            this.colZones.FieldName = "stateZone";
            this.colZones.Name = "colZones";
            this.colZones.OptionsColumn.AllowEdit = false;
            this.colZones.Width = 35;
            // 
            // colSens1
            // 
            this.colSens1.Caption = "Датчик 1";
            this.colSens1.ColumnEdit = this.icmbSens1;
            this.colSens1.CustomizationCaption = "Датчик 1";
            this.colSens1.FieldName = "stateSens1";
            this.colSens1.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colSens1.ImageIndex = 11;
            this.colSens1.MinWidth = 25;
            this.colSens1.Name = "colSens1";
            this.colSens1.OptionsColumn.AllowEdit = false;
            this.colSens1.OptionsColumn.AllowSize = false;
            this.colSens1.OptionsColumn.FixedWidth = true;
            this.colSens1.OptionsColumn.ReadOnly = true;
            this.colSens1.Width = 25;
            // 
            // icmbSens1
            // 
            this.icmbSens1.AutoHeight = false;
            this.icmbSens1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", -1, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик включен", 2, 11),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик выключен", 1, 12)});
            this.icmbSens1.LargeImages = this.imageCollection2;
            this.icmbSens1.Name = "icmbSens1";
            // 
            // colSens2
            // 
            this.colSens2.Caption = "Датчик 2";
            this.colSens2.ColumnEdit = this.icmbSens2;
            this.colSens2.CustomizationCaption = "Датчик 2";
            this.colSens2.FieldName = "stateSens2";
            this.colSens2.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colSens2.ImageIndex = 13;
            this.colSens2.MinWidth = 25;
            this.colSens2.Name = "colSens2";
            this.colSens2.OptionsColumn.AllowEdit = false;
            this.colSens2.OptionsColumn.AllowSize = false;
            this.colSens2.OptionsColumn.FixedWidth = true;
            this.colSens2.OptionsColumn.ReadOnly = true;
            this.colSens2.Width = 25;
            // 
            // icmbSens2
            // 
            this.icmbSens2.AutoHeight = false;
            this.icmbSens2.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", -1, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик включен", 2, 13),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик выключен", 1, 14)});
            this.icmbSens2.LargeImages = this.imageCollection2;
            this.icmbSens2.Name = "icmbSens2";
            // 
            // colSens3
            // 
            this.colSens3.Caption = "Датчик 3";
            this.colSens3.ColumnEdit = this.icmbSens3;
            this.colSens3.CustomizationCaption = "Датчик 3";
            this.colSens3.FieldName = "stateSens3";
            this.colSens3.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colSens3.ImageIndex = 15;
            this.colSens3.MinWidth = 25;
            this.colSens3.Name = "colSens3";
            this.colSens3.OptionsColumn.AllowEdit = false;
            this.colSens3.OptionsColumn.AllowSize = false;
            this.colSens3.OptionsColumn.FixedWidth = true;
            this.colSens3.OptionsColumn.ReadOnly = true;
            this.colSens3.Width = 25;
            // 
            // icmbSens3
            // 
            this.icmbSens3.AutoHeight = false;
            this.icmbSens3.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", -1, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик включен", 2, 15),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик выключен", 1, 16)});
            this.icmbSens3.LargeImages = this.imageCollection2;
            this.icmbSens3.Name = "icmbSens3";
            // 
            // colSens4
            // 
            this.colSens4.Caption = "Датчик 4";
            this.colSens4.ColumnEdit = this.icmbSens4;
            this.colSens4.CustomizationCaption = "Датчик 4";
            this.colSens4.FieldName = "stateSens4";
            this.colSens4.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colSens4.ImageIndex = 17;
            this.colSens4.MinWidth = 25;
            this.colSens4.Name = "colSens4";
            this.colSens4.OptionsColumn.AllowEdit = false;
            this.colSens4.OptionsColumn.AllowSize = false;
            this.colSens4.OptionsColumn.FixedWidth = true;
            this.colSens4.OptionsColumn.ReadOnly = true;
            this.colSens4.Width = 25;
            // 
            // icmbSens4
            // 
            this.icmbSens4.AutoHeight = false;
            this.icmbSens4.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", -1, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик включен", 2, 17),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик выключен", 1, 18)});
            this.icmbSens4.LargeImages = this.imageCollection2;
            this.icmbSens4.Name = "icmbSens4";
            // 
            // colSens5
            // 
            this.colSens5.Caption = "Датчик 5";
            this.colSens5.ColumnEdit = this.icmbSens5;
            this.colSens5.CustomizationCaption = "Датчик 5";
            this.colSens5.FieldName = "stateSens5";
            this.colSens5.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colSens5.ImageIndex = 19;
            this.colSens5.MinWidth = 25;
            this.colSens5.Name = "colSens5";
            this.colSens5.OptionsColumn.AllowEdit = false;
            this.colSens5.OptionsColumn.AllowSize = false;
            this.colSens5.OptionsColumn.FixedWidth = true;
            this.colSens5.OptionsColumn.ReadOnly = true;
            this.colSens5.Width = 25;
            // 
            // icmbSens5
            // 
            this.icmbSens5.AutoHeight = false;
            this.icmbSens5.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", -1, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик включен", 2, 19),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик выключен", 1, 20)});
            this.icmbSens5.LargeImages = this.imageCollection2;
            this.icmbSens5.Name = "icmbSens5";
            // 
            // colSens6
            // 
            this.colSens6.Caption = "Датчик 6";
            this.colSens6.ColumnEdit = this.icmbSens6;
            this.colSens6.CustomizationCaption = "Датчик 6";
            this.colSens6.FieldName = "stateSens6";
            this.colSens6.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colSens6.ImageIndex = 21;
            this.colSens6.MinWidth = 25;
            this.colSens6.Name = "colSens6";
            this.colSens6.OptionsColumn.AllowEdit = false;
            this.colSens6.OptionsColumn.AllowSize = false;
            this.colSens6.OptionsColumn.FixedWidth = true;
            this.colSens6.OptionsColumn.ReadOnly = true;
            this.colSens6.Width = 25;
            // 
            // icmbSens6
            // 
            this.icmbSens6.AutoHeight = false;
            this.icmbSens6.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", -1, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик включен", 2, 21),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик выключен", 1, 22)});
            this.icmbSens6.LargeImages = this.imageCollection2;
            this.icmbSens6.Name = "icmbSens6";
            // 
            // colSens7
            // 
            this.colSens7.Caption = "Датчик 7";
            this.colSens7.ColumnEdit = this.icmbSens7;
            this.colSens7.CustomizationCaption = "Датчик 7";
            this.colSens7.FieldName = "stateSens7";
            this.colSens7.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colSens7.ImageIndex = 23;
            this.colSens7.MinWidth = 25;
            this.colSens7.Name = "colSens7";
            this.colSens7.OptionsColumn.AllowEdit = false;
            this.colSens7.OptionsColumn.AllowSize = false;
            this.colSens7.OptionsColumn.FixedWidth = true;
            this.colSens7.OptionsColumn.ReadOnly = true;
            this.colSens7.Width = 25;
            // 
            // icmbSens7
            // 
            this.icmbSens7.AutoHeight = false;
            this.icmbSens7.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", -1, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик включен", 2, 23),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик выключен", 1, 24)});
            this.icmbSens7.LargeImages = this.imageCollection2;
            this.icmbSens7.Name = "icmbSens7";
            // 
            // colSens8
            // 
            this.colSens8.Caption = "Датчик 8";
            this.colSens8.ColumnEdit = this.icmbSens8;
            this.colSens8.CustomizationCaption = "Датчик 8";
            this.colSens8.FieldName = "stateSens8";
            this.colSens8.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colSens8.ImageIndex = 25;
            this.colSens8.MinWidth = 25;
            this.colSens8.Name = "colSens8";
            this.colSens8.OptionsColumn.AllowEdit = false;
            this.colSens8.OptionsColumn.AllowSize = false;
            this.colSens8.OptionsColumn.FixedWidth = true;
            this.colSens8.OptionsColumn.ReadOnly = true;
            this.colSens8.Width = 25;
            // 
            // icmbSens8
            // 
            this.icmbSens8.AutoHeight = false;
            this.icmbSens8.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", -1, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определено", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик включен", 2, 25),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Датчик выключен", 1, 26)});
            this.icmbSens8.LargeImages = this.imageCollection2;
            this.icmbSens8.Name = "icmbSens8";
            // 
            // colState1
            // 
            this.colState1.Caption = "stateT1";
            this.colState1.FieldName = "stateT1";
            this.colState1.Name = "colState1";
            this.colState1.OptionsColumn.AllowEdit = false;
            this.colState1.OptionsColumn.AllowFocus = false;
            this.colState1.OptionsColumn.AllowMove = false;
            this.colState1.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colState1.OptionsColumn.AllowSize = false;
            this.colState1.OptionsColumn.AllowSort = false;
            this.colState1.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // colState2
            // 
            this.colState2.Caption = "stateT2";
            this.colState2.FieldName = "stateT2";
            this.colState2.Name = "colState2";
            this.colState2.OptionsColumn.AllowEdit = false;
            this.colState2.OptionsColumn.AllowFocus = false;
            this.colState2.OptionsColumn.AllowMove = false;
            this.colState2.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colState2.OptionsColumn.AllowSize = false;
            this.colState2.OptionsColumn.AllowSort = false;
            this.colState2.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // colState3
            // 
            this.colState3.Caption = "stateT3";
            this.colState3.FieldName = "stateT3";
            this.colState3.Name = "colState3";
            this.colState3.OptionsColumn.AllowEdit = false;
            this.colState3.OptionsColumn.AllowFocus = false;
            this.colState3.OptionsColumn.AllowMove = false;
            this.colState3.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colState3.OptionsColumn.AllowSize = false;
            this.colState3.OptionsColumn.AllowSort = false;
            this.colState3.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // colState4
            // 
            this.colState4.Caption = "stateT4";
            this.colState4.FieldName = "stateT4";
            this.colState4.Name = "colState4";
            this.colState4.OptionsColumn.AllowEdit = false;
            this.colState4.OptionsColumn.AllowFocus = false;
            this.colState4.OptionsColumn.AllowMove = false;
            this.colState4.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colState4.OptionsColumn.AllowSize = false;
            this.colState4.OptionsColumn.AllowSort = false;
            this.colState4.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // colState5
            // 
            this.colState5.Caption = "stateT5";
            this.colState5.FieldName = "stateT5";
            this.colState5.Name = "colState5";
            this.colState5.OptionsColumn.AllowEdit = false;
            this.colState5.OptionsColumn.AllowFocus = false;
            this.colState5.OptionsColumn.AllowMove = false;
            this.colState5.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colState5.OptionsColumn.AllowSize = false;
            this.colState5.OptionsColumn.AllowSort = false;
            this.colState5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // colState6
            // 
            this.colState6.Caption = "stateT6";
            this.colState6.FieldName = "stateT6";
            this.colState6.Name = "colState6";
            this.colState6.OptionsColumn.AllowEdit = false;
            this.colState6.OptionsColumn.AllowFocus = false;
            this.colState6.OptionsColumn.AllowMove = false;
            this.colState6.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colState6.OptionsColumn.AllowSize = false;
            this.colState6.OptionsColumn.AllowSort = false;
            this.colState6.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // colState7
            // 
            this.colState7.Caption = "stateT7";
            this.colState7.FieldName = "stateT7";
            this.colState7.Name = "colState7";
            this.colState7.OptionsColumn.AllowEdit = false;
            this.colState7.OptionsColumn.AllowFocus = false;
            this.colState7.OptionsColumn.AllowMove = false;
            this.colState7.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colState7.OptionsColumn.AllowSize = false;
            this.colState7.OptionsColumn.AllowSort = false;
            this.colState7.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // colState8
            // 
            this.colState8.Caption = "stateT8";
            this.colState8.FieldName = "stateT8";
            this.colState8.Name = "colState8";
            this.colState8.OptionsColumn.AllowEdit = false;
            this.colState8.OptionsColumn.AllowFocus = false;
            this.colState8.OptionsColumn.AllowMove = false;
            this.colState8.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colState8.OptionsColumn.AllowSize = false;
            this.colState8.OptionsColumn.AllowSort = false;
            this.colState8.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // colOnTrip
            // 
            this.colOnTrip.Caption = "На рейсе";
            this.colOnTrip.ColumnEdit = this.icmbOnTrip;
            this.colOnTrip.CustomizationCaption = "На рейсе";
            this.colOnTrip.FieldName = "OnTrip";
            this.colOnTrip.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colOnTrip.ImageIndex = 29;
            this.colOnTrip.MinWidth = 25;
            this.colOnTrip.Name = "colOnTrip";
            this.colOnTrip.OptionsColumn.AllowEdit = false;
            this.colOnTrip.OptionsColumn.AllowSize = false;
            this.colOnTrip.OptionsColumn.FixedWidth = true;
            this.colOnTrip.OptionsColumn.ReadOnly = true;
            this.colOnTrip.Width = 25;
            // 
            // icmbOnTrip
            // 
            this.icmbOnTrip.AutoHeight = false;
            this.icmbOnTrip.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("На рейсе", true, 29),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Снят с рейса", false, 30)});
            this.icmbOnTrip.LargeImages = this.imageCollection2;
            this.icmbOnTrip.Name = "icmbOnTrip";
            // 
            // colPower
            // 
            this.colPower.Caption = "Питание";
            this.colPower.ColumnEdit = this.icmbPower;
            this.colPower.CustomizationCaption = "Питание";
            this.colPower.FieldName = "statePower";
            this.colPower.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colPower.ImageIndex = 31;
            this.colPower.MinWidth = 25;
            this.colPower.Name = "colPower";
            this.colPower.OptionsColumn.AllowEdit = false;
            this.colPower.OptionsColumn.AllowSize = false;
            this.colPower.OptionsColumn.FixedWidth = true;
            this.colPower.OptionsColumn.ReadOnly = true;
            this.colPower.Width = 25;
            // 
            // icmbPower
            // 
            this.icmbPower.AutoHeight = false;
            this.icmbPower.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определно", -1, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Не определно", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Есть основное питание", 1, 31),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Нет основного питания", 2, 32)});
            this.icmbPower.LargeImages = this.imageCollection2;
            this.icmbPower.Name = "icmbPower";
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "Edit.ico");
            this.imageCollection1.Images.SetKeyName(1, "AddGroup.ico");
            this.imageCollection1.Images.SetKeyName(2, "AddCar.ico");
            this.imageCollection1.Images.SetKeyName(3, "Delete.ico");
            this.imageCollection1.Images.SetKeyName(4, "EditDis.ico");
            this.imageCollection1.Images.SetKeyName(5, "AddGroupDis.ico");
            this.imageCollection1.Images.SetKeyName(6, "AddCarDis.ico");
            this.imageCollection1.Images.SetKeyName(7, "DeleteDis.ico");
            this.imageCollection1.Images.SetKeyName(8, "Settings.ico");
            this.imageCollection1.Images.SetKeyName(9, "History.ico");
            this.imageCollection1.Images.SetKeyName(10, "TS.ico");
            this.imageCollection1.Images.SetKeyName(11, "folder.ico");
            this.imageCollection1.Images.SetKeyName(12, "folderopen.ico");
            this.imageCollection1.Images.SetKeyName(13, "Icon.ico");
            this.imageCollection1.Images.SetKeyName(14, "IconDis.ico");
            this.imageCollection1.Images.SetKeyName(15, "blinknotify.gif");
            this.imageCollection1.Images.SetKeyName(16, "mainSet.ico");
            this.imageCollection1.Images.SetKeyName(17, "notifySet.ico");
            this.imageCollection1.Images.SetKeyName(18, "info.png");
            this.imageCollection1.Images.SetKeyName(19, "group.png");
            this.imageCollection1.Images.SetKeyName(20, "ungroup.png");
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "АвтоГРАФ - События";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmShowHide,
            this.toolStripMenuItem2,
            this.tsmExit});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(126, 54);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // tsmShowHide
            // 
            this.tsmShowHide.Name = "tsmShowHide";
            this.tsmShowHide.Size = new System.Drawing.Size(125, 22);
            this.tsmShowHide.Text = "Свернуть";
            this.tsmShowHide.Click += new System.EventHandler(this.tsmShowHide_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(122, 6);
            // 
            // tsmExit
            // 
            this.tsmExit.Name = "tsmExit";
            this.tsmExit.Size = new System.Drawing.Size(125, 22);
            this.tsmExit.Text = "Выход";
            this.tsmExit.Click += new System.EventHandler(this.tsmExit_Click);
            // 
            // alertControl1
            // 
            this.alertControl1.AllowHtmlText = true;
            this.alertControl1.AutoFormDelay = 3000;
            this.alertControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.alertControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.alertControl1.ShowCloseButton = false;
            this.alertControl1.ShowPinButton = false;
            this.alertControl1.ShowToolTips = false;
            this.alertControl1.BeforeFormShow += new DevExpress.XtraBars.Alerter.AlertFormEventHandler(this.alertControl1_BeforeFormShow);
            this.alertControl1.FormLoad += new DevExpress.XtraBars.Alerter.AlertFormLoadEventHandler(this.alertControl1_FormLoad);
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar2});
            this.barManager1.DockControls.Add(this.barDockControl1);
            this.barManager1.DockControls.Add(this.barDockControl2);
            this.barManager1.DockControls.Add(this.barDockControl3);
            this.barManager1.DockControls.Add(this.barDockControl4);
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollection1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.popupRenameNode,
            this.popupAddGroup,
            this.popupAddDevice,
            this.popupDelete,
            this.popupDeleteGroup,
            this.barbtnEdit,
            this.barbtnAddCar,
            this.barbtnDelete,
            this.barbtnAddGroup,
            this.barsubbtnAddGroup,
            this.barsubbtnAddSubGroup,
            this.barbtnSettings,
            this.barbtnHistory,
            this.popupSetIcon,
            this.barbtnIcon,
            this.barbtnNotSettings,
            this.barButtonItem1,
            this.barGroupUngroup});
            this.barManager1.MaxItemId = 38;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemRadioGroup1,
            this.repositoryItemTextEdit1,
            this.repositoryItemTextEdit2,
            this.repositoryItemRadioGroup2});
            // 
            // bar1
            // 
            this.bar1.BarName = "Custom 2";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar1.FloatLocation = new System.Drawing.Point(370, 780);
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barGroupUngroup, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnEdit, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnIcon, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnAddGroup, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnAddCar),
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnDelete, true)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Custom 2";
            // 
            // barGroupUngroup
            // 
            this.barGroupUngroup.Id = 37;
            this.barGroupUngroup.ImageIndex = 19;
            this.barGroupUngroup.Name = "barGroupUngroup";
            this.barGroupUngroup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barGroupUngroup_ItemClick);
            // 
            // barbtnEdit
            // 
            this.barbtnEdit.Caption = "barButtonItem1";
            this.barbtnEdit.Enabled = false;
            this.barbtnEdit.Id = 6;
            this.barbtnEdit.ImageIndex = 0;
            this.barbtnEdit.ImageIndexDisabled = 4;
            this.barbtnEdit.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F2));
            this.barbtnEdit.Name = "barbtnEdit";
            toolTipItem11.Text = "Изменить параметры";
            superToolTip11.Items.Add(toolTipItem11);
            this.barbtnEdit.SuperTip = superToolTip11;
            this.barbtnEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupRenameNode_ItemClick);
            // 
            // barbtnIcon
            // 
            this.barbtnIcon.Id = 19;
            this.barbtnIcon.ImageIndex = 13;
            this.barbtnIcon.ImageIndexDisabled = 14;
            this.barbtnIcon.Name = "barbtnIcon";
            toolTipItem12.Text = "Задать иконку";
            superToolTip12.Items.Add(toolTipItem12);
            this.barbtnIcon.SuperTip = superToolTip12;
            this.barbtnIcon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupSetIcon_ItemClick);
            // 
            // barbtnAddGroup
            // 
            this.barbtnAddGroup.Id = 13;
            this.barbtnAddGroup.ImageIndex = 1;
            this.barbtnAddGroup.ImageIndexDisabled = 5;
            this.barbtnAddGroup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barsubbtnAddGroup),
            new DevExpress.XtraBars.LinkPersistInfo(this.barsubbtnAddSubGroup)});
            this.barbtnAddGroup.Name = "barbtnAddGroup";
            this.barbtnAddGroup.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            toolTipItem13.Text = "Добавить группу";
            superToolTip13.Items.Add(toolTipItem13);
            this.barbtnAddGroup.SuperTip = superToolTip13;
            // 
            // barsubbtnAddGroup
            // 
            this.barsubbtnAddGroup.Caption = "Добавить группу";
            this.barsubbtnAddGroup.Id = 14;
            this.barsubbtnAddGroup.Name = "barsubbtnAddGroup";
            this.barsubbtnAddGroup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupAddGroup_ItemClick);
            // 
            // barsubbtnAddSubGroup
            // 
            this.barsubbtnAddSubGroup.Caption = "Добавить подгруппу";
            this.barsubbtnAddSubGroup.Id = 15;
            this.barsubbtnAddSubGroup.Name = "barsubbtnAddSubGroup";
            this.barsubbtnAddSubGroup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupAddGroup_ItemClick);
            // 
            // barbtnAddCar
            // 
            this.barbtnAddCar.Caption = "barButtonItem1";
            this.barbtnAddCar.Enabled = false;
            this.barbtnAddCar.Id = 8;
            this.barbtnAddCar.ImageIndex = 2;
            this.barbtnAddCar.ImageIndexDisabled = 6;
            this.barbtnAddCar.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control)));
            this.barbtnAddCar.Name = "barbtnAddCar";
            toolTipItem14.Text = "Добавить ТС";
            superToolTip14.Items.Add(toolTipItem14);
            this.barbtnAddCar.SuperTip = superToolTip14;
            this.barbtnAddCar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupAddDevice_ItemClick);
            // 
            // barbtnDelete
            // 
            this.barbtnDelete.Caption = "111";
            this.barbtnDelete.Enabled = false;
            this.barbtnDelete.Id = 9;
            this.barbtnDelete.ImageIndex = 3;
            this.barbtnDelete.ImageIndexDisabled = 7;
            this.barbtnDelete.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Delete);
            this.barbtnDelete.Name = "barbtnDelete";
            toolTipItem15.Text = "Удалить";
            superToolTip15.Items.Add(toolTipItem15);
            this.barbtnDelete.SuperTip = superToolTip15;
            this.barbtnDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupDelete_ItemClick);
            // 
            // bar2
            // 
            this.bar2.BarName = "TopMenu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnSettings),
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnHistory),
            new DevExpress.XtraBars.LinkPersistInfo(this.barbtnNotSettings),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DisableClose = true;
            this.bar2.OptionsBar.DisableCustomization = true;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "TopMenu";
            // 
            // barbtnSettings
            // 
            this.barbtnSettings.Id = 16;
            this.barbtnSettings.ImageIndex = 16;
            this.barbtnSettings.Name = "barbtnSettings";
            toolTipItem16.Text = "Общие настройки";
            superToolTip16.Items.Add(toolTipItem16);
            this.barbtnSettings.SuperTip = superToolTip16;
            this.barbtnSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barbtnSettings_ItemClick);
            // 
            // barbtnHistory
            // 
            this.barbtnHistory.Id = 17;
            this.barbtnHistory.ImageIndex = 9;
            this.barbtnHistory.Name = "barbtnHistory";
            toolTipItem17.Text = "История событий";
            superToolTip17.Items.Add(toolTipItem17);
            this.barbtnHistory.SuperTip = superToolTip17;
            this.barbtnHistory.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barbtnHistory_ItemClick);
            // 
            // barbtnNotSettings
            // 
            this.barbtnNotSettings.Id = 20;
            this.barbtnNotSettings.ImageIndex = 17;
            this.barbtnNotSettings.Name = "barbtnNotSettings";
            toolTipItem18.Text = "Настройки оповещений";
            superToolTip18.Items.Add(toolTipItem18);
            this.barbtnNotSettings.SuperTip = superToolTip18;
            this.barbtnNotSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barbtnNotSettings_ItemClick);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Id = 29;
            this.barButtonItem1.ImageIndex = 18;
            this.barButtonItem1.Name = "barButtonItem1";
            toolTipItem19.Text = "О программе...";
            superToolTip19.Items.Add(toolTipItem19);
            this.barButtonItem1.SuperTip = superToolTip19;
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Size = new System.Drawing.Size(214, 31);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 594);
            this.barDockControl2.Size = new System.Drawing.Size(214, 31);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 31);
            this.barDockControl3.Size = new System.Drawing.Size(0, 563);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(214, 31);
            this.barDockControl4.Size = new System.Drawing.Size(0, 563);
            // 
            // popupRenameNode
            // 
            this.popupRenameNode.Caption = "Переименовать";
            this.popupRenameNode.Id = 1;
            this.popupRenameNode.ImageIndex = 0;
            this.popupRenameNode.ImageIndexDisabled = 4;
            this.popupRenameNode.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F2));
            this.popupRenameNode.Name = "popupRenameNode";
            this.popupRenameNode.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupRenameNode_ItemClick);
            // 
            // popupAddGroup
            // 
            this.popupAddGroup.Caption = "Добавить группу";
            this.popupAddGroup.Id = 2;
            this.popupAddGroup.ImageIndex = 1;
            this.popupAddGroup.ImageIndexDisabled = 5;
            this.popupAddGroup.Name = "popupAddGroup";
            this.popupAddGroup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupAddGroup_ItemClick);
            // 
            // popupAddDevice
            // 
            this.popupAddDevice.Caption = "Добавить прибор";
            this.popupAddDevice.Id = 3;
            this.popupAddDevice.ImageIndex = 2;
            this.popupAddDevice.ImageIndexDisabled = 6;
            this.popupAddDevice.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control)));
            this.popupAddDevice.Name = "popupAddDevice";
            this.popupAddDevice.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupAddDevice_ItemClick);
            // 
            // popupDelete
            // 
            this.popupDelete.Caption = "Удалить";
            this.popupDelete.Id = 4;
            this.popupDelete.ImageIndex = 3;
            this.popupDelete.ImageIndexDisabled = 7;
            this.popupDelete.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Delete);
            this.popupDelete.Name = "popupDelete";
            this.popupDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupDelete_ItemClick);
            // 
            // popupDeleteGroup
            // 
            this.popupDeleteGroup.Caption = "Удалить группу";
            this.popupDeleteGroup.Id = 5;
            this.popupDeleteGroup.Name = "popupDeleteGroup";
            // 
            // popupSetIcon
            // 
            this.popupSetIcon.Caption = "Задать иконку";
            this.popupSetIcon.Id = 18;
            this.popupSetIcon.ImageIndex = 13;
            this.popupSetIcon.ImageIndexDisabled = 14;
            this.popupSetIcon.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
            this.popupSetIcon.Name = "popupSetIcon";
            this.popupSetIcon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.popupSetIcon_ItemClick);
            // 
            // repositoryItemRadioGroup1
            // 
            this.repositoryItemRadioGroup1.Name = "repositoryItemRadioGroup1";
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // repositoryItemTextEdit2
            // 
            this.repositoryItemTextEdit2.AutoHeight = false;
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            // 
            // repositoryItemRadioGroup2
            // 
            this.repositoryItemRadioGroup2.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(),
            new DevExpress.XtraEditors.Controls.RadioGroupItem()});
            this.repositoryItemRadioGroup2.Name = "repositoryItemRadioGroup2";
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.popupRenameNode),
            new DevExpress.XtraBars.LinkPersistInfo(this.popupSetIcon, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.popupAddGroup, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.popupAddDevice),
            new DevExpress.XtraBars.LinkPersistInfo(this.popupDelete, true)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // dialogSetIcon
            // 
            this.dialogSetIcon.DefaultExt = "*.ico";
            this.dialogSetIcon.Filter = "Image Files(*.jpg;*.gif;*.bmp;*.png;*.jpeg;*.ico)|*.jpg;*.gif;*.bmp;*.png;*.jpeg;*" +
                ".ico|All Files|*.*";
            // 
            // TZalreZoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(214, 625);
            this.Controls.Add(this.tlCarList);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TZalreZoForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "АвтоГРАФ - События";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MessengerForm_FormClosing);
            this.Load += new System.EventHandler(this.MessengerForm_Load);
            this.Shown += new System.EventHandler(this.TZalreZoForm_Shown);
            this.VisibleChanged += new System.EventHandler(this.MessengerForm_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.tlCarList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbPhoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbRing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbPriem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbPlace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbMove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbSens8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbOnTrip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icmbPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRadioGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemRadioGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCarDevice;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colIsGroup;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ColParentID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colPriem;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsmShowHide;
        private System.Windows.Forms.ToolStripMenuItem tsmExit;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private DevExpress.XtraBars.Alerter.AlertControl alertControl1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem popupRenameNode;
        private DevExpress.XtraBars.BarButtonItem popupAddGroup;
        private DevExpress.XtraBars.BarButtonItem popupAddDevice;
        private DevExpress.XtraBars.BarButtonItem popupDelete;
        private DevExpress.XtraBars.BarButtonItem popupDeleteGroup;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem barbtnEdit;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.BarButtonItem barbtnAddCar;
        private DevExpress.XtraBars.BarButtonItem barbtnDelete;
        private DevExpress.XtraBars.BarSubItem barbtnAddGroup;
        private DevExpress.XtraBars.BarButtonItem barsubbtnAddGroup;
        private DevExpress.XtraBars.BarButtonItem barsubbtnAddSubGroup;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarButtonItem barbtnSettings;
        private DevExpress.XtraBars.BarButtonItem barbtnHistory;
        private DevExpress.XtraBars.BarButtonItem popupSetIcon;
        private System.Windows.Forms.OpenFileDialog dialogSetIcon;
        private DevExpress.XtraBars.BarButtonItem barbtnIcon;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colNotifyBlink;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraBars.BarButtonItem barbtnNotSettings;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox icmbPriem;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox icmbPlace;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox icmbMove;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox icmbSens1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox icmbSens2;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox icmbSens3;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox icmbSens4;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox icmbSens5;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox icmbSens6;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox icmbSens7;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox icmbSens8;
        private DevExpress.Utils.ImageCollection imageCollection2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colPlace;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMove;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colKT;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colZones;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSpeed;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSpeedOverflow;
        private DevExpress.XtraTreeList.TreeList tlCarList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSens1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSens2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSens3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSens4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSens5;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSens6;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSens7;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSens8;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colState1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colState2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colState3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colState4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colState5;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colState6;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colState7;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colState8;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colT1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colT2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colT3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colT4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colT5;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colT6;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colT7;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colT8;
        private DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup repositoryItemRadioGroup1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup repositoryItemRadioGroup2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colTelNum;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colRing;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox icmbRing;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colOnTrip;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox icmbOnTrip;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colPower;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox icmbPower;
        private DevExpress.XtraBars.BarButtonItem barGroupUngroup;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colPhoto;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox icmbPhoto;
    }
}
