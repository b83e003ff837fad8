/*
 * Runs a reset of all sandboxes on a BackgroundWorker while a marquee bar moves, then reports
 * success or failure. Loading the form sets the wait cursor and starts the worker, passing the
 * form itself as the argument. DoWork calls ResetAllSandboxes off the UI thread and records
 * failure in ConnectionError. When the worker finishes, the completed handler swaps the marquee
 * for a full progress bar, enables OK and sets the result text from that flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElteTro.Utility;
using ElteTro.Frontend.Properties;

using ValroTro.Aom;

namespace ElteTro.Frontend
{
    public class PurgeWaitForm : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevExpress.XtraEditors.LabelControl lblDescription;
        private System.Windows.Forms.Label lblHeading;
        private DevExpress.XtraEditors.SimpleButton bnOk;
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl1;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;

        private Application _application;
        System.ComponentModel.BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Set only by the worker on failure and read only after the worker has finished.
        /// </summary>
        private bool connectionError;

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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.lblHeading = new System.Windows.Forms.Label();
            this.bnOk = new DevExpress.XtraEditors.SimpleButton();
            this.marqueeProgressBarControl1 = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ElteTro.Frontend.Properties.Resources.purge_48;
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.TabIndex = 24;
            this.pictureBox1.TabStop = false;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.ForeColor = System.Drawing.Color.Black;
            this.lblDescription.Appearance.Options.UseForeColor = true;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.DirectionalFixed;
            this.lblDescription.Location = new System.Drawing.Point(77, 32);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(294, 26);
            this.lblDescription.TabIndex = 23;
            this.lblDescription.Text = "Please wait whilst ElteTro purges the virtual environment, this may take severa" +
                "l minutes.";
            // 
            // lblHeading
            // 
            this.lblHeading.AutoSize = true;
            this.lblHeading.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeading.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.lblHeading.Location = new System.Drawing.Point(73, 8);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new System.Drawing.Size(164, 21);
            this.lblHeading.TabIndex = 22;
            this.lblHeading.Text = "ElteTro is purging...\r\n";
            // 
            // bnOk
            // 
            this.bnOk.Enabled = false;
            this.bnOk.Location = new System.Drawing.Point(296, 94);
            this.bnOk.Name = "bnOk";
            this.bnOk.Size = new System.Drawing.Size(75, 23);
            this.bnOk.TabIndex = 25;
            this.bnOk.Text = "OK";
            this.bnOk.Click += new System.EventHandler(this.bnOk_Click);
            // 
            // marqueeProgressBarControl1
            // 
            this.marqueeProgressBarControl1.Location = new System.Drawing.Point(77, 64);
            this.marqueeProgressBarControl1.Name = "marqueeProgressBarControl1";
            this.marqueeProgressBarControl1.Size = new System.Drawing.Size(295, 18);
            this.marqueeProgressBarControl1.TabIndex = 26;
            // 
            // progressBarControl1
            // 
            this.progressBarControl1.EditValue = 100;
            this.progressBarControl1.Location = new System.Drawing.Point(77, 64);
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Size = new System.Drawing.Size(295, 18);
            this.progressBarControl1.TabIndex = 27;
            this.progressBarControl1.Visible = false;
            // 
            // PurgeWaitForm
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(383, 129);
            this.Controls.Add(this.progressBarControl1);
            this.Controls.Add(this.marqueeProgressBarControl1);
            this.Controls.Add(this.bnOk);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PurgeWaitForm";
            this.ShowInTaskbar = false;
            this.Text = "PurgeWaitForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.PurgeWaitForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Form Startup etc
        public PurgeWaitForm(Application application)
        {
            this._application = application;
            this.InitializeComponent();
            // The worker must exist before Load fires, since the Load handler starts it.
            this.InitializeBackgroundWorker();

            // OK stays disabled until the completed handler enables it.
            this.bnOk.Enabled = false;
            this.Text = Resources.ApplicationTitle;
        }

        public bool ConnectionError
        {
            set
            {
                connectionError = value;
            }
            get
            {
                return connectionError;
            }
        }

        #endregion // Form Startup etc

        #region BackgroundWorker Methods
        private void InitializeBackgroundWorker()
        {
            _backgroundWorker = new System.ComponentModel.BackgroundWorker();
            _backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
            _backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(_backgroundWorker_DoWork);
        }

        private void _backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The argument is this same form, passed in by the Load handler.
            PurgeWaitForm pwf = e.Argument as PurgeWaitForm;
            try
            {
                // A null result is treated as failure by throwing the exception the catch expects,
                // so both failure paths set ConnectionError. Other exception types are not caught
                // here.
                if (this._application.Runtime.ResetAllSandboxes() == null)
                {
                    throw new AomApplicationException();
                }
            }
            catch (AomApplicationException)
            {
                pwf.ConnectionError = true;
            }
        }

        private void _backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted runs on the UI thread because the worker was started from the
            // Load handler, so these control updates need no marshalling.
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            this.bnOk.Enabled = true;
            // Both bars share one location; hiding the marquee reveals the bar preset to 100.
            this.progressBarControl1.Visible = true;
            this.marqueeProgressBarControl1.Visible = false;


            if (this.ConnectionError || e.Error != null)
            {
                this.lblHeading.Text = "Purge failed";
                this.lblDescription.Text = "An error occurred, ElteTro was not purged.";
            }
            else
            {
                this.lblHeading.Text = "Purge completed";
                this.lblDescription.Text = "Your ElteTro has been purged, the environment is clean.";
            }
        }
        #endregion // BackgroundWorker Methods

        private void PurgeWaitForm_Load(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            _backgroundWorker.RunWorkerAsync(this);
        }

        private void bnOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal dialog and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

    }
}
