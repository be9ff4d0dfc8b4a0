/*
 * Lets the user edit the settings of one notification kind and write them back to parameter
 * objects. UpdateContent uses the `type` value to fill the condition list, set the label text and
 * show the editors that kind needs. It then loads the stored mode, period, file name and redirect
 * flags from `cgp` and clears IsChange. Each editor's change handler sets IsChange again.
 * ParamsSave reads the editors back into `cgp` and into every other entry of the list it is given.
 * KTfileName carries the chosen file path between the text box, the file dialog and ParamsSave.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.DXErrorProvider;
using System.Runtime.CompilerServices;

namespace ZalreZo
{
public class SettingsDetail : BasicUC
{
#region Переменные

private DevExpress.XtraEditors.PanelControl panelControl1;
#region Условия оповещения
public DevExpress.XtraEditors.ComboBoxEdit cmbCondList;
#endregion
#region Время оповещения
public DevExpress.XtraEditors.SpinEdit spnTime;
private DevExpress.XtraEditors.LabelControl lblMessage;
#endregion
private DevExpress.XtraEditors.LabelControl labelControl1;
#region Файл KT
private DevExpress.XtraEditors.ButtonEdit txtFileName;
private OpenFileDialog openFileDialog1;
/// <summary>
/// Holds one path that is used for both the checkpoint file and the zone file, whichever the
/// current kind needs; ParamsSave saves this field, not the text box.
/// </summary>
private string KTfileName = "";
#endregion
#region Радиус зоны остановки
public DevExpress.XtraEditors.SpinEdit spnRadius;
private DevExpress.XtraEditors.LabelControl lblRadius;
#endregion
private DevExpress.XtraEditors.CheckEdit checkEdit1;
private DevExpress.XtraEditors.CheckEdit checkEdit2;
private DevExpress.XtraEditors.GroupControl groupControl1;
#region Максимальное ускорение
public DevExpress.XtraEditors.SpinEdit spnAccelerate;
private DevExpress.XtraEditors.LabelControl lblAccelerate;
#endregion
private System.ComponentModel.IContainer components = null;
#endregion
#region Методы
#region Конструкторы
/// <summary>
/// Only builds the controls; values appear once UpdateContent runs.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]public SettingsDetail()
{
    InitializeComponent();
}    // SettingsDetail

#region Component Designer generated code
/// <summary> 
/// Clean up any resources being used.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]protected override void Dispose(bool disposing)
{
// Owned components are released only on an explicit dispose, not from a finalizer.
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
[MethodImpl(MethodImplOptions.NoInlining)]private void InitializeComponent()
{
this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
this.spnAccelerate = new DevExpress.XtraEditors.SpinEdit();
this.lblAccelerate = new DevExpress.XtraEditors.LabelControl();
this.spnRadius = new DevExpress.XtraEditors.SpinEdit();
this.lblRadius = new DevExpress.XtraEditors.LabelControl();
this.lblMessage = new DevExpress.XtraEditors.LabelControl();
this.cmbCondList = new DevExpress.XtraEditors.ComboBoxEdit();
this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
this.txtFileName = new DevExpress.XtraEditors.ButtonEdit();
this.spnTime = new DevExpress.XtraEditors.SpinEdit();
this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
((System.ComponentModel.ISupportInitialize)(this.chkMailRedirect.Properties)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.chkJabberRedirect.Properties)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
this.panelControl1.SuspendLayout();
((System.ComponentModel.ISupportInitialize)(this.spnAccelerate.Properties)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.spnRadius.Properties)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.cmbCondList.Properties)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.spnTime.Properties)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
this.SuspendLayout();
// 
// panelControl1
// 
this.panelControl1.Controls.Add(this.spnAccelerate);
this.panelControl1.Controls.Add(this.lblAccelerate);
this.panelControl1.Controls.Add(this.spnRadius);
this.panelControl1.Controls.Add(this.lblRadius);
this.panelControl1.Controls.Add(this.lblMessage);
this.panelControl1.Controls.Add(this.cmbCondList);
this.panelControl1.Controls.Add(this.labelControl1);
this.panelControl1.Controls.Add(this.txtFileName);
this.panelControl1.Controls.Add(this.spnTime);
this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
this.panelControl1.Location = new System.Drawing.Point(0, 0);
this.panelControl1.Name = "panelControl1";
this.panelControl1.Size = new System.Drawing.Size(419, 400);
this.panelControl1.TabIndex = 0;
// 
// spnAccelerate
// 
this.spnAccelerate.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
this.spnAccelerate.Location = new System.Drawing.Point(207, 117);
this.spnAccelerate.Name = "spnAccelerate";
this.spnAccelerate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
this.spnAccelerate.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
this.spnAccelerate.Properties.Mask.EditMask = "n1";
this.spnAccelerate.Properties.MaxLength = 4;
this.spnAccelerate.Properties.MaxValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
this.spnAccelerate.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
this.spnAccelerate.Size = new System.Drawing.Size(142, 20);
this.spnAccelerate.TabIndex = 10;
this.spnAccelerate.Visible = false;
this.spnAccelerate.EditValueChanged += new System.EventHandler(this.spnAccelerate_EditValueChanged);
// 
// lblAccelerate
// 
this.lblAccelerate.AllowHtmlString = true;
this.lblAccelerate.Location = new System.Drawing.Point(33, 117);
this.lblAccelerate.Name = "lblAccelerate";
this.lblAccelerate.Size = new System.Drawing.Size(156, 14);
this.lblAccelerate.TabIndex = 9;
this.lblAccelerate.Text = "Максимальное ускорение, м/с²";
this.lblAccelerate.Visible = false;
// 
// spnRadius
// 
this.spnRadius.EditValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
this.spnRadius.Location = new System.Drawing.Point(207, 87);
this.spnRadius.Name = "spnRadius";
this.spnRadius.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
this.spnRadius.Properties.Mask.EditMask = "n0";
this.spnRadius.Properties.MaxLength = 4;
this.spnRadius.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
this.spnRadius.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
this.spnRadius.Size = new System.Drawing.Size(142, 20);
this.spnRadius.TabIndex = 8;
this.spnRadius.Visible = false;
this.spnRadius.EditValueChanged += new System.EventHandler(this.spnRadius_EditValueChanged);
// 
// lblRadius
// 
this.lblRadius.Location = new System.Drawing.Point(33, 90);
this.lblRadius.Name = "lblRadius";
this.lblRadius.Size = new System.Drawing.Size(137, 13);
this.lblRadius.TabIndex = 7;
this.lblRadius.Text = "Радиус зоны остановки, м:";
this.lblRadius.Visible = false;
// 
// lblMessage
// 
this.lblMessage.Location = new System.Drawing.Point(33, 60);
this.lblMessage.Name = "lblMessage";
this.lblMessage.Size = new System.Drawing.Size(123, 13);
this.lblMessage.TabIndex = 2;
this.lblMessage.Text = "Нет данных менее, мин:";
// 
// cmbCondList
// 
this.cmbCondList.Location = new System.Drawing.Point(207, 26);
this.cmbCondList.Name = "cmbCondList";
this.cmbCondList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
this.cmbCondList.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
this.cmbCondList.Size = new System.Drawing.Size(142, 20);
this.cmbCondList.TabIndex = 1;
this.cmbCondList.SelectedIndexChanged += new System.EventHandler(this.cmbCondList_SelectedIndexChanged);
// 
// labelControl1
// 
this.labelControl1.Location = new System.Drawing.Point(33, 30);
this.labelControl1.Name = "labelControl1";
this.labelControl1.Size = new System.Drawing.Size(112, 13);
this.labelControl1.TabIndex = 0;
this.labelControl1.Text = "Условие оповещения:";
// 
// txtFileName
// 
this.txtFileName.Location = new System.Drawing.Point(207, 57);
this.txtFileName.Name = "txtFileName";
this.txtFileName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
this.txtFileName.Size = new System.Drawing.Size(142, 20);
this.txtFileName.TabIndex = 6;
this.txtFileName.Visible = false;
this.txtFileName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtFileName_ButtonClick);
this.txtFileName.EditValueChanged += new System.EventHandler(this.txtFileName_EditValueChanged);
// 
// spnTime
// 
this.spnTime.EditValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
this.spnTime.Location = new System.Drawing.Point(207, 57);
this.spnTime.Name = "spnTime";
this.spnTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
this.spnTime.Properties.Mask.EditMask = "n0";
this.spnTime.Properties.MaxLength = 7;
this.spnTime.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
this.spnTime.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
this.spnTime.Size = new System.Drawing.Size(142, 20);
this.spnTime.TabIndex = 5;
this.spnTime.Visible = false;
this.spnTime.TextChanged += new System.EventHandler(this.spnTime_TextChanged);
// 
// openFileDialog1
// 
this.openFileDialog1.DefaultExt = "*.chp";
this.openFileDialog1.FileName = "openFileDialog1";
this.openFileDialog1.Filter = "Файл контрольных точек(*.chp)|*.chp";
// 
// groupControl1
// 
this.groupControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
this.groupControl1.Location = new System.Drawing.Point(2, 398);
this.groupControl1.Name = "groupControl1";
this.groupControl1.Size = new System.Drawing.Size(415, 50);
this.groupControl1.TabIndex = 12;
this.groupControl1.Text = "Оповещения";
// 
// checkEdit1
// 
this.checkEdit1.Location = new System.Drawing.Point(12, 25);
this.checkEdit1.Name = "checkEdit1";
this.checkEdit1.Properties.Caption = "";
this.checkEdit1.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
this.checkEdit1.Properties.ImageIndexChecked = 0;
this.checkEdit1.Properties.ImageIndexUnchecked = 1;
this.checkEdit1.Size = new System.Drawing.Size(20, 20);
this.checkEdit1.TabIndex = 10;
// 
// checkEdit2
// 
this.checkEdit2.Location = new System.Drawing.Point(38, 25);
this.checkEdit2.Name = "checkEdit2";
this.checkEdit2.Properties.Caption = "";
this.checkEdit2.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
this.checkEdit2.Properties.ImageIndexChecked = 2;
this.checkEdit2.Properties.ImageIndexUnchecked = 3;
this.checkEdit2.Size = new System.Drawing.Size(20, 20);
this.checkEdit2.TabIndex = 11;
// 
// SettingsDetail
// 
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.Controls.Add(this.panelControl1);
this.Name = "SettingsDetail";
this.Size = new System.Drawing.Size(419, 450);
this.Controls.SetChildIndex(this.panelControl1, 0);
((System.ComponentModel.ISupportInitialize)(this.chkMailRedirect.Properties)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.chkJabberRedirect.Properties)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
this.panelControl1.ResumeLayout(false);
this.panelControl1.PerformLayout();
((System.ComponentModel.ISupportInitialize)(this.spnAccelerate.Properties)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.spnRadius.Properties)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.cmbCondList.Properties)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.spnTime.Properties)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
this.ResumeLayout(false);

}
#endregion
#endregion
#endregion

#region Events
#region Public
[MethodImpl(MethodImplOptions.NoInlining)]public override void UpdateContent()
{
    // Clearing first keeps repeated calls from stacking a second set of three items.
    cmbCondList.Properties.Items.Clear();
    // The item order matters: ParamsSave stores SelectedIndex as the mode, so index 0 is the
    // "off/enter" state, 1 the opposite and 2 "all".
    switch (type)
    {
        case CS.NotifiesEnum.NT_Priem:
            cmbCondList.Properties.Items.AddRange(new string[] { "Нет приема", "Есть прием", "Все"});
            lblMessage.Text = "Нет данных более, мин:";
            // The designer creates spnTime hidden, so it appears only for kinds that set it
            // visible here.
            spnTime.Visible = true;
            break;
        case CS.NotifiesEnum.NT_Place:
            cmbCondList.Properties.Items.AddRange(new string[] { "Нет координат", "Есть координаты", "Все" });
            lblMessage.Text = "Нет координат более, мин:";
            spnTime.Visible = true;
            break;
        case CS.NotifiesEnum.NT_Move:
            cmbCondList.Properties.Items.AddRange(new string[] { "Простой", "Движение", "Все" });
            lblMessage.Text = "Порог движение/остановка, с:";
            spnTime.Visible = true;
            spnRadius.Visible = true;
            lblRadius.Visible = true;
            SetspnRadiusValue(cgp.StopRadius);
            break;
        case CS.NotifiesEnum.NT_KT:
            cmbCondList.Properties.Items.AddRange(new string[] { "Вход в КТ", "Выход из КТ", "Все" });
            lblMessage.Text = "Файл контрольных точек:";
            // txtFileName sits at the same spot as spnTime (207, 57), so each kind shows at most
            // one of them.
            txtFileName.Visible = true;
            SetKTfileName(cgp.KTFileName);
            break;
        case CS.NotifiesEnum.NT_Zone:
            cmbCondList.Properties.Items.AddRange(new string[] { "Вход в зону", "Выход из зоны", "Все" });
            lblMessage.Text = "Файл геозон:";
            txtFileName.Visible = true;
            // The zone file goes into KTfileName too, so ParamsSave sends it in the same argument
            // as a checkpoint file.
            SetKTfileName(cgp.ZonesFileName);
            break;
        case CS.NotifiesEnum.NT_Speed:
            cmbCondList.Properties.Items.AddRange(new string[] { "Превышение скорости", "Возврат к норме", "Все" });
            lblMessage.Text = "Порог скорости";
            spnTime.Visible = true;
            // The radius editor is reused for the speed limit and keeps its designer range of 1 to
            // 1000.
            lblRadius.Text = "Максимальная скорость, км/ч";
            lblRadius.Visible = true;
            spnRadius.Visible = true;
            lblAccelerate.Visible = true;
            spnAccelerate.Visible = true;
            SetspnRadiusValue(cgp.MaxSpeed);
            // spnAccelerate shows one decimal in the range 0.1 to 50; ParamsSave later sends ten
            // times the value, so 2.5 is saved as 25.
            spnAccelerate.Value = (decimal)(double)cgp.MaxAccelerate;
                        
            break;
        case CS.NotifiesEnum.NT_Sens1:
            cmbCondList.Properties.Items.AddRange(new string[] { "Датчик выкл.", "Датчик вкл", "Все" });
            lblMessage.Visible = false;
            break;
        case CS.NotifiesEnum.NT_Sens2:
            cmbCondList.Properties.Items.AddRange(new string[] { "Датчик выкл.", "Датчик вкл", "Все" });
            lblMessage.Visible = false;
            break;
        case CS.NotifiesEnum.NT_Sens3:
            cmbCondList.Properties.Items.AddRange(new string[] { "Датчик выкл.", "Датчик вкл", "Все" });
            lblMessage.Visible = false;
            break;
        case CS.NotifiesEnum.NT_Sens4:
            cmbCondList.Properties.Items.AddRange(new string[] { "Датчик выкл.", "Датчик вкл", "Все" });
            lblMessage.Visible = false;
            break;
        case CS.NotifiesEnum.NT_Sens5:
            cmbCondList.Properties.Items.AddRange(new string[] { "Датчик выкл.", "Датчик вкл", "Все" });
            lblMessage.Visible = false;
            break;
        case CS.NotifiesEnum.NT_Sens6:
            cmbCondList.Properties.Items.AddRange(new string[] { "Датчик выкл.", "Датчик вкл", "Все" });
            lblMessage.Visible = false;
            break;
        case CS.NotifiesEnum.NT_Sens7:
            cmbCondList.Properties.Items.AddRange(new string[] { "Датчик выкл.", "Датчик вкл", "Все" });
            lblMessage.Visible = false;
            break;
        case CS.NotifiesEnum.NT_Sens8:
            cmbCondList.Properties.Items.AddRange(new string[] { "Датчик выкл.", "Датчик вкл", "Все" });
            lblMessage.Visible = false;
            break;

    }
    // Selecting index 0 first means the list has a selection before the stored mode replaces it.
    cmbCondList.SelectedIndex = 0;
    // Параметры текущей заявки
    SetcmbCondListItem(cgp.GetModes((int)type));
    SetspnTimeValue(cgp.GetPeriods((int)type));
    // Bit 0 of the redirect value is mail and bit 1 is Jabber; for example 2 checks only Jabber
    // and 3 checks both.
    chkMailRedirect.Checked = ((cgp.Redirect[(int)type] & 1) > 0);
    chkJabberRedirect.Checked = ((cgp.Redirect[(int)type] >> 1) & 1) > 0;
    // This must come last, because setting the editors above fires handlers that set IsChange to
    // true.
    IsChange = false;
}    // UpdateContent

[MethodImpl(MethodImplOptions.NoInlining)]public override void ParamsSave( List<CarGRParams> cgpList)
{    // Параметры пишем в текущую и все в списке остальные
    // This is the reverse of the bit decoding in UpdateContent: mail adds 1 and Jabber adds 2, so
    // both checked gives 3.
    int redirectParam = (chkMailRedirect.Checked ? 1 : 0) + (chkJabberRedirect.Checked? 2: 0);
    // The decimal casts drop any fraction. The current object gets true in this argument, while
    // the others get false.
    cgp.SetParams(type.ToString(),cmbCondList.SelectedIndex, (int)spnTime.Value, (int)spnRadius.Value, (int)(10 * spnAccelerate.Value), KTfileName,  
                                                            true, redirectParam);
    foreach (CarGRParams cgpt in cgpList)
    {
        // The current object is skipped by reference, so its call with true is not repeated with
        // false.
        if (cgp != cgpt)
        {
            cgpt.SetParams(type.ToString(), cmbCondList.SelectedIndex, (int)spnTime.Value, (int)spnRadius.Value, (int)(10 * spnAccelerate.Value), 
                                                            KTfileName, false, redirectParam);
        }
    };
}    // ParamsSave

[MethodImpl(MethodImplOptions.NoInlining)]public void SetcmbCondListItem(int ItemID)
{
    // Setting the index raises SelectedIndexChanged, which marks the control as changed.
    cmbCondList.SelectedIndex = ItemID;
}    // SetcmbCondListItem

[MethodImpl(MethodImplOptions.NoInlining)]public void SetspnTimeValue(int value)
{
    // Assigning Value raises spnTime's TextChanged handler, which sets IsChange.
    spnTime.Value = value;
}    // SetspnTimeValue

[MethodImpl(MethodImplOptions.NoInlining)]public void SetspnRadiusValue(int value)
{
    spnRadius.Value = value;
}    // SetspnRadiusValue

[MethodImpl(MethodImplOptions.NoInlining)]public void SetKTfileName(string FileName)
{
    // Setting Text raises txtFileName_EditValueChanged, which writes the same text back into the
    // field and sets IsChange.
    KTfileName = FileName;
    txtFileName.Text = KTfileName;
}    // SetKTfileName

[MethodImpl(MethodImplOptions.NoInlining)]public string GetKTfileName()
{
    return KTfileName;
}    // GetKTfileName
#endregion

#region Private

// Изменен режим 
[MethodImpl(MethodImplOptions.NoInlining)]private void cmbCondList_SelectedIndexChanged(object sender, EventArgs e)
{
    // Every editor handler below only raises the dirty flag; values are read when ParamsSave runs.
    IsChange = true;
}    // cmbCondList_SelectedIndexChanged

// Изменен интервал
[MethodImpl(MethodImplOptions.NoInlining)]private void spnTime_TextChanged(object sender, EventArgs e)
{
    IsChange = true;
}    // spnTime_TextChanged

[MethodImpl(MethodImplOptions.NoInlining)]private void txtFileName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
{
    // The dialog opens on the current path; if it is cancelled, the field and the flag stay as
    // they were.
    openFileDialog1.FileName = KTfileName;
    if (openFileDialog1.ShowDialog() == DialogResult.OK)
    {
        IsChange = true;
        KTfileName = openFileDialog1.FileName;
        txtFileName.Text = KTfileName;
    }
}    // txtFileName_ButtonClick

[MethodImpl(MethodImplOptions.NoInlining)]private void spnRadius_EditValueChanged(object sender, EventArgs e)
{
    IsChange = true;
}    // spnRadius_EditValueChanged

[MethodImpl(MethodImplOptions.NoInlining)]private void spnAccelerate_EditValueChanged(object sender, EventArgs e)
{
    IsChange = true;
}    // spnAccelerate_EditValueChanged

[MethodImpl(MethodImplOptions.NoInlining)]private void txtFileName_EditValueChanged(object sender, EventArgs e)
{
    // Typed edits update the field too, so ParamsSave sees a name entered without the dialog.
    KTfileName = txtFileName.Text; 
    IsChange = true;
}    // txtFileName_EditValueChanged
#endregion
#endregion
#endregion

}
}
