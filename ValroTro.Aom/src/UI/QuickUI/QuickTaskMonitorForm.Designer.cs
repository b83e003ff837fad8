namespace ValroTro.Aom.UI.QuickUI
{
    partial class QuickTaskMonitorForm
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

        private void InitializeComponent()
        {
            this.propertyGridTaskMonitor = new System.Windows.Forms.PropertyGrid();
            this.buttonRefreshTaskContext = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // propertyGridTaskMonitor
            // 
            this.propertyGridTaskMonitor.Location = new System.Drawing.Point(12, 38);
            this.propertyGridTaskMonitor.Name = "propertyGridTaskMonitor";
            this.propertyGridTaskMonitor.Size = new System.Drawing.Size(377, 218);
            this.propertyGridTaskMonitor.TabIndex = 0;
            // 
            // buttonRefreshTaskContext
            // 
            this.buttonRefreshTaskContext.Location = new System.Drawing.Point(12, 10);
            this.buttonRefreshTaskContext.Name = "buttonRefreshTaskContext";
            this.buttonRefreshTaskContext.Size = new System.Drawing.Size(158, 28);
            this.buttonRefreshTaskContext.TabIndex = 1;
            this.buttonRefreshTaskContext.Text = "Refresh()";
            this.buttonRefreshTaskContext.UseVisualStyleBackColor = true;
            this.buttonRefreshTaskContext.Click += new System.EventHandler(this.buttonRefreshTaskContext_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(180, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(164, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Hit Refresh() to monitor your task.";
            // 
            // QuickTaskMonitorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 269);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonRefreshTaskContext);
            this.Controls.Add(this.propertyGridTaskMonitor);
            this.Name = "QuickTaskMonitorForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "QuickTaskMonitorForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PropertyGrid propertyGridTaskMonitor;
        private System.Windows.Forms.Button buttonRefreshTaskContext;
        private System.Windows.Forms.Label label1;
    }
}
