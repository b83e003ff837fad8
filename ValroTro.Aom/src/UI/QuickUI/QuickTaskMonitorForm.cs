/*
 * Window that shows a TaskMonitor in a property grid and re-reads it each time the refresh button
 * is pressed, until the task completes or a refresh fails.
 */
using System;
using System.Windows.Forms;
using ValroTro.Aom.Tasks;

namespace ValroTro.Aom.UI.QuickUI
{
    public partial class QuickTaskMonitorForm : Form
    {
        private TaskMonitor TaskMonitor;

        public QuickTaskMonitorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call this before the button is pressed; the grid then shows the monitor's public
        /// properties.
        /// </summary>
        public void Initialize(TaskMonitor monitor)
        {
            TaskMonitor = monitor;

            propertyGridTaskMonitor.SelectedObject = TaskMonitor;
        }

        private void buttonRefreshTaskContext_Click(object sender, EventArgs e)
        {
            try
            {
                // A null context means the refresh failed, so the button is disabled and no
                // further refresh is attempted.
                ExecutingTaskContext	pExecutingTaskContext = TaskMonitor.Refresh();
                
                if(pExecutingTaskContext == null)
                {
                    MessageBox.Show("ERROR: There has been an error. You will have to close this dialog box and monitor the task SchedulingControl");
                    
                    buttonRefreshTaskContext.Enabled = false;
                    return;
                }

                // The grid caches the values it shows, so it is refreshed to pick up what
                // TaskMonitor.Refresh changed.
                propertyGridTaskMonitor.Refresh();

                if(TaskMonitor.IsCompleted)
                {
                    buttonRefreshTaskContext.Enabled = false;
                }
            }
            catch(Exception ex)
            {
                // Shows the inner exception's message (or the exception's own when there is
                // none), then disables the button as for a null result.
                MessageBox.Show((ex.InnerException ?? ex).Message + "\r\n\r\nNOTE: You will have to close this dialog box and monitor the task SchedulingControl");
                
                buttonRefreshTaskContext.Enabled = false;

                return;
            }
        }
    }
}
