/*
 * Shows an error to the user in a fixed, screen-centred tool window. A short message goes in the
 * upper memo editor and the detailed trace in the larger one below it, and a single button closes
 * the form. The two-argument constructor fills both editors once the designer method has built
 * them.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZalreZo
{
    /// <summary>
    /// Класс, инкапсулирующий форму отображения информации об ошибках
    /// </summary>
    public class ExceptionForm : XtraForm
    {
        #region ThePrivateThings
        private MemoEdit memoMessage;
        private MemoEdit memoStackTrace;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private SimpleButton btnClose;

        /// <summary>
        /// Обязательная переменная конструктора
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        public ExceptionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Второй конструктор
        /// </summary>
        /// <param name="Message">Незатейливое сообщение об ошибке</param>
        /// <param name="StackTrace">Детализированное описание ошибки</param>
        public ExceptionForm(string Message, string StackTrace)
        {
            // Must run before the two assignments below, because the memo fields are only created
            // inside InitializeComponent.
            InitializeComponent();
            memoMessage.Text = Message;
            memoStackTrace.Text = StackTrace;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Очистить все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit Dispose call; when disposing
            // is false, as from a finalizer, only the base class cleanup runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Требуемый метод для поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.memoMessage = new DevExpress.XtraEditors.MemoEdit();
            this.memoStackTrace = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.memoMessage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoStackTrace.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // memoMessage
            // 
            this.memoMessage.Location = new System.Drawing.Point(12, 30);
            this.memoMessage.Name = "memoMessage";
            this.memoMessage.Size = new System.Drawing.Size(637, 49);
            this.memoMessage.TabIndex = 0;
            // 
            // memoStackTrace
            // 
            this.memoStackTrace.Location = new System.Drawing.Point(12, 111);
            this.memoStackTrace.Name = "memoStackTrace";
            this.memoStackTrace.Size = new System.Drawing.Size(637, 258);
            this.memoStackTrace.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 11);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(74, 13);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "Текст ошибки:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 92);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(112, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "Подробности ошибки:";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(556, 377);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(93, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Закрыть";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ExceptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(661, 412);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.memoStackTrace);
            this.Controls.Add(this.memoMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ExceptionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " Ошибка в программе АвтоГРАФ-Нотифир";
            ((System.ComponentModel.ISupportInitialize)(this.memoMessage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoStackTrace.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
