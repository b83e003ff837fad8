/*
 * Job of 001's QuickEditForm: opened over ElteTro.Application, connected to the agent
 * stand-in in a folder of the test's own, showing the downloaded branches in its tree.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ElteTro;
using ValroTro.Aom.UI.QuickUI;
using Xunit;

/// <summary>
/// xUnit builds a new instance of this class for each test and calls Dispose after it, so each test
/// gets its own folder and its own setting of the agent variable.
/// </summary>
public class QuickEditTests : IDisposable
{
    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens, so parallel or repeated runs never share
    /// a folder.
    /// </summary>
    readonly string _dir = Path.Combine(Path.GetTempPath(), "quickedit-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Field initializers run before the constructor body, so this keeps the value from before the
    /// test; Dispose puts it back, and a null value removes the variable again.
    /// </summary>
    readonly string _agentDir = Environment.GetEnvironmentVariable("ELTETRO_AGENT_DIR");

    public QuickEditTests()
    {
        // Set before the test creates the form, so the form's connection looks in this folder.
        Environment.SetEnvironmentVariable("ELTETRO_AGENT_DIR", _dir);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("ELTETRO_AGENT_DIR", _agentDir);
        Directory.Delete(_dir, true);
    }

    [Fact]
    public void QuickEditFormConnectsToTheAgentAndShowsTheDownloadedBranches()
    {
        using (QuickEditForm form = new QuickEditForm(typeof(ElteTro.Application).Assembly))
        {
            // Controls.Find with true also searches nested controls by Name, and [0] throws if no
            // control has that name.
            form.Show();
            ((RadioButton)form.Controls.Find("radioButtonConnectLocal", true)[0]).Checked = true;
            ((Button)form.Controls.Find("buttonConnect", true)[0]).PerformClick();

            // Checked straight after the click, so connecting must finish inside the click
            // handler.
            Assert.True(form.IsConnected);
            TreeNode root = ((TreeView)form.Controls.Find("DataStructureTreeView", true)[0]).Nodes[0];
            // Compared element by element, so the order of the branches matters as well as their
            // names.
            Assert.Equal(new[] { "Configuration", "BuildInformation", "Runtime", "SchedulingControl" },
                root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // Nodes[1] is BuildInformation by the order asserted above; its TagRecord holds the
            // branch object in its own Tag.
            BuildInformation build = (BuildInformation)((TagRecord)root.Nodes[1].Tag).Tag;
            Assert.Equal("ElteTro", build.Product);

            // Methods tab: Runtime's ResetStats, invoked with its task monitor, resets the agent's counters.
            TreeView tree = (TreeView)form.Controls.Find("DataStructureTreeView", true)[0];
            tree.SelectedNode = root.Nodes[2];
            TabControl tabs = (TabControl)form.Controls.Find("InstanceInformation", true)[0];
            tabs.SelectedTab = (TabPage)form.Controls.Find("tabPageTasks", true)[0];
            // The condition is always false, so this pumps messages for the full second, letting
            // the tab change settle before a method is chosen.
            UiHelpers.Within(1, () => false);
            ((ComboBox)form.Controls.Find("comboBoxMethods", true)[0]).SelectedItem = "ResetStats";
            bool[] completed = new bool[1];
            // Registered before the invoke click because the timer must already be running when
            // the monitor opens; it polls every 100 ms.
            UiHelpers.WhenShown("QuickTaskMonitorForm", monitor =>
            {
                Button refresh = (Button)monitor.Controls.Find("buttonRefreshTaskContext", true)[0];
                refresh.PerformClick();
                // While refresh stays enabled, returning false keeps the timer trying on the next
                // tick.
                if (refresh.Enabled) return false;
                completed[0] = true;
                monitor.Close();
                return true;
            });
            ((Button)form.Controls.Find("buttonInvoke", true)[0]).PerformClick();
            // Timer ticks run only while messages are pumped, so completed is true here only if
            // the monitor showed and closed while the click was handled.
            Assert.True(completed[0]);
            // Read through a separate client, so the reset must have reached the agent itself.
            Assert.NotEqual(0UL, UiHelpers.Elsewhere().Runtime.Stats.LastResetTimeStamp);

            // Another node afterwards leaves the editor open.
            tree.SelectedNode = root.Nodes[0];
            Assert.False(form.IsDisposed);
        }
    }
}
