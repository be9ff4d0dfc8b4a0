/*
 * Base user control that shows three redirect checkboxes packed into one bit mask and tracks
 * whether the user has changed them. UpdateContent stores the CarGRParams, loads the mask (which
 * resets IsChange), then calls the InitContent hook. Subclasses fill in content and saving through
 * the virtual InitContent and ParamsSave. When the control becomes visible, it shrinks its height
 * to fit its visible controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZalreZo.UC
{
    public partial class BasicUC : UserControl
    {
        public CarGRParams cgp;
        private bool _IsChange = false;

        private CS.NotifiesEnum _extraType;
        private CS.NotifiesEnum _type;

        private bool _showNotifiesPanel = true;

        protected BasicUC()
        {
            InitializeComponent();
            
        }
      
        public virtual bool IsChange
        {
            get { return _IsChange; }
            set { _IsChange = value; }
        }
        public CS.NotifiesEnum extraType
        {
            get { return _extraType; }
            set {_extraType = value; }
        }

        public CS.NotifiesEnum type
        {
            get { return _type; }
            set {_type = value; }
        }

        public bool showNotifiesPanel
        {
            get { return _showNotifiesPanel; }
            // Hiding the panel takes 50 pixels off the current height; showing it adds nothing
            // back.
            set { _showNotifiesPanel = value; groupControl1.Visible = value; this.Height = this.Height - (value ? 0 : 50); }
        }


        /// <summary>
        /// Mail is bit 1, Jabber bit 2 and SMS bit 4; for example, mail plus SMS gives 1+4=5.
        /// </summary>
        public int Redirect
        {
            get 
            {
                return  (chbMailRedirect.Checked ? 1 : 0) +
                        (chbJabberRedirect.Checked ? 2 : 0) +
                        (chbSMSRedirect.Checked ? 4 : 0);
            }
            set
            {
                chbMailRedirect.Checked = (value & 1) > 0;
                chbJabberRedirect.Checked = ((value >> 1) & 1) > 0;
                chbSMSRedirect.Checked = ((value >> 2) & 1) > 0;
                // Setting Checked fires the CheckedChanged handlers, which set IsChange, so the
                // flag is cleared afterwards and loading values does not count as an edit.
                IsChange = false;
            }
        }

        public void UpdateContent(CarGRParams _cgp, BasicNotifyItem item, CS.NotifiesEnum _type, bool IsExtra)
        {
            cgp = _cgp;
            // A null item loads 0, which clears all three boxes.
            Redirect = item != null ? item.Redirect : 0;
            InitContent(item, _type, IsExtra);
        }

        internal virtual void InitContent(BasicNotifyItem item, CS.NotifiesEnum _type, bool IsExtra)
        {
        }

        public virtual void ParamsSave(List<CarGRParams> cgpList)
        {
        }

        #region События, сейв и чекнуто итп
       
        private void chkMailRedirect_CheckedChanged(object sender, EventArgs e)
        {
            IsChange = true;
        }

        private void chkJabberRedirect_CheckedChanged(object sender, EventArgs e)
        {
            IsChange = true;
        }
     
        private void chbSMSRedirect_CheckedChanged(object sender, EventArgs e)
        {
            IsChange = true;
        }
        #endregion

        /// <summary>
        /// Finds the lowest bottom edge among visible non-PanelControl controls and their direct
        /// children, adding 15. A child at Top 10 with Height 20 inside a parent at Top 100 gives
        /// 130, so Height becomes 145.
        /// </summary>
        public void OptimizeSizes()
        {
            int maxY = 0;
            foreach (Control c in this.Controls) 
            {
                // поиск максимального y
                foreach (Control cc in c.Controls)
                    if (cc.Visible && !(cc is DevExpress.XtraEditors.PanelControl))
                        maxY = Math.Max(maxY, (c.Top + cc.Top + cc.Height));
                if (c.Visible && !(c is DevExpress.XtraEditors.PanelControl))
                    maxY = Math.Max(maxY, (c.Top + c.Height));
            }
            this.Height = maxY + 15;
        }

        private void BasicUC_VisibleChanged(object sender, EventArgs e)
        {
            // The NT_Priem extra type keeps its designed height.
            if(this.Visible && extraType != CS.NotifiesEnum.NT_Priem)
                OptimizeSizes();
        }
    }
}
