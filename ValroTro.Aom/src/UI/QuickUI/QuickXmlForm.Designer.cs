namespace ValroTro.Aom.UI.QuickUI
{
    partial class QuickXmlForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RichTextBox xmlRichTextBox;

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
            this.xmlRichTextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // xmlRichTextBox
            // 
            this.xmlRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xmlRichTextBox.Location = new System.Drawing.Point(0, 0);
            this.xmlRichTextBox.Name = "xmlRichTextBox";
            this.xmlRichTextBox.Size = new System.Drawing.Size(292, 273);
            this.xmlRichTextBox.TabIndex = 0;
            this.xmlRichTextBox.Text = "";
            this.xmlRichTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xmlRichTextBox_KeyDown);
            // 
            // QuickXmlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.ControlBox = false;
            this.Controls.Add(this.xmlRichTextBox);
            this.Name = "QuickXMLForm";
            this.Text = "Xml View";
            this.ResumeLayout(false);
        }
    }
}
