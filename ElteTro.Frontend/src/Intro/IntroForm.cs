/*
 * Runs the welcome tutorial as a fixed list of page controls, showing one at a time inside a
 * panel. The constructor builds the list, loads the checkbox from the registry flag and shows page
 * 0. Next and Back move the shared page index and call SelectPage, which swaps the panel's content
 * and sets the buttons. However the form closes, the checkbox is saved to the registry and then
 * this form's FormClosing event is raised.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ElteTro.Frontend;

namespace ElteTro.Frontend.Intro
{
    public class IntroForm : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton bnNext;
        private DevExpress.XtraEditors.SimpleButton bnBack;
        private DevExpress.XtraEditors.SimpleButton bnExit;
        private DevExpress.XtraEditors.CheckEdit chkShowAlways;
        private System.Windows.Forms.Panel containerPanel;
        private DevExpress.XtraEditors.LabelControl lblPageInfo;

        /// <summary>
        /// Holds every page for the life of the form; only one of them is in the panel at a time.
        /// </summary>
        private List<Control> _pages;
        private int _pageCount;
        private int _currentPage;

        /// <summary>
        /// Raised from OnClosing with null event data, after the preference has been saved.
        /// </summary>
        public event EventHandler FormClosing;

        public IntroForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Build the collection of pages
            _pages = new List<Control>();
            // Pages appear in the order they are added here, not in the order of their class
            // names.
            _pages.Add(new ElteTro.Frontend.Intro.IntroPage1());  
            _pages.Add(new ElteTro.Frontend.Intro.IntroPage1a()); 
            _pages.Add(new ElteTro.Frontend.Intro.IntroPage2());  
            _pages.Add(new ElteTro.Frontend.Intro.IntroPage3());  
            _pages.Add(new ElteTro.Frontend.Intro.IntroPage4()); 
            _pages.Add(new ElteTro.Frontend.Intro.IntroPage6());  
            _pages.Add(new ElteTro.Frontend.Intro.IntroPage5()); 
            _pages.Add(new ElteTro.Frontend.Intro.IntroPage7()); 
         
            _pageCount = _pages.Count;

            // The checkbox starts from the stored choice, so unticking it and closing turns the
            // tutorial off.
            chkShowAlways.Checked = IntroScreenHelpers.ShouldShowIntro();

            // Now show the first page
            SelectPage(0);

            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
                components.Dispose();
            base.Dispose( disposing );
        }

#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntroForm));
            this.bnNext = new DevExpress.XtraEditors.SimpleButton();
            this.bnBack = new DevExpress.XtraEditors.SimpleButton();
            this.bnExit = new DevExpress.XtraEditors.SimpleButton();
            this.chkShowAlways = new DevExpress.XtraEditors.CheckEdit();
            this.containerPanel = new System.Windows.Forms.Panel();
            this.lblPageInfo = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowAlways.Properties)).BeginInit();
            this.SuspendLayout();            
            // 
            // bnNext
            // 
            this.bnNext.Location = new System.Drawing.Point(437, 409);
            this.bnNext.Name = "bnNext";
            this.bnNext.Size = new System.Drawing.Size(75, 23);
            this.bnNext.TabIndex = 0;
            this.bnNext.Text = "&Next";
            this.bnNext.Click += new System.EventHandler(this.bnNext_Click);
            // 
            // bnBack
            // 
            this.bnBack.Location = new System.Drawing.Point(356, 409);
            this.bnBack.Name = "bnBack";
            this.bnBack.Size = new System.Drawing.Size(75, 23);
            this.bnBack.TabIndex = 1;
            this.bnBack.Text = "&Back";
            this.bnBack.Click += new System.EventHandler(this.bnBack_Click);
            // 
            // bnExit
            // 
            this.bnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bnExit.Location = new System.Drawing.Point(528, 409);
            this.bnExit.Name = "bnExit";
            this.bnExit.Size = new System.Drawing.Size(84, 23);
            this.bnExit.TabIndex = 2;
            this.bnExit.Text = "&Skip Tutorial";
            this.bnExit.Click += new System.EventHandler(this.bnExit_Click);
            // 
            // chkShowAlways
            // 
            this.chkShowAlways.EditValue = true;
            this.chkShowAlways.Location = new System.Drawing.Point(12, 412);
            this.chkShowAlways.Name = "chkShowAlways";
            this.chkShowAlways.Properties.Caption = "Show me this every time";
			this.chkShowAlways.Size = new System.Drawing.Size(160, 19);
            this.chkShowAlways.TabIndex = 3;
            this.chkShowAlways.CheckedChanged += new System.EventHandler(this.checkEdit1_CheckedChanged);
            // 
            // containerPanel
            // 
            this.containerPanel.Location = new System.Drawing.Point(12, 12);
            this.containerPanel.Name = "containerPanel";
            this.containerPanel.Size = new System.Drawing.Size(600, 379);
            this.containerPanel.TabIndex = 4;
            // 
            // lblPageInfo
            // 
            this.lblPageInfo.Location = new System.Drawing.Point(191, 414);
            this.lblPageInfo.Name = "lblPageInfo";
            this.lblPageInfo.Size = new System.Drawing.Size(0, 13);
            this.lblPageInfo.TabIndex = 5;
            // 
            // IntroForm
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bnExit;
            this.ClientSize = new System.Drawing.Size(624, 444);
            this.Controls.Add(this.lblPageInfo);
            this.Controls.Add(this.containerPanel);
            this.Controls.Add(this.chkShowAlways);
            this.Controls.Add(this.bnExit);
            this.Controls.Add(this.bnBack);
            this.Controls.Add(this.bnNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IntroForm";
            this.ShowInTaskbar = false;
            this.Text = "Welcome to ElteTro";
            ((System.ComponentModel.ISupportInitialize)(this.chkShowAlways.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
#endregion

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing (e);

            // Runs on every close, whether by Skip Tutorial, Finish, Escape or the title bar.
            IntroScreenHelpers.SetShouldShowIntro(chkShowAlways.Checked);
            if (FormClosing != null)
            {
                FormClosing(this, null);
            }
        }

        private void SelectPage(int p)
        {
            // Remove any controls
            containerPanel.Controls.Clear();
            // Clearing first keeps exactly one page in the panel.
            containerPanel.Controls.Add(_pages[p]);

            // Set the button states
            if (p == 0)
            {
                bnBack.Enabled = false;
            }
            else
            {
                bnBack.Enabled = true;
            }

            // See if this is the last page
            if (p == _pageCount - 1)
            {
                // Set the buttons up
                bnExit.Text = "&Finish";
                // On the last page Skip becomes Finish and Next is disabled; with 8 pages that
                // happens at p = 7.
                bnNext.Enabled = false;
            }
            else
            {
                bnExit.Text = "&Skip Tutorial";
                bnNext.Enabled = true;
            }

            // The label is one-based: p = 0 with 8 pages gives "Page 1 of 8".
            lblPageInfo.Text = String.Format("Page {0} of {1}", p + 1, _pageCount);
        }

        private void bnNext_Click(object sender, System.EventArgs e)
        {
            // The guard keeps the index in range even if Next is clicked on the last page.
            if (_currentPage < _pageCount - 1)
            {
                _currentPage++;
                SelectPage(_currentPage);     
            }       
        }

        private void bnBack_Click(object sender, System.EventArgs e)
        {
            if (_currentPage > 0)
            {
                _currentPage--;
            }

            // Runs even when already at page 0, which just shows the first page again.
            SelectPage(_currentPage);

        }

        private void bnExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void checkEdit1_CheckedChanged(object sender, System.EventArgs e)
        {
            
        }
    }
}
