/*
 * Main window of the events program: a tree of vehicles and groups bound to Core.CarsList, a tray
 * icon that blinks while any vehicle has unread notifications, pop-up alerts, and menus that add,
 * edit, move and delete records. The constructor builds the child forms once and parks the window
 * at the bottom-right of the primary screen; Load restores the saved layout; Shown subscribes to
 * Core.OnNotify and CarGRParams.OnCarListChanged and starts the blink and refresh timers. A
 * notification sets HasNewNotifies on one vehicle, which drives the tray blink and the blink
 * column until a tray click, alert click or row double-click clears it. Outside data changes only
 * set needRefresh, which RefreshTimer turns into at most one RefreshDataSource per second. Closing
 * hides the window until tsmExit_Click sets CanClose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraEditors;
using System.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System.Threading;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Collections;
using System.Xml;
using System.IO;
using Timer = System.Windows.Forms.Timer;

namespace ZalreZo
{
    public partial class TZalreZoForm : XtraForm
    {
        /// <summary>
        /// Static events raised after the tree is rebuilt, after a name edit and after an icon
        /// change; each is checked for null before it is raised, so having no subscribers is
        /// allowed.
        /// </summary>
        public static event OnChangeCarListDelegate OnChangeCarList;
        public static event OnChangeCarNameDelegate OnChangeCarName;
        public static event OnChangeCarIconDelegate OnChangeCarIcon;
        /// <summary>
        /// While false, MessengerForm_FormClosing cancels the close and hides the window; only
        /// tsmExit_Click sets it to true.
        /// </summary>
        public bool CanClose = false;
        /// <summary>
        /// Which of the two tray icons BlinkTimer_Tick showed last; flipped on each tick while
        /// notifications are pending.
        /// </summary>
        public bool IsBlink = false;
        /// <summary>
        /// Both timers are created in TZalreZoForm_Shown, not in the constructor, so they are null
        /// until the form is first shown.
        /// </summary>
        Timer BlinkTimer;
        Timer RefreshTimer;
        /// <summary>
        /// Child windows are built once in the constructor and reused for the life of the program;
        /// tsmExit_Click sets their CanClose, and their positions are written to and read from
        /// mainsettings.xml.
        /// </summary>
        public HistoryForm historyform;
        public MainSettingForm mainSettingsForm;
        public SetSettingsForm settingsForm;
        public MessageViewer messageViewerForm;
        public RingForm ringForm;
        public PhotoForm photoForm;
        /// <summary>
        /// Font and brush for the vehicle name text drawn in tlCarList_CustomDrawNodeCell, created
        /// once instead of on every paint.
        /// </summary>
        private readonly Font font;
        private readonly Brush brush;

        /// <summary>
        /// Hit areas over which a dragged node may be dropped onto the node under the mouse;
        /// DragOver and DragEnter test the hit type against this list.
        /// </summary>
        private readonly HitInfoType[] values = new HitInfoType[] { HitInfoType.Cell, HitInfoType.NodeCheckBox, HitInfoType.Button, HitInfoType.SelectImage };
        /// <summary>
        /// True only while the constructor runs, so tlCarList_ColumnChanged ignores column changes
        /// raised by InitializeComponent and does not write them back as user visibility settings.
        /// </summary>
        private readonly bool FormLoading;
        /// <summary>
        /// Holds under key 0 the GIF bytes of the blinking marker; filled in Load and returned as
        /// the blink column's cell value by tlCarList_GetNodeDisplayValue.
        /// </summary>
        private Hashtable hashtable;

        public TZalreZoForm()
        {
            FormLoading = true;
            InitializeComponent();
            // Aligns the window's right and bottom edges with the primary screen's working area;
            // LoadLayoutAndSizes later replaces this with the saved position when the settings
            // file exists.
            Left = Screen.PrimaryScreen.WorkingArea.Width - Width;
            Top = Screen.PrimaryScreen.WorkingArea.Height - Height;
            font = new Font("Tahoma", 8.25f, FontStyle.Regular);
            brush = new SolidBrush(Color.Black);
            historyform = new HistoryForm();
            messageViewerForm = new MessageViewer();
            mainSettingsForm = new MainSettingForm();
            settingsForm = new SetSettingsForm();
            ringForm = new RingForm();
            ringForm.SetParams(null);
            photoForm = new PhotoForm();
            // AutoFormDelay is in milliseconds, so CS.AlertsShowTime is scaled by 1000 (5 gives
            // 5000 ms); this replaces the 3000 set in the designer.
            alertControl1.AutoFormDelay = 1000 * CS.AlertsShowTime;

            FormLoading = false;
        }

        private void MessengerForm_Load(object sender, EventArgs e)
        {
            // The marker image must exist before the tree paints, because GetNodeDisplayValue
            // reads hashtable[0] for every flagged device row.
            hashtable = new Hashtable()
            {
                { 0,  GetImage()}
            };

            // Saved window bounds and column order/widths are applied before the form is shown;
            // the appearance of alerts is then taken from the current settings.
            LoadLayoutAndSizes();
            ChangeAlertAppearenceInSkin();
        }

        private void TZalreZoForm_Shown(object sender, EventArgs e)
        {
            // Handlers are attached here rather than in the constructor, so they start only once
            // the window and its handle exist, which the Invoke calls in core_OnNotify and
            // RefreshTimer_Tick need.
            Core.OnNotify += new OnNotifyEvent(core_OnNotify);
            CarGRParams.OnCarListChanged += new OnCarListChangeEvent(tlCarListRefreshDataSource);
            NotifyDB.CommitAll();
            BlinkTimer = new Timer();
            // Ticking every 500 ms toggles the tray icon twice a second while notifications are
            // pending.
            BlinkTimer.Interval = 500;
            BlinkTimer.Tick += new EventHandler(BlinkTimer_Tick);
            BlinkTimer.Start();

            RefreshTimer = new Timer();
            // Refresh requests are polled once a second, so many list changes within that second
            // cost a single RefreshDataSource.
            RefreshTimer.Interval = 1000;
            RefreshTimer.Tick += new EventHandler(RefreshTimer_Tick);
            RefreshTimer.Start();

            // Walks enum values 0 to 31; SetColumnVisibility ignores values that have no column in
            // its switch.
            for (int i = 0; i < 32; i++)
            {
                SetColumnVisibility((CS.NotifiesEnum)i, CS.getColumnVisibility(i));
            }

            // Image 20 is ungroup.png and 19 is group.png in imageCollection1, so the button shows
            // the action the next click performs: grouped lists offer "Разгруппировать".
            barGroupUngroup.ImageIndex = CS.CarListGrouped ? 20 : 19;
            barGroupUngroup.Hint = CS.CarListGrouped ? "Разгруппировать" : "Сгруппировать";
            // Type 1 skips saving node states, since no nodes exist yet, and expands every group.
            tlCarListRefresh(1);
            Program.core.PreloadData();
            Program.core.FSWListFill();
        }

        /// <summary>
        /// Raised by Core for a device serial number; the alert is queued through Invoke so it is
        /// shown on the UI thread whatever thread raised the event.
        /// </summary>
        public void core_OnNotify(int Sernum, CS.NotifiesEnum Type, DateTime DT, string Message, CS.MessageType type)
        {
            // The serial number is first mapped to a record ID through Core.IDByCarNumDict, then
            // to the record.
            CarGRParams cgp = CarGRParams.GetItemByID(Core.IDByCarNumDict[Sernum]);
            // This flag is what BlinkTimer_Tick, GetNodeDisplayValue and CustomNodeCellEdit read;
            // it stays set until the user opens that vehicle's messages.
            cgp.HasNewNotifies = true;
            if (CS.ShowAlerts)
            {
                // Pauses the calling thread for two seconds before the alert is queued.
                Thread.Sleep(2000);
                // AllowHtmlText is on in the designer, so the name is bold; the time is converted
                // to local time in "g" format. The alert's tag is the device number, which
                // AlertForm_MouseClick and notifyIcon1_MouseClick cast back to int to close every
                // alert of the same vehicle.
                Action action = () => alertControl1.Show(this, "", string.Format("<b>{0}</b>:\r\n{1:g}\r\n{2}", cgp.Name, DT.ToLocalTime(), Message), "", null, cgp.CarDevice);
                this.Invoke(action);
            }
        }

        private void BlinkTimer_Tick(object sender, EventArgs e)
        {
            // FirstOrDefault on an empty match gives a default pair whose Value is null, which is
            // the "nothing pending" case.
            var f = Core.CarsList.FirstOrDefault(p => p.Value.HasNewNotifies);
            if (f.Value != null)
            {
                // Alternates the two icons on successive ticks; when no vehicle is flagged the
                // plain icon is set and the phase reset, so blinking restarts from the same icon
                // next time.
                notifyIcon1.Icon = IsBlink ? Properties.Resources.notify : Properties.Resources.newnotify;
                IsBlink = !IsBlink;
            }
            else
            {
                notifyIcon1.Icon = Properties.Resources.notify;
                IsBlink = false;
            }
        }

        /// <summary>
        /// Rebuild that keeps each node's visibility, expansion and selection.
        /// </summary>
        public void tlCarListRefresh()
        {
            tlCarListRefresh(0);
        }
        /// <summary>
        /// Setting DataSource to null discards all nodes, so for any type other than 1 the per-node
        /// state is first copied into the CarGRParams records and restored after rebinding; type 1
        /// skips both steps and expands everything instead.
        /// </summary>
        public void tlCarListRefresh(int type)
        {
            try
            {
                if (type != 1)
                {
                    foreach (CarGRParams cgp in Core.CarsList.Values)
                    {
                        TreeListNode tln = tlCarList.FindNodeByKeyID(cgp.ID);
                        if (tln != null)
                        {
                            cgp.NodeVisibile = tln.Visible;
                            cgp.NodeExpanded = tln.Expanded;
                            cgp.NodeSelected = tln.Selected;
                        }
                    }
                }

                // Unbinding before BeginUpdate; EndUpdate in the finally block runs even if
                // binding or the event handlers throw.
                tlCarList.DataSource = null;
                tlCarList.BeginUpdate();

                // Grouped mode binds every record; ungrouped mode leaves the group records out of
                // the list.
                if (CS.CarListGrouped)
                {
                    tlCarList.DataSource = Core.CarsList.Values.ToList();
                }
                else
                {
                    tlCarList.DataSource = Core.CarsList.Values.Where(p => !p.IsGroup).ToList();
                }

                if (type == 1)
                {
                    tlCarList.ExpandAll();
                }
                else
                {
                    foreach (CarGRParams cgp in Core.CarsList.Values)
                    {
                        TreeListNode tln = tlCarList.FindNodeByKeyID(cgp.ID);
                        if (tln != null)
                        {
                            // Nodes are found again by key ID, so a record whose ID changed or
                            // that was removed simply gets no restored state.
                            tln.Visible = cgp.NodeVisibile;
                            tln.Expanded = cgp.NodeExpanded;
                            tln.Selected = cgp.NodeSelected;
                        }
                    }
                }

                // Subscribers are told after the new data is bound, still inside the BeginUpdate
                // block.
                if (OnChangeCarList != null) OnChangeCarList();
            }
            finally
            {
                tlCarList.EndUpdate();
            }
        }

        /// <summary>
        /// Set by tlCarListRefreshDataSource from any caller and cleared by RefreshTimer_Tick after
        /// the refresh; repeated requests between ticks collapse into one.
        /// </summary>
        bool needRefresh = false;

        /// <summary>
        /// Handler for CarGRParams.OnCarListChanged and for local edits; it only marks the tree
        /// stale and lets the timer do the work.
        /// </summary>
        public void tlCarListRefreshDataSource()
        {
            needRefresh = true;
        }

        void RefreshTimer_Tick(object sender, EventArgs e)
        {
            if (needRefresh)
            {
                // A Windows Forms timer ticks on the UI thread, so Invoke here runs the refresh
                // directly on that thread.
                Action act = () => { tlCarList.RefreshDataSource(); };

                this.Invoke(act);

                needRefresh = false;
            }
        }

        /// <summary>
        /// Replaces the expand button of group rows with the GroupOpened or GroupClosed icon;
        /// Handled stops the default button from being drawn over it.
        /// </summary>
        private void tlCarList_CustomDrawNodeButton(object sender, CustomDrawNodeButtonEventArgs e)
        {
            Brush bb = new SolidBrush(Color.Transparent);
            e.Graphics.FillRectangle(bb, e.Bounds);
            if (e.Expanded)
                e.Graphics.DrawIcon(Properties.Resources.GroupOpened, e.Bounds);
            else
                e.Graphics.DrawIcon(Properties.Resources.GroupClosed, e.Bounds);
            e.Handled = true;
        }

        private void tlCarList_GetNodeDisplayValue(object sender, GetNodeDisplayValueEventArgs e)
        {
            // Group rows show text only in the name column; every other cell of a group row is
            // blanked.
            if ((bool)e.Node.GetValue(colIsGroup) && e.Column != colName)
                e.Value = null;
            // For device rows the blink column shows the GIF marker only while the vehicle has
            // unread notifications; otherwise the value of the column's field is left as is.
            if (e.Column == colNotifyBlink && !(bool)e.Node.GetValue(colIsGroup))
            {
                if (CarGRParams.GetItemByID((Int64)e.Node.GetValue(colID)).HasNewNotifies)
                    e.Value = hashtable[0];
            }
        }

        /// <summary>
        /// Converts the resource image to GIF bytes, the form in which the picture editor of the
        /// blink column receives it.
        /// </summary>
        byte[] GetImage()
        {
            Image img = Properties.Resources.blinknotify1;
            return ByteImageConverter.ToByteArray(img, System.Drawing.Imaging.ImageFormat.Gif);
        }

        private void tlCarList_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            // Flagged device rows get the picture editor so the marker is drawn; all other rows
            // get a bare RepositoryItem, so the cell shows no picture.
            if (e.Column == colNotifyBlink)
            {
                if (!(bool)e.Node.GetValue(colIsGroup) && CarGRParams.GetItemByID((Int64)e.Node.GetValue(colID)).HasNewNotifies)
                    e.RepositoryItem = repositoryItemPictureEdit1;
                else
                    e.RepositoryItem = new RepositoryItem();
            }
        }


        private void MessengerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing from the title bar only hides the window, which stays reachable from the
            // tray icon.
            if (!CanClose)
            {
                this.Hide();
                e.Cancel = true;
            }
        }

        private void tlCarList_MouseClick(object sender, MouseEventArgs e)
        {
            var g = sender as TreeList;
            // Only a plain left click acts here, so clicks with Shift or Ctrl are left to the
            // multi-select behaviour of the tree.
            if ((e.Button == MouseButtons.Left) && (Control.ModifierKeys == Keys.None))
            {
                Point p = g.PointToClient(Control.MousePosition);

                TreeListHitInfo info = g.CalcHitInfo(p);
                // A click on any cell of a group row toggles its expansion, so groups open with a
                // single click.
                if (info.HitInfoType == HitInfoType.Cell && (bool)info.Node.GetValue(colIsGroup))
                {
                    info.Node.Expanded = !info.Node.Expanded;
                }
                // The ring and photo columns act as buttons for device rows; the matching window
                // opens only when CanRing or CanPhoto is true, which is also what the column's
                // image combo shows as the active picture.
                if (info.HitInfoType == HitInfoType.Cell && !(bool)info.Node.GetValue(colIsGroup) && info.Column == colRing)
                {
                    CarGRParams cgp = CarGRParams.GetItemByID((Int64)info.Node.GetValue(colID));
                    if (cgp != null && cgp.CanRing == true)
                    {
                        ringForm.Show();
                        ringForm.SetParams(cgp);
                    }
                }

                if (info.HitInfoType == HitInfoType.Cell && !(bool)info.Node.GetValue(colIsGroup) && info.Column == colPhoto)
                {
                    CarGRParams cgp = CarGRParams.GetItemByID((Int64)info.Node.GetValue(colID));
                    if (cgp != null && cgp.CanPhoto == true)
                    {
                        photoForm.Show();
                        photoForm.SetParams(cgp);
                    }
                }
            }
        }

        /// <summary>
        /// A left click with unread notifications opens the first flagged vehicle instead of
        /// toggling the window. With two flagged vehicles, the first click opens one and clears its
        /// flag; the second click opens the other.
        /// </summary>
        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            bool clickForm = false;
            if (e.Button == MouseButtons.Left)
            {
                var p = Core.CarsList.FirstOrDefault(p1 => p1.Value.HasNewNotifies);
                if (p.Value != null)
                {
                    Show();
                    BlinkTimer_Tick(null, null);
                    int cardev = p.Value.CarDevice;
                    p.Value.HasNewNotifies = false;
                    clickForm = true;
                    // Alerts are matched by the device number stored as their tag in
                    // core_OnNotify, so every alert of this vehicle closes, not only the newest.
                    var Alerts = alertControl1.AlertFormList.Where(p1 => (int)p1.Info.Tag == cardev);
                    foreach (AlertForm a in Alerts)
                    {
                        a.Close();
                    }
                    ShowMessageForm(p.Value);
                }
            }
            // The window is toggled only when the click did not open a vehicle's messages.
            if (sender != null && !clickForm)
                if (e.Button == MouseButtons.Left)
                    if (this.Visible)
                        this.Hide();
                    else
                        Show();
        }

        private void tsmShowHide_Click(object sender, EventArgs e)
        {
            if (this.Visible)
                this.Hide();
            else
                Show();
        }

        /// <summary>
        /// Each window gets CanClose before Application.Exit, so the main window's FormClosing no
        /// longer cancels and hides it. Settings and layout are saved first; if anything throws,
        /// the error is shown and the program keeps running.
        /// </summary>
        public void tsmExit_Click(object sender, EventArgs e)
        {
            try
            {
                CanClose = true;
                if (historyform != null)
                    historyform.CanClose = true;
                if (settingsForm != null)
                    settingsForm.CanClose = true;
                if (messageViewerForm != null)
                    messageViewerForm.CanClose = true;
                if (mainSettingsForm != null)
                    mainSettingsForm.CanClose = true;
                if (ringForm != null)
                    ringForm.CanClose = true;
                if (photoForm != null)
                    photoForm.CanClose = true;
                CS.SaveSettings();
                SaveLayoutAndSizes();
                // The tray icon is hidden before exiting so it does not linger in the notification
                // area.
                notifyIcon1.Visible = false;
                Application.Exit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rewrites Settings\mainsettings.xml under CS.ExePath from scratch, creating the folder
        /// when needed; any failure is swallowed, so an unwritable folder only loses the layout.
        /// </summary>
        private void SaveLayoutAndSizes()
        {
            try
            {
                if (!Directory.Exists(Path.Combine(CS.ExePath, "Settings")))
                {
                    Directory.CreateDirectory(Path.Combine(CS.ExePath, "Settings"));
                }
                XmlDocument newDoc = new XmlDocument();
                newDoc.LoadXml("<?xml version=\"1.0\"?><Settings></Settings>");
                XmlElement root = newDoc.DocumentElement;

                // Element names must match the ones LoadLayoutAndSizes reads; the settings and
                // notification windows store only their location, while the message viewer and
                // history window also store size.
                XmlElement xmlElement = newDoc.CreateElement("LeftPos"); xmlElement.InnerText = this.Left.ToString(); root.AppendChild(xmlElement);
                xmlElement = newDoc.CreateElement("TopPos"); xmlElement.InnerText = this.Top.ToString(); root.AppendChild(xmlElement);
                xmlElement = newDoc.CreateElement("HeightPos"); xmlElement.InnerText = this.Height.ToString(); root.AppendChild(xmlElement);
                xmlElement = newDoc.CreateElement("WidthPos"); xmlElement.InnerText = this.Width.ToString(); root.AppendChild(xmlElement);

                xmlElement = newDoc.CreateElement("messageViewerFormLeftPos"); xmlElement.InnerText = this.messageViewerForm.Left.ToString(); root.AppendChild(xmlElement);
                xmlElement = newDoc.CreateElement("messageViewerFormTopPos"); xmlElement.InnerText = this.messageViewerForm.Top.ToString(); root.AppendChild(xmlElement);
                xmlElement = newDoc.CreateElement("messageViewerFormHeightPos"); xmlElement.InnerText = this.messageViewerForm.Height.ToString(); root.AppendChild(xmlElement);
                xmlElement = newDoc.CreateElement("messageViewerFormWidthPos"); xmlElement.InnerText = this.messageViewerForm.Width.ToString(); root.AppendChild(xmlElement);

                xmlElement = newDoc.CreateElement("mainSettingsFormLeftPos"); xmlElement.InnerText = this.mainSettingsForm.Left.ToString(); root.AppendChild(xmlElement);
                xmlElement = newDoc.CreateElement("mainSettingsFormTopPos"); xmlElement.InnerText = this.mainSettingsForm.Top.ToString(); root.AppendChild(xmlElement);

                xmlElement = newDoc.CreateElement("settingsFormLeftPos"); xmlElement.InnerText = this.settingsForm.Left.ToString(); root.AppendChild(xmlElement);
                xmlElement = newDoc.CreateElement("settingsFormTopPos"); xmlElement.InnerText = this.settingsForm.Top.ToString(); root.AppendChild(xmlElement);

                xmlElement = newDoc.CreateElement("historyformLeftPos"); xmlElement.InnerText = this.historyform.Left.ToString(); root.AppendChild(xmlElement);
                xmlElement = newDoc.CreateElement("historyformTopPos"); xmlElement.InnerText = this.historyform.Top.ToString(); root.AppendChild(xmlElement);
                xmlElement = newDoc.CreateElement("historyformHeightPos"); xmlElement.InnerText = this.historyform.Height.ToString(); root.AppendChild(xmlElement);
                xmlElement = newDoc.CreateElement("historyformWidthPos"); xmlElement.InnerText = this.historyform.Width.ToString(); root.AppendChild(xmlElement);

                // Only visible columns are written, as NameVisID and NameWidth; colSpeed shown at
                // position 5 and 50 wide gives colSpeedVisID = 5 and colSpeedWidth = 50. Hidden
                // columns leave no entry and keep their designer values on the next load.
                foreach (DevExpress.XtraTreeList.Columns.TreeListColumn col in tlCarList.Columns)
                {
                    if (col.Visible)
                    {
                        xmlElement = newDoc.CreateElement(col.Name + "VisID"); xmlElement.InnerText = col.VisibleIndex.ToString(); root.AppendChild(xmlElement);
                        xmlElement = newDoc.CreateElement(col.Name + "Width"); xmlElement.InnerText = col.Width.ToString(); root.AppendChild(xmlElement);
                    }
                }
                newDoc.Save(Path.Combine(CS.ExePath, "Settings", "mainsettings.xml"));
            }
            catch{ }
        }
        /// <summary>
        /// A missing or unparsable main window entry throws and the outer catch skips everything
        /// that follows, including the columns.
        /// </summary>
        private void LoadLayoutAndSizes()
        {
            try
            {
                if (File.Exists(Path.Combine(CS.ExePath, "Settings", "mainsettings.xml")))
                {
                    XmlDocument newDoc = new XmlDocument();
                    newDoc.Load(Path.Combine(CS.ExePath, "Settings", "mainsettings.xml"));
                    XmlElement root = newDoc.DocumentElement;

                    this.Left = Int32.Parse(root.SelectSingleNode("LeftPos").InnerText);
                    this.Top = Int32.Parse(root.SelectSingleNode("TopPos").InnerText);
                    this.Height = Int32.Parse(root.SelectSingleNode("HeightPos").InnerText);
                    this.Width = Int32.Parse(root.SelectSingleNode("WidthPos").InnerText);

                    // A separate try lets a bad child window entry stop only the remaining child
                    // windows while the columns are still restored; each window's bounds are
                    // passed through CS.getCorrectedBounds with the bounds of this window's
                    // screen.
                    try
                    {
                        messageViewerForm.Left = Int32.Parse(root.SelectSingleNode("messageViewerFormLeftPos").InnerText);
                        messageViewerForm.Top = Int32.Parse(root.SelectSingleNode("messageViewerFormTopPos").InnerText);
                        messageViewerForm.Height = Int32.Parse(root.SelectSingleNode("messageViewerFormHeightPos").InnerText);
                        messageViewerForm.Width = Int32.Parse(root.SelectSingleNode("messageViewerFormWidthPos").InnerText);
                        messageViewerForm.Bounds = CS.getCorrectedBounds(messageViewerForm.Bounds, BoundsSpecified.Location, Screen.GetBounds(this));

                        mainSettingsForm.Left = Int32.Parse(root.SelectSingleNode("mainSettingsFormLeftPos").InnerText);
                        mainSettingsForm.Top = Int32.Parse(root.SelectSingleNode("mainSettingsFormTopPos").InnerText);
                        mainSettingsForm.Bounds = CS.getCorrectedBounds(mainSettingsForm.Bounds, BoundsSpecified.Location, Screen.GetBounds(this));

                        settingsForm.Left = Int32.Parse(root.SelectSingleNode("settingsFormLeftPos").InnerText);
                        settingsForm.Top = Int32.Parse(root.SelectSingleNode("settingsFormTopPos").InnerText);
                        settingsForm.Bounds = CS.getCorrectedBounds(settingsForm.Bounds, BoundsSpecified.Location, Screen.GetBounds(this));

                        historyform.Left = Int32.Parse(root.SelectSingleNode("historyformLeftPos").InnerText);
                        historyform.Top = Int32.Parse(root.SelectSingleNode("historyformTopPos").InnerText);
                        historyform.Height = Int32.Parse(root.SelectSingleNode("historyformHeightPos").InnerText);
                        historyform.Width = Int32.Parse(root.SelectSingleNode("historyformWidthPos").InnerText);
                        historyform.Bounds = CS.getCorrectedBounds(historyform.Bounds, BoundsSpecified.Location, Screen.GetBounds(this));
                    }
                    catch { }

                    // Columns with no saved element keep their current index and width.
                    foreach (DevExpress.XtraTreeList.Columns.TreeListColumn col in tlCarList.Columns)
                    {
                        XmlNode node;

                        node = root.SelectSingleNode(col.Name + "VisID");
                        if (node != null)
                            col.VisibleIndex = Int32.Parse(node.InnerText);

                        node = root.SelectSingleNode(col.Name + "Width");
                        if (node != null)
                            col.Width = Int32.Parse(node.InnerText);
                    }
                }
            }
            catch { }
        }

        #region AlertControl
        /// <summary>
        /// Each alert window the control creates gets the click handler that opens the vehicle's
        /// messages.
        /// </summary>
        private void alertControl1_FormLoad(object sender, AlertFormLoadEventArgs e)
        {
            e.AlertForm.MouseClick += new MouseEventHandler(AlertForm_MouseClick);
        }

        private void AlertForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        /// <summary>
        /// A left click closes the clicked alert, and in centered mode the rest are laid out again
        /// without it; then every other alert of the same device is closed, the vehicle's flag
        /// cleared, and its messages shown.
        /// </summary>
        private void AlertForm_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                var af = sender as AlertForm;
                if (af != null)
                {
                    af.Close();
                    if (CS.AlertsPosition == CS.AlertPosition.AP_CenterScreen)
                    {
                        var forms = alertControl1.AlertFormList;
                        // The closed alert is taken out of the list first, so the layout counts
                        // only the alerts still showing.
                        forms.Remove(af);
                        CalcAlertFormsPositions(forms, false);
                    }
                }

                // The tag holds the device number set in core_OnNotify; the record is found by
                // CarDevice, not by ID.
                int cardev = (int)af.Info.Tag;
                var p = Core.CarsList.FirstOrDefault(p1 => p1.Value.CarDevice == cardev).Value;
                if (p != null)
                {
                    Show();
                    BlinkTimer_Tick(null, null);
                    p.HasNewNotifies = false;
                    var Alerts = alertControl1.AlertFormList.Where(p1 => (int)p1.Info.Tag == cardev).ToList();
                    var forms = alertControl1.AlertFormList;

                    foreach (AlertForm Af in Alerts)
                    {
                        Af.Close();
                        if (CS.AlertsPosition == CS.AlertPosition.AP_CenterScreen)
                        {
                            forms.Remove(Af);
                            CalcAlertFormsPositions(forms, false);
                        }
                    }
                    ShowMessageForm(p);
                }

            }
        }
        #endregion

        #region TreeListMethods

        /// <summary>
        /// The dropped node's new parent is not read here; a one-shot 1 ms timer carries the node
        /// ID in its Tag, so the tree finishes its own node move before timer_Tick reads the
        /// parent.
        /// </summary>
        private void tlCarList_DragDrop(object sender, DragEventArgs e)
        {
            Int64 id = (Int64)(((TreeListNode)e.Data.GetData(typeof(TreeListNode))).GetValue(colID));
            if (id > -1)
            {
                var t = new Timer();
                t.Interval = 1;
                t.Tick += new System.EventHandler(this.timer_Tick);
                t.Tag = id;
                t.Start();
            }
        }

        /// <summary>
        /// The timer is stopped first so it fires only once; a node that ends up at root level gets
        /// parent ID -1.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            (sender as Timer).Stop();
            Int64 nodeid = (Int64)(sender as Timer).Tag;
            Int64 groupid = -1;
            TreeListNode tln = tlCarList.FindNodeByKeyID(nodeid);
            if (tln != null)
            {
                if (tln.ParentNode != null)
                {
                    groupid = (Int64)(tln.ParentNode.GetValue(colID));
                }
                // Stores the new parent in the record, then refocuses the moved node.
                CarGRParams.UpdateParentIDByID(groupid, nodeid);
                tlCarList.SetFocusedNode(tlCarList.FindNodeByKeyID(nodeid));
            }
        }

        private void tlCarList_DragOver(object sender, DragEventArgs e)
        {
            // Dropping is refused by default and allowed as Move only over a group node in one of
            // the hit areas in values, so devices cannot be dropped onto devices or onto empty
            // space.
            e.Effect = DragDropEffects.None;
            TreeList tl = sender as TreeList;
            Point Point = tl.PointToClient(Control.MousePosition);
            TreeListHitInfo info = tl.CalcHitInfo(Point);

            if (values.Any(p => p == info.HitInfoType))
            {
                CarGRParams cgp = CarGRParams.GetItemByID((Int64)(info.Node.GetValue(colID)));
                if (cgp != null)
                    if (cgp.IsGroup)
                        e.Effect = DragDropEffects.Move;
            }
        }
        private void tlCarList_DragEnter(object sender, DragEventArgs e)
        {
            // Same test as DragOver, applied when the drag first enters the tree.
            e.Effect = DragDropEffects.None;
            TreeList tl = sender as TreeList;
            Point Point = tl.PointToClient(Control.MousePosition);
            TreeListHitInfo info = tl.CalcHitInfo(Point);

            if (values.Any(p => p == info.HitInfoType))
            {
                CarGRParams cgp = CarGRParams.GetItemByID((Int64)(info.Node.GetValue(colID)));
                if (cgp != null)
                    if (cgp.IsGroup)
                        e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Sets the bottom toolbar for the focused record: groups disable the icon button, devices
        /// disable adding groups. When focus is lost the buttons keep their previous state; the
        /// designer starts Edit, Add device and Delete disabled.
        /// </summary>
        private void tlCarList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            CarGRParams cgp;
            if (tlCarList.FocusedNode != null)
            {
                cgp = CarGRParams.GetItemByID((Int64)tlCarList.FocusedNode.GetValue(colID));
                if (cgp != null)
                {
                    if (cgp.IsGroup)
                    {
                        barbtnEdit.Enabled = true;
                        barbtnIcon.Enabled = false;
                        barbtnAddGroup.Enabled = true;
                        barbtnAddCar.Enabled = true;
                        barbtnDelete.Enabled = true;
                    }
                    else
                    {
                        barbtnEdit.Enabled = true;
                        barbtnIcon.Enabled = true;
                        barbtnAddGroup.Enabled = false;
                        barbtnAddCar.Enabled = true;
                        barbtnDelete.Enabled = true;
                    }
                }
            }
        }

        private void tlCarList_MouseUp(object sender, MouseEventArgs e)
        {
            var g = sender as TreeList;
            // Only a plain right click in the tree's regular state (no drag or edit under way)
            // opens the menu.
            if (e.Button == MouseButtons.Right && (int)Control.ModifierKeys == 0
                && g.State == TreeListState.Regular)
            {
                Point p = g.PointToClient(Control.MousePosition);

                TreeListHitInfo info = g.CalcHitInfo(p);
                if (info.HitInfoType == HitInfoType.Cell)
                {
                    // The clicked node gets focus first, because every popup action works on
                    // tlCarList.FocusedNode.
                    g.FocusedNode = info.Node;
                    CarGRParams cgp = CarGRParams.GetItemByID((Int64)g.FocusedNode.GetValue(colID));
                    if (cgp != null)
                    {
                        if (cgp.IsGroup)
                        {
                            popupRenameNode.Caption = "Переименовать группу";
                            popupRenameNode.Enabled = true;
                            popupSetIcon.Enabled = false;
                            // The caption is not only a label: popupAddGroup_ItemClick compares it
                            // with "Добавить подгруппу" to decide whether the new group goes under
                            // the focused group.
                            popupAddGroup.Caption = "Добавить подгруппу";
                            popupAddGroup.Enabled = true;
                            popupAddDevice.Caption = "Добавить ТС в группу";
                            popupAddDevice.Enabled = true;
                            popupDelete.Caption = "Удалить группу";
                            popupDelete.Enabled = true;
                        }
                        else
                        {
                            popupRenameNode.Caption = "Изменить параметры ТС";
                            popupRenameNode.Enabled = true;
                            popupSetIcon.Enabled = true;
                            popupAddGroup.Caption = "Добавить подгруппу";
                            popupAddGroup.Enabled = false;
                            popupAddDevice.Caption = "Добавить ТС в группу";
                            popupAddDevice.Enabled = true;
                            popupDelete.Caption = "Удалить ТС";
                            popupDelete.Enabled = true;
                        }
                        popupMenu1.ShowPopup(Control.MousePosition);
                    }
                }
                else
                {
                    // On empty space only "Добавить группу" is enabled, and that caption makes the
                    // new group a root group.
                    popupRenameNode.Caption = "Переименовать группу";
                    popupRenameNode.Enabled = false;
                    popupSetIcon.Enabled = false;
                    popupAddGroup.Caption = "Добавить группу";
                    popupAddGroup.Enabled = true;
                    popupAddDevice.Caption = "Добавить ТС в группу";
                    popupAddDevice.Enabled = false;
                    popupDelete.Caption = "Удалить";
                    popupDelete.Enabled = false;
                    popupMenu1.ShowPopup(Control.MousePosition);
                }
            }
        }
        #endregion

        #region PopupMenu
        /// <summary>
        /// Groups are edited in AddNewGroup and devices in AddNewDevice, both given the existing
        /// record; after OK the name event is raised and the tree is marked stale, so the change
        /// appears at the next RefreshTimer tick.
        /// </summary>
        private void popupRenameNode_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (tlCarList.FocusedNode != null)
            {
                if ((bool)tlCarList.FocusedNode.GetValue(colIsGroup))
                {
                    CarGRParams cgpn = Core.CarsList[(Int64)tlCarList.FocusedNode.GetValue(colID)];
                    AddNewGroup RCN = new AddNewGroup(cgpn);
                    RCN.ShowDialog();
                    if (RCN.IsOK)
                    {
                        if (OnChangeCarName != null) OnChangeCarName(cgpn);
                        tlCarListRefreshDataSource();
                    }
                }
                else
                {
                    CarGRParams cgpn = Core.CarsList[(Int64)tlCarList.FocusedNode.GetValue(colID)];
                    AddNewDevice RCN = new AddNewDevice(cgpn);
                    RCN.ShowDialog();
                    if (RCN.IsOK)
                    {
                        if (OnChangeCarName != null) OnChangeCarName(cgpn);
                        tlCarListRefreshDataSource();
                    }
                }
            }
        }

        /// <summary>
        /// Starts the dialog on the current icon file. The chosen file is accepted only if it loads
        /// as a Bitmap; otherwise a message is shown and the record is left unchanged.
        /// </summary>
        private void popupSetIcon_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (tlCarList.FocusedNode != null)
            {
                var cgp = CarGRParams.GetItemByID((Int64)tlCarList.FocusedNode.GetValue(colID));
                if (!string.IsNullOrEmpty(cgp.IconFN))
                    dialogSetIcon.FileName = cgp.IconFN;
                if (dialogSetIcon.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        Bitmap bmp = new Bitmap(dialogSetIcon.FileName);
                    }
                    catch
                    {
                        MessageBox.Show("Некорректный формат файла иконки");
                        return;
                    }
                    cgp.IconFN = dialogSetIcon.FileName;
                    if (OnChangeCarIcon != null) OnChangeCarIcon(cgp);
                    tlCarListRefreshDataSource();
                }
            }
        }

        private void popupAddGroup_ItemClick(object sender, ItemClickEventArgs e)
        {
            // -1 means root level; the focused group becomes the parent only for an item captioned
            // "Добавить подгруппу", which covers the toolbar sub-item as well as the popup when a
            // group was right-clicked.
            Int64 id = -1;
            if (e.Item.Caption == "Добавить подгруппу")
            {
                if (tlCarList.FocusedNode != null)
                {
                    var cgp = CarGRParams.GetItemByID((Int64)tlCarList.FocusedNode.GetValue(colID));
                    if (cgp != null && cgp.IsGroup)
                    {
                        id = cgp.ID;
                    }
                }
            }

            AddNewGroup AddGroupForm = new AddNewGroup();
            AddGroupForm.ShowDialog();
            if (!AddGroupForm.IsOK)
                return;

            string str;

            // Arguments are parent ID, name, device number -1, group flag true and an empty phone
            // number; on failure the returned message is shown and nothing changes.
            if (!CarGRParams.AddNewCar(id, AddGroupForm._Name, -1, true, "", out str))
            {
                MessageBox.Show(str);
                return;
            }
            // The new record is taken to be the one with the highest ID, and it is focused after
            // the rebuild.
            Int64 curid = CarGRParams.GetMaxID();

            tlCarListRefresh();

            tlCarList.SetFocusedNode(tlCarList.FindNodeByKeyID(curid));
        }

        /// <summary>
        /// Nothing happens unless some node has focus, since the parent is taken from it.
        /// </summary>
        private void popupAddDevice_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (tlCarList.FocusedNode != null)
            {
                AddNewDevice AddDeviceForm = new AddNewDevice();
                AddDeviceForm.ShowDialog();
                if (!AddDeviceForm.IsOK)
                    return;

                CarGRParams cgp = CarGRParams.GetItemByID((Int64)tlCarList.FocusedNode.GetValue(colID));
                if (cgp != null)
                {
                    string str;
                    // Parent choice: a focused group becomes the parent; a focused device passes
                    // on its own ParentID if that is above -1, otherwise root. Focus on a device
                    // in group 7 puts the new device in group 7.
                    if (!CarGRParams.AddNewCar(cgp.IsGroup ? cgp.ID : cgp.ParentID > -1 ? cgp.ParentID : -1, AddDeviceForm._Name,
                        AddDeviceForm._DevNum, false, AddDeviceForm._TelNum, out str))
                    {
                        MessageBox.Show(str);
                        return;
                    }
                    Int64 curid = CarGRParams.GetMaxID();

                    tlCarListRefresh();

                    tlCarList.SetFocusedNode(tlCarList.FindNodeByKeyID(curid));
                }
            }
        }

        /// <summary>
        /// Deletes every selected record, not only the focused one, after a Yes/No confirmation.
        /// </summary>
        private void popupDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (MessageBox.Show("Вы действительно хотите удалить выбранные элементы?", "Подтверждение", MessageBoxButtons.YesNo) == DialogResult.No)
                return;

            TreeListMultiSelection selected = tlCarList.Selection;
            var toDelete = new List<CarGRParams>();
            foreach (TreeListNode tln in selected)
            {
                CarGRParams cgp = CarGRParams.GetItemByID((Int64)tln.GetValue(colID));
                if (cgp != null)
                {
                    if (cgp.IsGroup)
                    {
                        // A selected group brings all records returned by GetChildList with it.
                        toDelete.AddRange(CarGRParams.GetChildList(cgp));
                    }
                    toDelete.Add(cgp);
                }
            }

            // Distinct removes IDs listed twice, as when a group and one of its children are both
            // selected.
            CarGRParams.DeleteRecByList(toDelete.Select(p => p.ID).Distinct().ToList());

            tlCarListRefresh();
        }
        #endregion

        #region BarButtonMenu
        /// <summary>
        /// Settings and history windows are shared single instances, shown and focused rather than
        /// recreated.
        /// </summary>
        private void barbtnSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            mainSettingsForm.Visible = true;
            mainSettingsForm.Focus();
        }

        private void barbtnHistory_ItemClick(object sender, ItemClickEventArgs e)
        {
            historyform.Visible = true;
            historyform.Focus();
        }
        #endregion

        private void MessengerForm_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // Setting TopMost and clearing it again raises the window above others without
                // leaving it always on top.
                TopMost = true;
                this.BringToFront();
                this.TopMost = false;

                this.Focus();
            }
        }

        private void tlCarList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // Only device name cells are custom drawn: a 16x16 icon vertically centered 2 px from
            // the left, text from 18 px. With bounds Y = 36 and height 18 the icon top is 36 + 9 -
            // 8 = 37. Group rows keep default drawing.
            if (!(bool)e.Node.GetValue(colIsGroup) && e.Column == colName)
            {
                Brush bb = new SolidBrush(Color.Transparent);
                e.Graphics.FillRectangle(bb, e.Bounds);
                var cgp = CarGRParams.GetItemByID((Int64)e.Node.GetValue(colID));
                Image img = cgp.Icon16x16;
                Rectangle ro = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + e.Bounds.Height / 2 - 8, 16, 16);
                e.Graphics.DrawImage(img, ro);
                Rectangle r = new Rectangle(e.Bounds.X + 18, e.Bounds.Y, e.Bounds.Width - 18, e.Bounds.Height);
                e.Graphics.DrawString(e.CellText, font, brush, r, new StringFormat { LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap });
                e.Handled = true;
            }
        }

        /// <summary>
        /// Double-clicking a device row clears its flag and opens its messages; double-clicks on
        /// groups do nothing here.
        /// </summary>
        private void tlCarList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Point Point = tlCarList.PointToClient(Control.MousePosition);
            TreeListHitInfo info = tlCarList.CalcHitInfo(Point);
            if (info.HitInfoType == HitInfoType.Cell && !(bool)info.Node.GetValue(colIsGroup))
            {
                CarGRParams.GetItemByID((Int64)info.Node.GetValue(colID)).HasNewNotifies = false;
                ShowMessageForm(CarGRParams.GetItemByID((Int64)info.Node.GetValue(colID)));
            }
        }

        /// <summary>
        /// The tab for the vehicle is selected before the viewer is shown and focused.
        /// </summary>
        private void ShowMessageForm(CarGRParams cgp)
        {
            messageViewerForm.ShowTabPage(cgp);
            messageViewerForm.Show();
            messageViewerForm.Focus();
        }


        private void barbtnNotSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            settingsForm.Visible = true;
            settingsForm.Focus();
        }

        /// <summary>
        /// tlCarListRefresh already raises OnChangeCarList, so this call makes subscribers receive
        /// it twice.
        /// </summary>
        public void CarListWasChanged()
        {
            tlCarListRefresh();
            if (OnChangeCarList != null) OnChangeCarList();
        }

        /// <summary>
        /// Delay is in seconds; alertControl1 takes milliseconds.
        /// </summary>
        public void ChangeAlertShowTime(int Delay)
        {
            alertControl1.AutoFormDelay = 1000 * Delay;
        }

        /// <summary>
        /// The tray menu item reads "Свернуть" while the window is visible and "Развернуть" while
        /// hidden; when visible the window is also raised.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Visible)
            {
                TopMost = true;
                TopMost = false;
                tsmShowHide.Text = "Свернуть";
            }
            else
                tsmShowHide.Text = "Развернуть";
        }

        /// <summary>
        /// Maps each enum value that has a column to that column; any other value, such as
        /// NT_DrvMsg, falls through without effect. tlCarList_ColumnChanged holds the reverse
        /// mapping, so both must change together.
        /// </summary>
        public void SetColumnVisibility(CS.NotifiesEnum type, bool colVisible)
        {
            switch (type)
            {
                case CS.NotifiesEnum.NT_DeviceNum: colCarDevice.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_TelNum: colTelNum.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Priem: colPriem.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Place: colPlace.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Move: colMove.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_KT: colKT.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Zone: colZones.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Speed: colSpeed.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Sens1: colSens1.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Sens2: colSens2.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Sens3: colSens3.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Sens4: colSens4.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Sens5: colSens5.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Sens6: colSens6.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Sens7: colSens7.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Sens8: colSens8.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_T1: colT1.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_T2: colT2.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_T3: colT3.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_T4: colT4.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_T5: colT5.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_T6: colT6.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_T7: colT7.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_T8: colT8.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Ring: colRing.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_OnTrip: colOnTrip.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Power: colPower.Visible = colVisible; break;
                case CS.NotifiesEnum.NT_Photo: colPhoto.Visible = colVisible; break;
            }
        }

        private void tlCarList_ColumnChanged(object sender, ColumnChangedEventArgs e)
        {
            // Changes raised during construction are not stored as user choices.
            if (FormLoading)
                return;
            // NT_DrvMsg has no column in the mapping, so it marks "no matching column" and nothing
            // is stored.
            CS.NotifiesEnum Type = CS.NotifiesEnum.NT_DrvMsg;

            if (e.Column != null)
            {
                switch (e.Column.Name)
                {
                    case "colCarDevice": Type = CS.NotifiesEnum.NT_DeviceNum; break;
                    case "colTelNum": Type = CS.NotifiesEnum.NT_TelNum; break;
                    case "colPriem": Type = CS.NotifiesEnum.NT_Priem; break;
                    case "colPlace": Type = CS.NotifiesEnum.NT_Place; break;
                    case "colMove": Type = CS.NotifiesEnum.NT_Move; break;
                    case "colKT": Type = CS.NotifiesEnum.NT_KT; break;
                    case "colZones": Type = CS.NotifiesEnum.NT_Zone; break;
                    case "colSpeed": Type = CS.NotifiesEnum.NT_Speed; break;
                    case "colSens1": Type = CS.NotifiesEnum.NT_Sens1; break;
                    case "colSens2": Type = CS.NotifiesEnum.NT_Sens2; break;
                    case "colSens3": Type = CS.NotifiesEnum.NT_Sens3; break;
                    case "colSens4": Type = CS.NotifiesEnum.NT_Sens4; break;
                    case "colSens5": Type = CS.NotifiesEnum.NT_Sens5; break;
                    case "colSens6": Type = CS.NotifiesEnum.NT_Sens6; break;
                    case "colSens7": Type = CS.NotifiesEnum.NT_Sens7; break;
                    case "colSens8": Type = CS.NotifiesEnum.NT_Sens8; break;
                    case "colT1": Type = CS.NotifiesEnum.NT_T1; break;
                    case "colT2": Type = CS.NotifiesEnum.NT_T2; break;
                    case "colT3": Type = CS.NotifiesEnum.NT_T3; break;
                    case "colT4": Type = CS.NotifiesEnum.NT_T4; break;
                    case "colT5": Type = CS.NotifiesEnum.NT_T5; break;
                    case "colT6": Type = CS.NotifiesEnum.NT_T6; break;
                    case "colT7": Type = CS.NotifiesEnum.NT_T7; break;
                    case "colT8": Type = CS.NotifiesEnum.NT_T8; break;
                    case "colRing": Type = CS.NotifiesEnum.NT_Ring; break;
                    case "colOnTrip": Type = CS.NotifiesEnum.NT_OnTrip; break;
                    case "colPower": Type = CS.NotifiesEnum.NT_Power; break;
                    case "colPhoto": Type = CS.NotifiesEnum.NT_Photo; break;
                }

                if (Type != CS.NotifiesEnum.NT_DrvMsg)
                {
                    // Stores the user's choice, for example hiding colSpeed in the customization
                    // form, under the enum value's index.
                    CS.setColumnVisibilityFromMainForm((int)Type, e.Column.Visible);
                }

            }
            // Columns flagged FixedWidth are forced back to their MinWidth, so colSpeed stays 50
            // and the sensor columns 25 after any column change.
            foreach (DevExpress.XtraTreeList.Columns.TreeListColumn col in tlCarList.Columns)
            {
                if (col.OptionsColumn.FixedWidth)
                {
                    col.Width = col.MinWidth;
                }
            }
        }

        private void tlCarList_ColumnWidthChanged(object sender, ColumnChangedEventArgs e)
        {
            // Same reset after a width change, so resizing other columns cannot stretch the
            // fixed-width ones.
            foreach (DevExpress.XtraTreeList.Columns.TreeListColumn col in tlCarList.Columns)
            {
                if (col.OptionsColumn.FixedWidth)
                {
                    col.Width = col.MinWidth;
                }
            }
        }

        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            AboutBox1 ab = new AboutBox1();
            ab.ShowDialog();
        }

        private void tlCarList_KeyDown(object sender, KeyEventArgs e)
        {
            // Right expands and Left collapses the focused group; device rows ignore both keys
            // here.
            if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Left)
            {
                TreeListNode tln = tlCarList.FocusedNode;
                if (tln != null)
                {
                    CarGRParams cgp = CarGRParams.GetItemByID((Int64)tln.GetValue(colID));
                    if (cgp != null && cgp.IsGroup)
                    {
                        tln.Expanded = (e.KeyCode == Keys.Right);
                    }
                }
            }
        }

        /// <summary>
        /// Can be called from any thread; the window is shown through Invoke and left TopMost.
        /// </summary>
        public void ShowRingForm()
        {
            Action act = () =>
            {
                ringForm.Show();
                ringForm.BringToFront();
                ringForm.TopMost = true;
            };
            this.Invoke(act);
        }

        /// <summary>
        /// Focuses the record's node, shows the window and raises it with the TopMost toggle.
        /// </summary>
        public void ShowCar(CarGRParams cgp)
        {
            tlCarList.FocusedNode = tlCarList.FindNodeByKeyID(cgp.ID);
            this.Visible = true;
            TopMost = true;
            this.BringToFront();
            this.TopMost = false;

            this.Focus();
        }

        /// <summary>
        /// Flipping grouping rebuilds with type 1, which expands every group and does not restore
        /// earlier expansion or selection.
        /// </summary>
        private void barGroupUngroup_ItemClick(object sender, ItemClickEventArgs e)
        {
            CS.CarListGrouped = !CS.CarListGrouped;
            barGroupUngroup.ImageIndex = CS.CarListGrouped ? 20 : 19;
            barGroupUngroup.Hint = CS.CarListGrouped ? "Разгруппировать" : "Сгруппировать";
            tlCarListRefresh(1);
        }

        /// <summary>
        /// Paints the skin's AlertWindow image with the configured back colour in place, so all
        /// alerts drawn with this skin change; then sets text colour, font and screen corner.
        /// </summary>
        public void ChangeAlertAppearenceInSkin()
        {
            DevExpress.Skins.Skin skin = DevExpress.Skins.BarSkins.GetSkin(alertControl1.LookAndFeel);
            DevExpress.Skins.SkinElement _alertWindowStyle = skin["AlertWindow"];

            Graphics g = Graphics.FromImage(_alertWindowStyle.Image.Image);
            Rectangle rect = new Rectangle(0, 0,
                _alertWindowStyle.Image.Image.Width,
                _alertWindowStyle.Image.Image.Height);
            var br = new SolidBrush(CS.AlertsBackColor);
            g.FillRectangle(br, rect);
            br.Dispose();
            alertControl1.AppearanceText.ForeColor = CS.AlertsForeColor;
            alertControl1.AppearanceText.Font = new Font("Tahoma", CS.AlertsFontSize);
            // No case exists for AP_CenterScreen, so FormLocation is left as it was and positions
            // come from CalcAlertFormsPositions.
            switch (CS.AlertsPosition)
            {
                case CS.AlertPosition.AP_BottomRight: alertControl1.FormLocation = AlertFormLocation.BottomRight; break;
                case CS.AlertPosition.AP_BottomLeft: alertControl1.FormLocation = AlertFormLocation.BottomLeft; break;
                case CS.AlertPosition.AP_TopRight: alertControl1.FormLocation = AlertFormLocation.TopRight; break;
                case CS.AlertPosition.AP_TopLeft: alertControl1.FormLocation = AlertFormLocation.TopLeft; break;
            }
            // Alerts already on screen get the new size, colour and font at once.
            foreach (AlertForm af in alertControl1.AlertFormList)
            {
                af.Height = CS.AlertsHeight;
                af.Width = CS.AlertsWidth;
                af.ForeColor = CS.AlertsForeColor;
                af.Font = new Font("Tahoma", CS.AlertsFontSize);
                af.Refresh();
            }
            if (CS.AlertsPosition == CS.AlertPosition.AP_CenterScreen)
            {
                CalcAlertFormsPositions(alertControl1.AlertFormList, false);
            }
        }

        /// <summary>
        /// Every new alert gets the configured size and a fixed border; in centered mode its
        /// location is the next free grid slot, computed with this alert counted in.
        /// </summary>
        private void alertControl1_BeforeFormShow(object sender, AlertFormEventArgs e)
        {
            e.AlertForm.Height = CS.AlertsHeight;
            e.AlertForm.Width = CS.AlertsWidth;
            e.AlertForm.FormBorderStyle = FormBorderStyle.FixedSingle;
            if (CS.AlertsPosition == CS.AlertPosition.AP_CenterScreen)
            {
                e.Location = CalcAlertFormsPositions(alertControl1.AlertFormList, true);
            }
        }
        /// <summary>
        /// Lays alerts out in a centered grid of W1 columns by H1 rows that fit the working area; a
        /// full grid is one page, later pages reuse the same slots. The last page centers its rows
        /// vertically and its final row horizontally. Example: area 1920x1040, alerts 300x100, so
        /// W1 = 6, H1 = 10, page 60. Eight alerts give RC = 1, C3 = 2 rows, R3 = 2 on the last row:
        /// row 0 at Y 420 starting X 60, row 1 at Y 520 with X 660 and 960.
        /// </summary>
        private static Point CalcAlertFormsPositions(List<AlertForm> formList, bool returnNewPoint)
        {
            int controlCount = formList.Count;
            // With returnNewPoint the alert about to be shown is counted but not in the list, and
            // its slot is returned instead of written.
            if (returnNewPoint)
                controlCount += 1;
            // No alerts at all returns (0, 0) without touching the list.
            if (controlCount == 0)
                return new Point(0, 0);

            Rectangle wa = Screen.PrimaryScreen.WorkingArea;

            var W = CS.AlertsWidth;
            var H = CS.AlertsHeight;
            var H1 = wa.Height / H;
            var W1 = wa.Width / W;

            int total = H1 * W1;

            // RC pages needed; Q3 alerts on the last page; C3 rows on that page; R3 alerts on its
            // last row. Thirteen alerts in a 6-wide grid give Q3 = 13, C3 = 3, R3 = 1.
            int RC = (int)Math.Ceiling((double)controlCount / (double)total);
            int Q3 = controlCount - (RC - 1) * total;
            int C3 = (int)Math.Ceiling((double)Q3 / (double)W1);
            int R3 = Q3 - (C3 - 1) * W1;

            int index = 0;
            for (int i = 1; i < RC + 1; i++)
            {
                if (i == RC)
                {
                    for (int j1 = 0; j1 < C3; j1++)
                    {
                        int Y1 = (wa.Height - C3 * H) / 2 + j1 * H;
                        if (j1 == C3 - 1)
                        {
                            for (int k = 0; k < R3; k++)
                            {
                                int X1 = (wa.Width - R3 * W) / 2 + k * W;
                                // Reached only for the last slot of the last row of the last page,
                                // which belongs to the new alert when counted in.
                                if (returnNewPoint && k == R3 - 1 && j1 == C3 - 1 && i == RC)
                                {
                                    return new Point(X1, Y1);
                                }
                                formList[index].Location = new Point(X1, Y1);
                                index++;
                            }
                        }
                        else
                        {
                            for (int k = 0; k < W1; k++)
                            {
                                int X1 = (wa.Width - W1 * W) / 2 + k * W;
                                formList[index].Location = new Point(X1, Y1);
                                index++;
                            }
                        }

                    }
                }
                else
                {
                    // Pages before the last are full, so every slot of the H1 by W1 grid is filled
                    // in order.
                    for (int j1 = 0; j1 < H1; j1++)
                    {
                        int Y1 = (wa.Height - H1 * H) / 2 + j1 * H;
                        for (int k = 0; k < W1; k++)
                        {
                            int X1 = (wa.Width - W1 * W) / 2 + k * W;
                            formList[index].Location = new Point(X1, Y1);
                            index++;
                        }
                    }
                }
            }
            return new Point(0, 0);
        }
    }
}
