/*
 * Runs a call window that dials, answers and hangs up through the static COMPort class, and sets
 * speaker volume and microphone gain. Setting Mode is the single place that changes the status
 * label and the two button images, and COMPort call events drive Mode. Control updates go through
 * Invoke and are skipped while the window handle does not exist yet. The constructor subscribes to
 * port open and close and to the level limits, while SetParams subscribes to the call events.
 */
using System;
using BINParser;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalreZo
{
	public class RingForm : XtraForm
	{
		public enum RingFormMode
		{
			Ready,
			IncomingCall,
			OutcomingCall,
			Talk,
			Busy,
			BreakCall
		}

		/// <summary>
		/// Kept true while device limits are applied, so that the slider change handlers do not
		/// send those values back to the port.
		/// </summary>
		private bool IsChanging;

		/// <summary>
		/// When false, closing is cancelled and the window is hidden instead; when true, it closes
		/// and the port is closed.
		/// </summary>
		public bool CanClose;

		private RingForm.RingFormMode _Mode = RingForm.RingFormMode.Ready;

		private CarGRParams _cgp;

		private string TelNum;

		private IContainer components = null;

		private PanelControl panelControl1;

		private TextEdit txtCarName;

		private PictureEdit pictureEdit1;

		private LabelControl lblStatus;

		private SimpleButton btnCall;

		private SimpleButton btnBreak;

		private ImageCollection imageCollection1;

		private TrackBarControl tbcMicrophone;

		private TrackBarControl tbcAudioVolume;

		private PictureEdit pictureEdit2;

		private PictureEdit pictureEdit3;

		private ComboBoxEdit txtTelNum;

		private LabelControl labelControl1;

		/// <summary>
		/// The image indexes passed below point into imageCollection1: 0 call, 1 answer, 2 abort, 3
		/// finish, 4 and 5 the grey call and answer images.
		/// </summary>
		public RingForm.RingFormMode Mode
		{
			get
			{
				return this._Mode;
			}
			set
			{
				this._Mode = value;
				switch (value)
				{
					case RingForm.RingFormMode.Ready:
					{
						this.ChangeStatus(" Готов");
						this.ChangeButtonsText(0, 2, false);
						break;
					}
					case RingForm.RingFormMode.IncomingCall:
					{
						this.ChangeStatus(" Входящий вызов");
						this.ChangeButtonsText(1, 2, false);
						break;
					}
					case RingForm.RingFormMode.OutcomingCall:
					{
						this.ChangeStatus(" Вызов абонента ...");
						this.ChangeButtonsText(4, 3, true);
						break;
					}
					case RingForm.RingFormMode.Talk:
					{
						this.ChangeStatus(" Разговор");
						// -1 keeps the current call image but switches it to its grey copy by
						// adding 4, so answer image 1 becomes 5; an index already at 4 or above is
						// left as is.
						this.ChangeButtonsText(-1, 3, true);
						break;
					}
					case RingForm.RingFormMode.Busy:
					{
						this.ChangeStatus(" Абонент занят");
						this.ChangeButtonsText(0, 2, false);
						break;
					}
					case RingForm.RingFormMode.BreakCall:
					{
						this.Invoke(new System.Action(this.ResetTopMost));
						this.ChangeStatus(" Звонок завершен");
						this.ChangeButtonsText(0, 2, false);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Assigning refills the form through UpdateForm, and FillCarInfo resets Mode to Ready.
		/// </summary>
		private CarGRParams cgp
		{
			get
			{
				return this._cgp;
			}
			set
			{
				this._cgp = value;
				this.UpdateForm();
			}
		}

		public RingForm()
		{
			this.InitializeComponent();
			// The buttons start enabled only if the port was already open before this window was
			// built.
			this.btnBreak.Enabled = COMPort.PortWasOpen;
			this.btnCall.Enabled = COMPort.PortWasOpen;
			COMPort.OnClosePort += new OnClosePortEvent(this.COMPort_OnClosePort);
			COMPort.OnOpenPort += new OnOpenPortEvent(this.COMPort_OnOpenPort);
			COMPort.OnGetAudioLimits += new OnGetAudioLimitsEvent(this.COMPort_OnGetAudioLimits);
			COMPort.OnGetMicrophoneLimits += new OnGetMicrophoneLimitsEvent(this.COMPort_OnGetMicrophoneLimits);
		}

		private void btnBreak_Click(object sender, EventArgs e)
		{
			// In idle modes the button only hides the window. In any call mode it sets BreakCall
			// before asking the port to hang up.
			if (this.Mode == RingForm.RingFormMode.Ready || this.Mode == RingForm.RingFormMode.Busy || this.Mode == RingForm.RingFormMode.BreakCall)
			{
				this.Hide();
				return;
			}
			if (this.Mode == RingForm.RingFormMode.IncomingCall)
			{
				this.Mode = RingForm.RingFormMode.BreakCall;
				COMPort.BreakTheCall();
				return;
			}
			if (this.Mode == RingForm.RingFormMode.OutcomingCall)
			{
				this.Mode = RingForm.RingFormMode.BreakCall;
				COMPort.BreakTheCall();
				return;
			}
			if (this.Mode == RingForm.RingFormMode.Talk)
			{
				this.Mode = RingForm.RingFormMode.BreakCall;
				COMPort.BreakTheCall();
			}
		}

		private void btnCall_Click(object sender, EventArgs e)
		{
			// From an idle mode it dials the selected number. From IncomingCall it answers. In
			// OutcomingCall and Talk the Mode setter has disabled this button.
			if (this.Mode == RingForm.RingFormMode.Ready || this.Mode == RingForm.RingFormMode.Busy || this.Mode == RingForm.RingFormMode.BreakCall)
			{
				this.Mode = RingForm.RingFormMode.OutcomingCall;
				COMPort.CallThePhone((string)this.txtTelNum.EditValue);
				return;
			}
			if (this.Mode == RingForm.RingFormMode.IncomingCall)
			{
				this.Mode = RingForm.RingFormMode.Talk;
				COMPort.AnswerTheCall();
			}
		}

		private void ChangeButtonsText(int CallImageIndex, int BreakImageIndex, bool DisableCallBtn)
		{
			// Before the handle exists the images stay unchanged. The call button ends up enabled
			// only when the port is open and DisableCallBtn is false.
			if (!base.IsHandleCreated)
			{
				return;
			}
			base.Invoke(new System.Action(() => {
				if (CallImageIndex == -1)
				{
					if (this.btnCall.ImageIndex < 4)
					{
						this.btnCall.ImageIndex += 4;
					}
				}
				else
				{
					this.btnCall.ImageIndex = CallImageIndex;
				}
				this.btnBreak.ImageIndex = BreakImageIndex;
				this.btnCall.Enabled = (COMPort.PortWasOpen ? !DisableCallBtn : false);
			}));
		}

		private void ChangeStatus(string newStatus)
		{
			if (!base.IsHandleCreated)
			{
				return;
			}
			base.Invoke(new System.Action(() => this.lblStatus.Text = newStatus));
		}

		private void COMPort_OnBreakCall()
		{
			this.Mode = RingForm.RingFormMode.BreakCall;
		}

		private void COMPort_OnBusyCall()
		{
			this.Mode = RingForm.RingFormMode.Busy;
		}

		private void COMPort_OnClosePort()
		{
			this.btnBreak.Enabled = false;
			this.btnCall.Enabled = false;
			this.tbcAudioVolume.Enabled = false;
			this.tbcMicrophone.Enabled = false;
		}

		private void COMPort_OnGetAudioLimits(int min, int max)
		{
			// Setting Minimum and Maximum can clamp Value and raise EditValueChanged. The flag is
			// cleared only before the stored level is applied, so that last assignment does reach
			// the port.
			this.IsChanging = true;
			if (base.IsHandleCreated)
			{
				base.Invoke(new System.Action(() => {
					this.tbcAudioVolume.Enabled = true;
					this.tbcAudioVolume.Properties.Minimum = min;
					this.tbcAudioVolume.Properties.Maximum = max;
					this.IsChanging = false;
					this.tbcAudioVolume.Value = CS.VolumeLvl;
				}));
			}
		}

		private void COMPort_OnGetMicrophoneLimits(int min, int max)
		{
			this.IsChanging = true;
			if (base.IsHandleCreated)
			{
				base.Invoke(new System.Action(() => {
					this.tbcMicrophone.Enabled = true;
					this.tbcMicrophone.Properties.Minimum = min;
					this.tbcMicrophone.Properties.Maximum = max;
					this.IsChanging = false;
					this.tbcMicrophone.Value = CS.MicrophoneLvl;
				}));
			}
		}

		private void COMPort_OnIncomingCall(CarGRParams cgpitem, string _TelNum)
		{
			Program.MainMessengerForm.ShowRingForm();
			// TelNum is stored before cgp because the cgp setter fills the number list from TelNum
			// when cgpitem is null. Mode is set last because that refill resets it to Ready.
			this.TelNum = _TelNum;
			this.cgp = cgpitem;
			this.Mode = RingForm.RingFormMode.IncomingCall;
		}

		private void COMPort_OnOpenPort()
		{
			this.btnBreak.Enabled = true;
			this.btnCall.Enabled = true;
			// Both requests are answered through the OnGetAudioLimits and OnGetMicrophoneLimits
			// handlers, which enable the sliders.
			COMPort.GetVolumeParam();
			COMPort.GetMicrophoneParam();
		}

		private void COMPort_OnStartTalk()
		{
			this.Mode = RingForm.RingFormMode.Talk;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void ResetTopMost()
		{
			base.TopMost = false;
		}

		/// <summary>
		/// Fills the name box and the phone list from the current vehicle, or only from TelNum when
		/// there is none. Numbers are split on ';' with empty parts dropped, so "111;;222" gives
		/// two entries and the first is selected.
		/// </summary>
		private void FillCarInfo()
		{
			this.Mode = RingForm.RingFormMode.Ready;
			this.pictureEdit1.Image = (this.cgp != null ? this.cgp.Icon : null);
			this.txtTelNum.Properties.Items.Clear();
			if (this._cgp != null)
			{
				this.txtCarName.Text = "ТС: " + this._cgp.Name + " (№ прибора: " + this._cgp.CarDevice + ")";
				this.txtTelNum.Properties.Items.AddRange(this._cgp.TelNum.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
				if (this.txtTelNum.Properties.Items.Count > 0)
				{
					this.txtTelNum.SelectedIndex = 0;
					return;
				}
			}
			else
			{
				this.txtCarName.Text = "Неизвестный абонент";
				this.txtTelNum.Properties.Items.AddRange(this.TelNum.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
				if (this.txtTelNum.Properties.Items.Count > 0)
				{
					this.txtTelNum.SelectedIndex = 0;
				}
			}
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(RingForm));
			this.panelControl1 = new PanelControl();
			this.txtCarName = new TextEdit();
			this.pictureEdit1 = new PictureEdit();
			this.lblStatus = new LabelControl();
			this.btnCall = new SimpleButton();
			this.imageCollection1 = new ImageCollection(this.components);
			this.btnBreak = new SimpleButton();
			this.tbcMicrophone = new TrackBarControl();
			this.tbcAudioVolume = new TrackBarControl();
			this.pictureEdit2 = new PictureEdit();
			this.pictureEdit3 = new PictureEdit();
			this.txtTelNum = new ComboBoxEdit();
			this.labelControl1 = new LabelControl();
			((ISupportInitialize)this.panelControl1).BeginInit();
			this.panelControl1.SuspendLayout();
			((ISupportInitialize)this.txtCarName.Properties).BeginInit();
			((ISupportInitialize)this.pictureEdit1.Properties).BeginInit();
			((ISupportInitialize)this.imageCollection1).BeginInit();
			((ISupportInitialize)this.tbcMicrophone).BeginInit();
			((ISupportInitialize)this.tbcMicrophone.Properties).BeginInit();
			((ISupportInitialize)this.tbcAudioVolume).BeginInit();
			((ISupportInitialize)this.tbcAudioVolume.Properties).BeginInit();
			((ISupportInitialize)this.pictureEdit2.Properties).BeginInit();
			((ISupportInitialize)this.pictureEdit3.Properties).BeginInit();
			((ISupportInitialize)this.txtTelNum.Properties).BeginInit();
			base.SuspendLayout();
			this.panelControl1.Controls.Add(this.labelControl1);
			this.panelControl1.Controls.Add(this.txtCarName);
			this.panelControl1.Controls.Add(this.pictureEdit1);
			this.panelControl1.Controls.Add(this.txtTelNum);
			this.panelControl1.Dock = DockStyle.Top;
			this.panelControl1.Location = new System.Drawing.Point(0, 0);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(392, 66);
			this.panelControl1.TabIndex = 1;
			this.txtCarName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.txtCarName.Enabled = false;
			this.txtCarName.Location = new System.Drawing.Point(67, 4);
			this.txtCarName.Name = "txtCarName";
			this.txtCarName.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(247, 245, 241);
			this.txtCarName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 12f);
			this.txtCarName.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
			this.txtCarName.Properties.Appearance.Options.UseBackColor = true;
			this.txtCarName.Properties.Appearance.Options.UseFont = true;
			this.txtCarName.Properties.Appearance.Options.UseForeColor = true;
			this.txtCarName.Properties.Appearance.Options.UseTextOptions = true;
			this.txtCarName.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
			this.txtCarName.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.txtCarName.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(247, 245, 241);
			this.txtCarName.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.txtCarName.Properties.AppearanceDisabled.Options.UseBackColor = true;
			this.txtCarName.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.txtCarName.Properties.AppearanceDisabled.Options.UseTextOptions = true;
			this.txtCarName.Properties.AppearanceDisabled.TextOptions.HAlignment = HorzAlignment.Center;
			this.txtCarName.Properties.AppearanceDisabled.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.txtCarName.Size = new System.Drawing.Size(323, 26);
			this.txtCarName.TabIndex = 2;
			this.pictureEdit1.Location = new System.Drawing.Point(0, 0);
			this.pictureEdit1.Name = "pictureEdit1";
			this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(247, 245, 241);
			this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
			this.pictureEdit1.Properties.SizeMode = PictureSizeMode.Squeeze;
			this.pictureEdit1.Size = new System.Drawing.Size(64, 64);
			this.pictureEdit1.TabIndex = 0;
			this.lblStatus.AutoSizeMode = LabelAutoSizeMode.None;
			this.lblStatus.BorderStyle = BorderStyles.Simple;
			this.lblStatus.Dock = DockStyle.Bottom;
			this.lblStatus.Location = new System.Drawing.Point(0, 195);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(392, 20);
			this.lblStatus.TabIndex = 4;
			this.lblStatus.Text = " Готов";
			this.btnCall.AllowFocus = false;
			this.btnCall.ButtonStyle = BorderStyles.UltraFlat;
			this.btnCall.ImageIndex = 1;
			this.btnCall.ImageList = this.imageCollection1;
			this.btnCall.ImageLocation = ImageLocation.MiddleCenter;
			this.btnCall.Location = new System.Drawing.Point(44, 75);
			this.btnCall.Name = "btnCall";
			this.btnCall.Size = new System.Drawing.Size(135, 39);
			this.btnCall.TabIndex = 7;
			this.btnCall.Click += new System.EventHandler(this.btnCall_Click);
			this.imageCollection1.ImageSize = new System.Drawing.Size(135, 39);
			this.imageCollection1.ImageStream = (ImageCollectionStreamer)resources.GetObject("imageCollection1.ImageStream");
			this.imageCollection1.Images.SetKeyName(0, "AGN_Call.png");
			this.imageCollection1.Images.SetKeyName(1, "AGN_Answer.png");
			this.imageCollection1.Images.SetKeyName(2, "AGN_Abort.png");
			this.imageCollection1.Images.SetKeyName(3, "AGN_Finish.png");
			this.imageCollection1.Images.SetKeyName(4, "AGN_Call_GR.png");
			this.imageCollection1.Images.SetKeyName(5, "AGN_Answer_GR.png");
			this.btnBreak.AllowFocus = false;
			this.btnBreak.ButtonStyle = BorderStyles.UltraFlat;
			this.btnBreak.ImageIndex = 2;
			this.btnBreak.ImageList = this.imageCollection1;
			this.btnBreak.ImageLocation = ImageLocation.MiddleCenter;
			this.btnBreak.Location = new System.Drawing.Point(214, 75);
			this.btnBreak.Name = "btnBreak";
			this.btnBreak.Size = new System.Drawing.Size(135, 39);
			this.btnBreak.TabIndex = 8;
			this.btnBreak.Click += new System.EventHandler(this.btnBreak_Click);
			this.tbcMicrophone.EditValue = null;
			this.tbcMicrophone.Enabled = false;
			this.tbcMicrophone.Location = new System.Drawing.Point(67, 126);
			this.tbcMicrophone.Name = "tbcMicrophone";
			this.tbcMicrophone.Properties.AutoSize = false;
			this.tbcMicrophone.Properties.BorderStyle = BorderStyles.NoBorder;
			this.tbcMicrophone.Properties.Maximum = 14;
			this.tbcMicrophone.Properties.TickStyle = TickStyle.None;
			this.tbcMicrophone.Size = new System.Drawing.Size(257, 25);
			this.tbcMicrophone.TabIndex = 9;
			this.tbcMicrophone.EditValueChanged += new System.EventHandler(this.tbcMicrophone_EditValueChanged);
			this.tbcAudioVolume.EditValue = null;
			this.tbcAudioVolume.Enabled = false;
			this.tbcAudioVolume.Location = new System.Drawing.Point(67, 160);
			this.tbcAudioVolume.Name = "tbcAudioVolume";
			this.tbcAudioVolume.Properties.AutoSize = false;
			this.tbcAudioVolume.Properties.BorderStyle = BorderStyles.NoBorder;
			this.tbcAudioVolume.Properties.Maximum = 7;
			this.tbcAudioVolume.Properties.TickStyle = TickStyle.None;
			this.tbcAudioVolume.Size = new System.Drawing.Size(257, 25);
			this.tbcAudioVolume.TabIndex = 10;
			this.tbcAudioVolume.EditValueChanged += new System.EventHandler(this.tbcAudioVolume_EditValueChanged);
			this.pictureEdit2.EditValue = resources.GetObject("pictureEdit2.EditValue");
			this.pictureEdit2.Enabled = false;
			this.pictureEdit2.Location = new System.Drawing.Point(41, 126);
			this.pictureEdit2.Name = "pictureEdit2";
			this.pictureEdit2.Size = new System.Drawing.Size(20, 20);
			this.pictureEdit2.TabIndex = 11;
			this.pictureEdit3.EditValue = resources.GetObject("pictureEdit3.EditValue");
			this.pictureEdit3.Enabled = false;
			this.pictureEdit3.Location = new System.Drawing.Point(41, 160);
			this.pictureEdit3.Name = "pictureEdit3";
			this.pictureEdit3.Size = new System.Drawing.Size(20, 20);
			this.pictureEdit3.TabIndex = 12;
			this.txtTelNum.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.txtTelNum.Location = new System.Drawing.Point(124, 34);
			this.txtTelNum.Name = "txtTelNum";
			this.txtTelNum.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(247, 245, 241);
			this.txtTelNum.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 12f);
			this.txtTelNum.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
			this.txtTelNum.Properties.Appearance.Options.UseBackColor = true;
			this.txtTelNum.Properties.Appearance.Options.UseFont = true;
			this.txtTelNum.Properties.Appearance.Options.UseForeColor = true;
			this.txtTelNum.Properties.Appearance.Options.UseTextOptions = true;
			this.txtTelNum.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
			this.txtTelNum.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.txtTelNum.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(247, 245, 241);
			this.txtTelNum.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
			this.txtTelNum.Properties.AppearanceDisabled.Options.UseBackColor = true;
			this.txtTelNum.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.txtTelNum.Properties.AppearanceDisabled.Options.UseTextOptions = true;
			this.txtTelNum.Properties.AppearanceDisabled.TextOptions.HAlignment = HorzAlignment.Center;
			this.txtTelNum.Properties.AppearanceDisabled.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.txtTelNum.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			this.txtTelNum.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
			this.txtTelNum.Size = new System.Drawing.Size(266, 26);
			this.txtTelNum.TabIndex = 3;
			this.labelControl1.Location = new System.Drawing.Point(70, 42);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(48, 13);
			this.labelControl1.TabIndex = 4;
			this.labelControl1.Text = "Телефон:";
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(392, 215);
			base.Controls.Add(this.pictureEdit3);
			base.Controls.Add(this.pictureEdit2);
			base.Controls.Add(this.tbcAudioVolume);
			base.Controls.Add(this.tbcMicrophone);
			base.Controls.Add(this.btnBreak);
			base.Controls.Add(this.btnCall);
			base.Controls.Add(this.lblStatus);
			base.Controls.Add(this.panelControl1);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			base.Name = "RingForm";
			base.StartPosition = FormStartPosition.CenterScreen;
			base.FormClosing += new FormClosingEventHandler(this.RingForm_FormClosing);
			base.Shown += new System.EventHandler(this.RingForm_Shown);
			((ISupportInitialize)this.panelControl1).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((ISupportInitialize)this.txtCarName.Properties).EndInit();
			((ISupportInitialize)this.pictureEdit1.Properties).EndInit();
			((ISupportInitialize)this.imageCollection1).EndInit();
			((ISupportInitialize)this.tbcMicrophone.Properties).EndInit();
			((ISupportInitialize)this.tbcMicrophone).EndInit();
			((ISupportInitialize)this.tbcAudioVolume.Properties).EndInit();
			((ISupportInitialize)this.tbcAudioVolume).EndInit();
			((ISupportInitialize)this.pictureEdit2.Properties).EndInit();
			((ISupportInitialize)this.pictureEdit3.Properties).EndInit();
			((ISupportInitialize)this.txtTelNum.Properties).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Unless CanClose is set, closing is always cancelled. During Talk, IncomingCall or
		/// OutcomingCall the window also stays visible, so a live call cannot be dismissed this
		/// way.
		/// </summary>
		private void RingForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.CanClose)
			{
				COMPort.ClosePort();
				return;
			}
			e.Cancel = true;
			if (this.Mode == RingForm.RingFormMode.Talk || this.Mode == RingForm.RingFormMode.IncomingCall || this.Mode == RingForm.RingFormMode.OutcomingCall)
			{
				return;
			}
			this.Hide();
		}

		private void RingForm_Shown(object sender, EventArgs e)
		{
			COMPort.GetVolumeParam();
			COMPort.GetMicrophoneParam();
		}

		private void UpdateForm()
		{
			if (!base.IsHandleCreated)
			{
				return;
			}
			base.Invoke(new System.Action(this.FillCarInfo));
		}

		/// <summary>
		/// Hooks up the call events. A null item leaves the current vehicle and number unchanged.
		/// </summary>
		public void SetParams(CarGRParams cgpitem)
		{
			COMPort.OnBusyCall += new OnBusyCallEvent(this.COMPort_OnBusyCall);
			COMPort.OnBreakCall += new OnBreakCallEvent(this.COMPort_OnBreakCall);
			COMPort.OnIncomingCall += new OnIncomingCallEvent(this.COMPort_OnIncomingCall);
			COMPort.OnStartTalk += new OnStartTalkEvent(this.COMPort_OnStartTalk);
			if (cgpitem != null)
			{
				this.cgp = cgpitem;
				this.TelNum = this.cgp.TelNum;
			}
		}

		/// <summary>
		/// Stores the level in CS and sends it to the device on a separate thread, so the handler
		/// does not wait for COMPort.
		/// </summary>
		private void tbcAudioVolume_EditValueChanged(object sender, EventArgs e)
		{
			if (!this.IsChanging)
			{
				CS.VolumeLvl = this.tbcAudioVolume.Value;
				new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(this.thrVolumeStart)).Start(this.tbcAudioVolume.Value);
			}
		}

		private void tbcMicrophone_EditValueChanged(object sender, EventArgs e)
		{
			if (!this.IsChanging)
			{
				CS.MicrophoneLvl = this.tbcMicrophone.Value;
				new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(this.thrMicStart)).Start(this.tbcMicrophone.Value);
			}
		}

		/// <summary>
		/// The value is the boxed int slider position passed to Thread.Start.
		/// </summary>
		private void thrMicStart(object value)
		{
			COMPort.SetMicGain((int)value);
		}

		private void thrVolumeStart(object value)
		{
			COMPort.SetVolumeLvl((int)value);
		}
	}
}
