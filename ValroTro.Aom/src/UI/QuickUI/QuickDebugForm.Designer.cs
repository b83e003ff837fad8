namespace ValroTro.Aom.UI.QuickUI
{
    partial class QuickDebugForm
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.RichTextBox rtbPathBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rtbPathBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // rtbPathBox
            // 
            this.rtbPathBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbPathBox.Location = new System.Drawing.Point(0, 0);
            this.rtbPathBox.Name = "rtbPathBox";
            this.rtbPathBox.Size = new System.Drawing.Size(292, 273);
            this.rtbPathBox.TabIndex = 0;
            this.rtbPathBox.Text = "";
            // 
            // QuickDebugForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.ControlBox = false;
            this.Controls.Add(this.rtbPathBox);
            this.Name = "QuickDebugForm";
            this.Text = "DebugForm";
            this.ResumeLayout(false);
        }
    }
}
