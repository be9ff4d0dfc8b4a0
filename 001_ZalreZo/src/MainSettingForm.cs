/*
 * Settings dialog that copies the static CS settings into its controls on Load and copies them
 * back in Save, which ends by calling CS.SaveSettings. A tree on the left picks the tab page,
 * because the tab headers are hidden. Several handlers write to CS straight away instead of
 * waiting for Save: the column-visibility check boxes, the Jabber switch and the modem defaults
 * button. Closing only hides the form unless CanClose is set, so one instance and its edited
 * controls are reused between showings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;
using DevExpress.XtraEditors; 
using System.Media;
using System.IO;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using System.IO.Ports;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;

namespace ZalreZo
{
    public partial class MainSettingForm : XtraForm
    {
        /// <summary>
        /// Set by outside code when the form may really close; while false, FormClosing turns every
        /// close into a Hide.
        /// </summary>
        public bool CanClose = false;
        public MainSettingForm()
        {
            // The designer wiring must exist before the tab control can be changed below.
            InitializeComponent();
            //Скрываем TabHeader таб-контрола
            xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
        }
         
        /// <summary>
        /// Each tree node stores an integer in colID, 0 to 10, matching the order of pages in
        /// TabPages. For example, node "Звуки" carries 7 and selects the eighth page. Adding or
        /// reordering a page means changing the node IDs too.
        /// </summary>
        private void treeList1_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            xtraTabControl1.SelectedTabPage = xtraTabControl1.TabPages[(int)e.Node.GetValue(colID)];
        }

        private void MainSettingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps the form alive, so later showings reuse the same controls
            // without building them again.
            if (!CanClose) //если мы не разрешили закрыть форму
            {
                Hide(); //то скрываем её
                e.Cancel = true;
            }
        }
    
        private void btnSave_Click(object sender, EventArgs e)
        {
            Save();
        }
        /// <summary>
        /// Builds every CS value from the controls, field by field, then persists them once at the
        /// end. Invalid numeric text is replaced by a fallback, and the fallback is written back
        /// into the text box so the form shows what was stored.
        /// </summary>
        private void Save()
        {
            CS.GenerateNANotify = chbGenerateNANotify.Checked;
            // An unparsable or empty hour count leaves i at 0, which stores a zero IgnoreTime.
            int i = 0; try { i = int.Parse(spnIgnoreTime.Text); }
            catch (Exception) { }
            CS.IgnoreTime = new TimeSpan(i, 0, 0);
            // On a parse failure PreloadTime keeps its previous value, unlike IgnoreTime.
            try { CS.PreloadTime = int.Parse(spnPreloadTime.Text); }
            catch (Exception) { }
            CS.DataFolder = btnDataFolder.Text;
            CS.ShowAlerts = chbShowAlerts.Checked;
            // A non-positive show time falls back to 3 seconds.
            CS.AlertsShowTime = ((int)spnAlertShowTime.Value > 0) ? (int)spnAlertShowTime.Value : 3;
            CS.AlertsWidth = (int)spnAlertsWidth.Value;
            CS.AlertsHeight = (int)spnAlertsHeight.Value;
            CS.AlertsBackColor = (Color)colorAlertsBackColor.EditValue;
            CS.AlertsForeColor = (Color)colorAlertsForeColor.EditValue;
            CS.AlertsFontSize = int.Parse(cmbAlertsFontSize.Text);
            // The cast depends on the position combo's item order lining up with the numeric
            // values of CS.AlertPosition.
            CS.AlertsPosition = (CS.AlertPosition)cmbAlertsPosition.SelectedIndex;
            // Called only after all alert fields above have been assigned.
            Program.MainMessengerForm.ChangeAlertAppearenceInSkin();
            CS.FontName = fontEdit1.Text;
            // TryParse writes 0 into CS.FontSize when the text is not a number.
            Int32.TryParse(sizeEdit1.Text, out CS.FontSize);
            CS.UseJabber = chbUseJabber.Checked;
            CS.JServ = txtJBServ.Text;
            int port;
            // A bad Jabber port is reset to "0", so the int.Parse below cannot fail.
            if (!int.TryParse(txtJBPort.Text, out port))
            {
                txtJBPort.Text = "0";
            }
            CS.JPort = int.Parse(txtJBPort.Text);
            CS.JID = txtJID.Text;
            CS.JPass = txtJBPassword.Text;
            CS.JNickName = txtJBName.Text;
            CS.JabberRedirect = chbJabberRedirect.Checked ;
            CS.JIDRedirect = txtJIDRedirect.Text;
            CS.JabberNotify  = chbJabberNotify.Checked;
            CS.JabberDriver = chbJabberDriver.Checked;
            CS.JabberOperator = chbJabberOperator.Checked;
            CS.MailRedirect = chbMailRedirect.Checked;
            CS.SMTPServer = txtSMTPServer.Text;
            CS.ConnectionType = cmbConnectionType.SelectedIndex;
            // A bad mail port becomes 25.
            if (!int.TryParse(txtMailPort.Text, out port))
            {
                txtMailPort.Text = "25";
            }
            CS.MailPort = int.Parse(txtMailPort.Text);
            CS.MailAddress = txtMailAddress.Text;
            CS.MailPassword = txtMailPassword.Text;
            CS.MailRedirectAddress = txtMailRedirectAddress.Text;
            CS.MailNotify = chbMailNotify.Checked;
            CS.MailDriver = chbMailDriver.Checked;
            CS.MailOperator = chbMailOperator.Checked;
            CS.SoundsLoop = chbLoopPlay.Checked;
            CS.SoundsEnabled = chbSoundsEnabled.Checked;
            CS.COMPortName = txtCOMPortName.Text;
            int num;
            // A non-numeric PIN is stored as -1, the same value the modem defaults button uses.
            if (!int.TryParse(txtPinCode.Text, out num))
            {
                txtPinCode.Text = "-1";
            } 
            CS.PinCode = int.Parse(txtPinCode.Text);
            if (!int.TryParse(txtBaudRate.Text, out num))
            {
                txtBaudRate.Text = "115200";
            }
            CS.BaudRate = int.Parse(txtBaudRate.Text);
            // Enum.Parse turns the selected item's text into the enum value, so the combo items
            // must spell System.IO.Ports.Parity member names exactly; cmbStopBits relies on the
            // same rule for StopBits.
            CS.Parity = (Parity)Enum.Parse(typeof(Parity), cmbParity.SelectedItem.ToString());
            if (!int.TryParse(txtDataBits.Text, out num))
            {
                txtDataBits.Text = "8";
            }
            CS.dataBits = int.Parse(txtDataBits.Text);
            CS.StopBits = (StopBits)Enum.Parse(typeof(StopBits), cmbStopBits.SelectedItem.ToString());
            if (!int.TryParse(txtWriteTimeout.Text, out num))
            {
                txtWriteTimeout.Text = "500";
            }
            CS.WriteTimeout = int.Parse(txtWriteTimeout.Text);
            if (!int.TryParse(txtReadTimeout.Text, out num))
            {
                txtReadTimeout.Text = "500";
            }
            CS.ReadTimeout = int.Parse(txtReadTimeout.Text);
            // Each line of the memo becomes one command. Splitting on both CR and LF with empty
            // entries removed drops blank lines, so "A\r\n\r\nB\r\n" yields two commands, A and B.
            CS.InitializeStrings = memoInitializeStrings.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            CS.UseModem = chbUseModem.Checked;
            CS.SMSRedirect = chbSMSRedirect.Checked;
            CS.SMSNumbers = txtSMSNumbers.Text;
            CS.SMSNotify = chbSMSNotify.Checked;
            CS.SMSDriver = chbSMSDriver.Checked;
            CS.SMSOperator = chbSMSOperator.Checked;
            // EditValue is unboxed as decimal before the conversion to int.
            CS.SMSTimeout = (int)(decimal)spnSMSTimeout.EditValue;
            CS.EnableSmsLog = chbEnableSMSLog.Checked;
            CS.PhotoControl = chbPhotoControl.Checked ;
            CS.ServerAddress = txtServerAddress.Text;
            // A bad photo server port falls back to 2230, the same value as the designer default.
            if (!int.TryParse(txtServerPort.Text, out port))
            {
                txtServerPort.Text = "2230";
            }
            CS.ServerPort = int.Parse(txtServerPort.Text);
            CS.ServerUser = txtServerUser.Text;
            CS.ServerPassword = txtServerPassword.Text;
            CS.PhotoFolder = txtPhotoFolder.Text;
            CS.PhotoNotify = chbPhotoNotify.Checked;
            CS.SaveSettings();
        }
        /// <summary>
        /// Fills every control from CS. After setting each switch it calls that switch's
        /// CheckedChanged handler directly, so the enabled state of the dependent groups is correct
        /// even when the stored value matches the control's initial state and no event fires.
        /// </summary>
        private void MainSettingForm_Load(object sender, EventArgs e)
        {
            chbGenerateNANotify.Checked = CS.GenerateNANotify;
            spnIgnoreTime.Text = CS.IgnoreTime.TotalHours.ToString();
            spnPreloadTime.Text = CS.PreloadTime.ToString();
            btnDataFolder.Text = CS.DataFolder; 
            chbShowAlerts.Checked = CS.ShowAlerts;
            // This handler reads its sender, so the check box itself is passed; the other handlers
            // called here read their fields and accept null.
            chbShowAlerts_CheckedChanged(chbShowAlerts, null);
            spnAlertShowTime.Value = CS.AlertsShowTime;
            spnAlertsWidth.Value = CS.AlertsWidth;
            spnAlertsHeight.Value = CS.AlertsHeight;
            colorAlertsBackColor.EditValue = CS.AlertsBackColor;
            colorAlertsForeColor.EditValue = CS.AlertsForeColor;
            // The value is assigned through EditValue here, but Save reads it back from Text.
            cmbAlertsFontSize.EditValue = CS.AlertsFontSize;
            cmbAlertsPosition.SelectedIndex = (int)CS.AlertsPosition;
            // Setting each box fires checkEdit_CheckedChanged, which writes the same value back to
            // CS.
            LoadCheckEditsColumnsVisibility();
            // An empty stored font name shows Tahoma.
            fontEdit1.Text = !string.IsNullOrEmpty(CS.FontName) ? CS.FontName : "Tahoma";
            sizeEdit1.Text = CS.FontSize.ToString();
            chbUseJabber.Checked = CS.UseJabber;
            chbUseJabber_CheckedChanged(null, null);
            txtJBServ.Text = CS.JServ;
            txtJBPort.Text = CS.JPort.ToString();
            txtJID.Text = CS.JID;
            txtJBPassword.Text = CS.JPass;
            txtJBName.Text = CS.JNickName;
            chbJabberRedirect.Checked = CS.JabberRedirect;
            chbJabberRedirect_CheckedChanged(null, null);
            txtJIDRedirect.Text = CS.JIDRedirect;
            chbJabberNotify.Checked = CS.JabberNotify;
            chbJabberDriver.Checked = CS.JabberDriver;
            chbJabberOperator.Checked = CS.JabberOperator;
            chbMailRedirect.Checked = CS.MailRedirect;
            chbMailRedirect_CheckedChanged(null, null);
            txtSMTPServer.Text = CS.SMTPServer;
            cmbConnectionType.SelectedIndex = CS.ConnectionType;
            txtMailPort.Text = CS.MailPort.ToString();
            txtMailAddress.Text = CS.MailAddress;
            txtMailPassword.Text = CS.MailPassword;
            txtMailRedirectAddress.Text = CS.MailRedirectAddress;
            chbMailNotify.Checked = CS.MailNotify;
            chbMailDriver.Checked = CS.MailDriver;
            chbMailOperator.Checked = CS.MailOperator;
            chbLoopPlay.Checked = CS.SoundsLoop;
            chbSoundsEnabled.Checked = CS.SoundsEnabled;
            chbSoundsEnabled_CheckedChanged(null, null);
            chbUseModem.Checked = CS.UseModem;
            txtCOMPortName.Text = CS.COMPortName;
            txtPinCode.Text = CS.PinCode.ToString();
            txtBaudRate.Text = CS.BaudRate.ToString();
            cmbParity.SelectedItem = CS.Parity.ToString();
            txtDataBits.Text = CS.dataBits.ToString();
            cmbStopBits.SelectedItem = CS.StopBits.ToString();
            txtWriteTimeout.Text = CS.WriteTimeout.ToString();
            txtReadTimeout.Text = CS.ReadTimeout.ToString();
            // Joins the stored commands with CRLF after each one, the reverse of the split in
            // Save.
            string initStr = "";
            foreach (string s in CS.InitializeStrings)
            {
                initStr = initStr + s + "\r\n";
            }
            memoInitializeStrings.Text = initStr;
            chbUseModem_CheckedChanged(null, null);
            // Runs once per Load, binding the sounds grid and filling the file list for the combo.
            SoundsFill();
            chbSMSRedirect.Checked = CS.SMSRedirect;
            chbSMSRedirect_CheckedChanged(null, null);
            txtSMSNumbers.Text = CS.SMSNumbers;
            chbSMSNotify.Checked = CS.SMSNotify;
            chbSMSDriver.Checked = CS.SMSDriver;
            chbSMSOperator.Checked = CS.SMSOperator;
            spnSMSTimeout.EditValue = CS.SMSTimeout;
            chbEnableSMSLog.Checked = CS.EnableSmsLog;
            chbPhotoControl.Checked = CS.PhotoControl;
            chbPhotoControl_CheckedChanged(null, null);
            txtServerAddress.Text = CS.ServerAddress;
            txtServerPort.Text = CS.ServerPort.ToString();
            txtServerUser.Text = CS.ServerUser;
            txtServerPassword.Text = CS.ServerPassword;
            txtPhotoFolder.Text = CS.PhotoFolder;
            chbPhotoNotify.Checked = CS.PhotoNotify;
        }
        /// <summary>
        /// Each index passed to getColumnVisibility equals the Tag of the same box in the designer,
        /// which checkEdit_CheckedChanged uses when writing back. Indices 22 to 24 and 26 have no
        /// box on this form.
        /// </summary>
        public void LoadCheckEditsColumnsVisibility()
        {
            chkPriem.Checked = CS.getColumnVisibility(0);
            chkPlace.Checked = CS.getColumnVisibility(1);
            chkMove.Checked = CS.getColumnVisibility(2);
            chkKT.Checked = CS.getColumnVisibility(3);
            chkZones.Checked = CS.getColumnVisibility(4);
            chkSpeed.Checked = CS.getColumnVisibility(5);
            chkSens1.Checked = CS.getColumnVisibility(6);
            chkSens2.Checked = CS.getColumnVisibility(7);
            chkSens3.Checked = CS.getColumnVisibility(8);
            chkSens4.Checked = CS.getColumnVisibility(9);
            chkSens5.Checked = CS.getColumnVisibility(10);
            chkSens6.Checked = CS.getColumnVisibility(11);
            chkSens7.Checked = CS.getColumnVisibility(12);
            chkSens8.Checked = CS.getColumnVisibility(13);
            chkT1.Checked = CS.getColumnVisibility(14);
            chkT2.Checked = CS.getColumnVisibility(15);
            chkT3.Checked = CS.getColumnVisibility(16);
            chkT4.Checked = CS.getColumnVisibility(17);
            chkT5.Checked = CS.getColumnVisibility(18);
            chkT6.Checked = CS.getColumnVisibility(19);
            chkT7.Checked = CS.getColumnVisibility(20);
            chkT8.Checked = CS.getColumnVisibility(21);
            chkPower.Checked = CS.getColumnVisibility(25);
            chkCarDevice.Checked = CS.getColumnVisibility(27);
            chkTelNum.Checked = CS.getColumnVisibility(28);
            chkRing.Checked = CS.getColumnVisibility(29);
            chbOnTrip.Checked = CS.getColumnVisibility(30);
            chkPhoto.Checked = CS.getColumnVisibility(31);

        } 
        /// <summary>
        /// This writes CS.UseJabber at once, without waiting for Save. The notification group needs
        /// both Jabber and redirect switched on.
        /// </summary>
        private void chbUseJabber_CheckedChanged(object sender, EventArgs e)
        {
            CS.UseJabber = chbUseJabber.Checked;
            groupControl11.Enabled = chbUseJabber.Checked;
            chbJabberRedirect.Enabled = chbUseJabber.Checked ;
            groupControl7.Enabled = chbUseJabber.Checked && chbJabberRedirect.Checked;
        }

        /// <summary>
        /// Marks every key other than the numeric-keypad decimal key as handled.
        /// </summary>
        private void txtJBPort_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Decimal)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Replaces the local vehicle list with the group and vehicle tree read from the external
        /// program through COM automation, after the user confirms.
        /// </summary>
        private void btnLoadFromAG_Click(object sender, EventArgs e)
        {
            //Если отмена загрузки
            if (MessageBox.Show(@"Вы уверены, что хотите загрузить список транспорта из программы ""АвтоГРАФ"", текущий список будет удален?"
                , "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return;
            // Repaints the form after the confirmation box closes, before the long import begins.
            Refresh(); 
            AutoGRAPH.AutoGRAPHAutomation igraph;
            //пытаемся запустить программу (если уже запущена - получаем ссылку на нее)
            try
            {
                Type graphType = Type.GetTypeFromCLSID(Guid.Parse("D8625B15-227D-4927-B466-E80DCACEEBC2"));
                // Under Mono this throws before activation, and the catch below reports it like an
                // unregistered component.
                if (Type.GetType("Mono.Runtime") != null) throw new PlatformNotSupportedException(); // COM-активация под Mono роняет среду
                // The as-cast gives null instead of throwing when the object lacks the interface;
                // that case is handled after the try.
                igraph = Activator.CreateInstance(graphType) as AutoGRAPH.AutoGRAPHAutomation; 
            }
            catch (Exception )
            {
                MessageBox.Show(@"Ошибка запуска ПО АвтоГРАФ (не зарегистрирован в реестре)"); 
                return;
            }
            //Если не удалось
            if (igraph == null)
            {
                MessageBox.Show(@"Ошибка запуска ПО АвтоГРАФ (не зарегистрирован в реестре)");
            }
            else
            {
                // Blocks until the automation object reports it is ready; the index properties
                // below are only used after this.
                igraph.WaitForInitializing(); //ждем, если нужно, инициализации программы

                try
                {
                    try
                    {
                        // The table is cleared before the transaction starts, so the clear is not
                        // part of the transaction.
                        CarGRParams.ClearTable();  
                        CarGRParams.StartTransaction();
                        //общее количество групп в программе
                        int groupNum = igraph.GroupsNum;

                        //Добавляем пустую группу "Все" (в нее по определению входят все машины из списка) 
                        object[] par = { "Все", "-1" };
                        // Root node with parent -1; the groups added below become its children
                        // through _ID.
                        CarGRParams.AddNewCar(-1, par[0].ToString(), -1, true, ""); 
                        //Получаем ID добавленной группы
                        long pId = CarGRParams.GetMaxID();
                        // Keeps the root ID fixed, because pId is overwritten for each group.
                        long _ID = pId;
                        //Перебираем все группы
                        for (int i = 1; i < groupNum + 1; i++)
                        {
                            // Automation indices start at 1, so the loops run from 1 up to and
                            // including the count.
                            igraph.GroupIndex = i; //Выбираем группу в программе АвтоГРАФ
                            par[0] = igraph.GroupName; //Получаем имя
                            par[1] = igraph.GroupFileName;  //Получаем имя файла 
                            // Groups pass true and device -1, while vehicles pass false with their
                            // device number.
                            CarGRParams.AddNewCar(_ID, par[0].ToString(), -1, true, "");  //Добавляем группу в наше приложение
                            pId = CarGRParams.GetMaxID(); //Получаем ID добавленной группы
                            // GroupCarsNum is read after GroupIndex is set, so it counts the cars
                            // of the group just selected.
                            int carNum = igraph.GroupCarsNum; 
                            //Перебираем все машины в группе
                            for (int y = 1; y < carNum + 1; y++)
                            {
                                igraph.CarIndex = y; //Выбираем машину в программе АвтоГРАФ
                                string desc = igraph.CarModel;
                                string _name;
                                // The vehicle name is the model, plus " - " and the plate when a
                                // plate exists. For example, model "M" with plate "7" gives "M -
                                // 7". With no model, the device number alone is used.
                                if (string.IsNullOrEmpty(desc))
                                {
                                    _name = igraph.CarDevice.ToString();
                                }
                                else
                                {
                                    _name = desc;
                                    string num = igraph.CarNumber; //номер
                                    if (!string.IsNullOrEmpty(num))
                                    {
                                        _name += " - " + num;
                                    }
                                }
                                par[0] = _name; //Получаем имя машины
                                par[1] = igraph.CarDevice; //Получаем номер прибора на машине 
                                //Добавляем машину в нашу группу
                                CarGRParams.AddNewCar(pId, par[0].ToString(), (int)par[1], false, string.IsNullOrEmpty(igraph.CarTelNum) ? "" : igraph.CarTelNum);
                            }
                        }
                    }
                    finally
                    {
                        //Обязательно окончим транзакцию, еслипроизойдет ошибка, мб потеряем несколько только что записанных параметров
                        CarGRParams.CommitTransaction();
                        // Runs in the finally block, so the main form is told to reload even when
                        // the import failed partway.
                        Program.MainMessengerForm.CarListWasChanged();
                    }
                }
                catch (Exception ex)
                {
                    // Reports the error after the finally block has committed whatever rows were
                    // written.
                    MessageBox.Show("Ошибка загрузки списка транспорта из программы \"АвтоГРАФ\" \r\n"+ex.Message);
                    return;
                }
                MessageBox.Show("Список транспорта был успешно загружен");
            }
        }

        private void btnClearCarList_Click(object sender, EventArgs e)
        {
            //Если отмена  загрузки
            if (MessageBox.Show("Вы уверены, что хотите очистить текущий список транспорта?"
                , "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return;
            // Repaints after the confirmation box closes, then wipes the table and tells the main
            // form to reload.
            Refresh(); 
            CarGRParams.ClearTable();
            Program.MainMessengerForm.CarListWasChanged();
        }

        private void btnDataFolder_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The dialog opens at the stored CS folder, not the text currently in the box. The
            // chosen path only reaches CS on Save.
            folderBrowserDialog1.SelectedPath = CS.DataFolder;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                btnDataFolder.Text = folderBrowserDialog1.SelectedPath;
            }
        }
        private void chbShowAlerts_CheckedChanged(object sender, EventArgs e)
        {
            // Relies on sender being the check box; Load passes chbShowAlerts for that reason.
            spnAlertShowTime.Enabled = (sender as CheckEdit).Checked;
            lblAlertShowTime.Enabled = (sender as CheckEdit).Checked;
        }

        /// <summary>
        /// Shared by all column-visibility boxes. The Tag string is the column index: chkT1's "14"
        /// parses to 14 and goes to setColumnVisibility(14, Checked). The change takes effect
        /// immediately, not on Save.
        /// </summary>
        private void checkEdit_CheckedChanged(object sender, EventArgs e)
        {
            var chk = (sender as CheckEdit);
            CS.NotifiesEnum notify = (CS.NotifiesEnum)int.Parse(chk.Tag.ToString());
            CS.setColumnVisibility((int)notify, chk.Checked);
        }

        private void chbJabberRedirect_CheckedChanged(object sender, EventArgs e)
        {
            // When Jabber is off, chbUseJabber_CheckedChanged has already disabled the group, so
            // this leaves it disabled.
            if (chbUseJabber.Checked)
            {
                groupControl7.Enabled = chbJabberRedirect.Checked;
            }
        }

        /// <summary>
        /// The mail server, login, address and notification groups are all enabled or disabled by
        /// the one switch.
        /// </summary>
        private void chbMailRedirect_CheckedChanged(object sender, EventArgs e)
        {
            groupControl6.Enabled = chbMailRedirect.Checked;
            groupControl8.Enabled = chbMailRedirect.Checked;
            groupControl9.Enabled = chbMailRedirect.Checked;
            groupControl10.Enabled = chbMailRedirect.Checked;
        }

        private void btnHide_Click(object sender, EventArgs e)
        {
            // Hides without saving. Load runs only before the first showing, so edits left in the
            // controls are still there the next time the form is shown.
            Hide();
        }

        /// <summary>
        /// Binds the grid straight to CS.Sounds, so edits in the grid change those objects
        /// directly. The combo is offered the file names of the .wav files in the Sounds folder
        /// next to the executable.
        /// </summary>
        private void SoundsFill()
        {
            gridControl1.DataSource = CS.Sounds;
            string sourcePath = Path.Combine(CS.ExePath, "Sounds");
            if (Directory.Exists(sourcePath))
            {
                repositoryItemSounds.Items.AddRange(
                    Directory.GetFiles(sourcePath, "*.wav").Select(
                    p => (object)Path.GetFileName(p)).ToArray());
            }
        }

        private void btnPlaySound_Click(object sender, EventArgs e)
        {
            if (gridView1.GetFocusedRow() != null)
            {
                // The focused row's file name is resolved inside the same Sounds folder that fills
                // the combo.
                string path = Path.Combine(CS.ExePath, "Sounds", (gridView1.GetFocusedRow() as SoundClass).SoundFileName);
                if (File.Exists(path))
                {
                    var player = new SoundPlayer();
                    try
                    {
                        // Loads the whole file into memory, so the player does not keep the file
                        // open while it plays.
                        Stream stream = new MemoryStream(File.ReadAllBytes(path));
                        player.Stream = stream;
                        // Play does not wait for the sound to end. Any playback error is swallowed
                        // by the empty catch.
                        player.Play();
                    }
                    catch
                    {
                    } 
                }
            }
        }

        /// <summary>
        /// Swaps priorities with the row whose priority is one lower. For example, focused 3 and
        /// neighbour 2 become 2 and 3. At the top no such row exists and nothing changes. The grid
        /// sorts by priority ascending, so the refresh moves the row up.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            var Focused = gridView1.GetFocusedRow() as SoundClass;
            int oldprior = Focused.priority;
            var br = CS.Sounds.FirstOrDefault(p => p.priority == oldprior - 1);
            if (br != null)
            {
                br.priority = oldprior;
                Focused.priority = oldprior - 1;
            }
            gridControl1.RefreshDataSource();
        }

        /// <summary>
        /// Mirror of btnUp_Click: swaps priorities with the row whose priority is one higher,
        /// moving the focused row down.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            var Focused = gridView1.GetFocusedRow() as SoundClass;
            int oldprior = Focused.priority;
            var br = CS.Sounds.FirstOrDefault(p => p.priority == oldprior + 1);
            if (br != null)
            {
                br.priority = oldprior;
                Focused.priority = oldprior + 1;
            }
            gridControl1.RefreshDataSource();
        }

        /// <summary>
        /// Every sound control except the master switch follows its checked state.
        /// </summary>
        private void chbSoundsEnabled_CheckedChanged(object sender, EventArgs e)
        {
            chbLoopPlay.Enabled = chbSoundsEnabled.Checked;
            btnDown.Enabled = chbSoundsEnabled.Checked;
            btnUp.Enabled = chbSoundsEnabled.Checked;
            gridControl1.Enabled = chbSoundsEnabled.Checked;
            btnPlaySound.Enabled = chbSoundsEnabled.Checked;
        }

        private void repositoryItemSounds_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Button 0 is the drop-down arrow and button 1 the extra glyph button from the
            // designer. Only the glyph button rescans the folder, replacing the list rather than
            // appending to it.
            if (e.Button.Index == 1)
            {
                repositoryItemSounds.Items.Clear();
                var sourcePath = Path.Combine(CS.ExePath, "Sounds");
                if (Directory.Exists(sourcePath))
                {
                    repositoryItemSounds.Items.AddRange(
                        Directory.GetFiles(sourcePath, "*.wav").Select(
                        p => (object)Path.GetFileName(p)).ToArray());
                }
            }
        }

        private void chbUseModem_CheckedChanged(object sender, EventArgs e)
        {
            panelControl4.Enabled = chbUseModem.Checked;
        }

        /// <summary>
        /// Writes fixed modem defaults straight into CS and persists them. The modem controls on
        /// the page are not refreshed by this method.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            CS.COMPortName = "COM4";
            CS.PinCode = -1;
            CS.BaudRate = 115200;
            CS.Parity = Parity.None;
            CS.dataBits = 8;
            CS.StopBits = StopBits.One;
            CS.WriteTimeout = 500;
            CS.ReadTimeout = 500;
            CS.InitializeStrings = new string[]{
          "AT#GPIO=7,1,2",
  "AT#SRP=3",
  "AT#SHFSD=0",
  "AT#SHSSD=0"};
            CS.SaveSettings();
        }

        /// <summary>
        /// The number list and the notification options follow the SMS switch.
        /// </summary>
        private void chbSMSRedirect_CheckedChanged(object sender, EventArgs e)
        {
            groupControl12.Enabled = chbSMSRedirect.Checked;
            groupControl13.Enabled = chbSMSRedirect.Checked;
        }

        private void chbPhotoControl_CheckedChanged(object sender, EventArgs e)
        {
            groupControl15.Enabled = chbPhotoControl.Checked;
        }

        /// <summary>
        /// Same pattern as the data folder picker: starts at the stored CS.PhotoFolder, and only
        /// the text box changes until Save.
        /// </summary>
        private void txtPhotoFolder_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            folderBrowserDialog1.SelectedPath = CS.PhotoFolder;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                txtPhotoFolder.Text = folderBrowserDialog1.SelectedPath;
            }
        }
    }
}
