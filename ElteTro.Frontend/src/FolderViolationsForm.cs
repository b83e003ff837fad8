/*
 * Shows a dialog that lists conflicting private folders, taken from a set of business-rule
 * violations. The constructor only stores the host, the violations and a load-phase flag. The Load
 * handler then sets the title, uses the flag to pick the detail text and binds the violations to
 * the list control. OK closes the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ElteTro.Frontend.Common;
using ElteTro.Frontend.Properties;
using DevExpress.Utils;
using DevExpress.XtraEditors;

using ValroTro.Aom.Transactions;

namespace ElteTro.Frontend
{
    /// <summary>
    /// Dialog whose OK button is also the AcceptButton, so pressing Enter closes it with
    /// DialogResult.OK just as clicking OK does.
    /// </summary>
    public class FolderViolationsForm : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblDetail;
        private System.Windows.Forms.Label lblTitle;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private FolderViolationsListControl foldersListControl;

        /// <summary>
        /// Kept exactly as passed in and handed to the list's DataSource only when the Load handler
        /// runs.
        /// </summary>
        ValroTro.Aom.Transactions.BusinessRuleViolations _violations;
        ElteTro.Frontend.Common.IConsoleHost _host;
        /// <summary>
        /// True selects the detail text that says the folders will be removed; false selects the
        /// plain detail text.
        /// </summary>
        bool _inLoadPhase;

        /// <summary>
        /// Nothing is shown or bound here; the labels keep their designer placeholder text until
        /// the Load handler replaces them.
        /// </summary>
        public FolderViolationsForm(ElteTro.Frontend.Common.IConsoleHost host, ValroTro.Aom.Transactions.BusinessRuleViolations violations, bool inLoadPhase)
        {
            InitializeComponent();
            _host = host;
            _violations = violations;
            _inLoadPhase = inLoadPhase;
        }

        /// <summary>
        /// Same as the three-argument constructor with inLoadPhase set to false.
        /// </summary>
        public FolderViolationsForm(ElteTro.Frontend.Common.IConsoleHost host, ValroTro.Aom.Transactions.BusinessRuleViolations violations)
            : this(host, violations, false)
        {
        }

        /// <summary>
        /// The designer container is released only on explicit disposal; the base form then
        /// releases its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The list is anchored on all four sides and OK to the bottom right, so resizing above the
        /// 550 by 400 minimum grows the list while OK stays in its corner.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderViolationsForm));
            this.lblDetail = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.foldersListControl = new FolderViolationsListControl();
            ((System.ComponentModel.ISupportInitialize)(this.foldersListControl)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDetail
            // 
            this.lblDetail.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDetail.ForeColor = System.Drawing.Color.Black;
            this.lblDetail.Location = new System.Drawing.Point(13, 30);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.Size = new System.Drawing.Size(513, 38);
            this.lblDetail.TabIndex = 17;
            this.lblDetail.Text = "<FormInfo>";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(0, 51, 153);
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(98, 21);
            this.lblTitle.TabIndex = 16;
            this.lblTitle.Text = "<FormTitle>";
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(445, 329);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 18;
            this.okButton.Text = "OK";
            // 
            // foldersListControl
            // 
            this.foldersListControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.foldersListControl.Appearance.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.foldersListControl.Appearance.Options.UseFont = true;
            this.foldersListControl.ItemHeight = 80;
            this.foldersListControl.Location = new System.Drawing.Point(16, 71);
            this.foldersListControl.Name = "foldersListControl";
            this.foldersListControl.Size = new System.Drawing.Size(504, 252);
            this.foldersListControl.TabIndex = 19;
            // 
            // FolderViolationsForm
            // 
            this.AcceptButton = this.okButton;
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 364);
            this.Controls.Add(this.foldersListControl);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.lblDetail);
            this.Controls.Add(this.lblTitle);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(550, 400);
            this.Name = "FolderViolationsForm";
            this.ShowInTaskbar = false;
            this.Text = "Conflicting Private Folders";
            this.Load += new System.EventHandler(this.FolderViolationsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.foldersListControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Load runs once, before the form is first shown, so changing the fields after that does
        /// not update the labels or the list.
        /// </summary>
        private void FolderViolationsForm_Load(object sender, EventArgs e)
        {
            lblTitle.Text = Resources.FolderViolationTitle;

            if (_inLoadPhase)
                lblDetail.Text = Resources.FolderViolationDetailWillRemove;
            else
                lblDetail.Text = Resources.FolderViolationDetail;

            // Binding happens at Load, so the list shows whatever violations the constructor
            // received.
            foldersListControl.DataSource = _violations;
        }
    }
}
