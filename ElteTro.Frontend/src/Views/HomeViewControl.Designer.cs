namespace ElteTro.Frontend.Views
{
    partial class HomeViewControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HomeViewControl));
            this.label3 = new System.Windows.Forms.Label();
            this.ilbProcesses = new DevExpress.XtraEditors.ImageListBoxControl();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ilbProcesses)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.label3.Location = new System.Drawing.Point(10, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(233, 21);
            this.label3.TabIndex = 16;
            this.label3.Text = "Running ElteTro Applications";
            // 
            // ilbProcesses
            // 
            this.ilbProcesses.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ilbProcesses.ItemHeight = 36;
            this.ilbProcesses.Location = new System.Drawing.Point(13, 75);
            this.ilbProcesses.Name = "ilbProcesses";
            this.ilbProcesses.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.ilbProcesses.Size = new System.Drawing.Size(606, 259);
            this.ilbProcesses.TabIndex = 17;
            this.ilbProcesses.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.ilbProcesses_DrawItem);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoEllipsis = true;
            this.label4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(11, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(599, 41);
            this.label4.TabIndex = 18;
            this.label4.Text = resources.GetString("label4.Text");
            // 
            // HomeViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ilbProcesses);
            this.Controls.Add(this.label3);
            this.Name = "HomeViewControl";
            this.Size = new System.Drawing.Size(632, 347);
            this.Load += new System.EventHandler(this.HomeViewControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ilbProcesses)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.ImageListBoxControl ilbProcesses;
        private System.Windows.Forms.Label label4;
    }
}
