// Tests of the tray program's jobs: TrayForm as Main creates it, used through its menu
// items and handlers, against the agent stand-in in a folder of the test's own.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ElteTro;
using ElteTro.SysTray;
using Microsoft.Win32;
using ValroTro.Aom.BranchManagement;
using Xunit;
using static UiHelpers;

public class TrayTests : IDisposable
{
    /// <summary>
    /// A unique folder per instance; the agent folder and the test program both live under it.
    /// </summary>
    readonly string _dir = Path.Combine(Path.GetTempPath(), "tray-tests-" + Guid.NewGuid().ToString("N"));
    readonly string _app;
    /// <summary>
    /// Null until Start runs; some tests never start the tray.
    /// </summary>
    TrayForm _tray;

    public TrayTests()
    {
        Directory.CreateDirectory(_dir);
        // The agent folder is named here but not created by this constructor.
        Environment.SetEnvironmentVariable("ELTETRO_AGENT_DIR", Path.Combine(_dir, "agent"));
        // The script appends its PID to started.txt in _dir and then sleeps 60 seconds, so Started
        // and Running can follow each launch.
        _app = TestProgram(_dir, "app.sh");
    }

    public void Dispose()
    {
        // The Exit test disposes the tray itself, so it is closed only if still open.
        if (_tray != null && !_tray.IsDisposed) _tray.Close();
        // Launched scripts are killed before the folder is deleted; PIDs that no longer exist are
        // skipped.
        KillStarted(_dir);
        Directory.Delete(_dir, true);
    }

    T Get<T>(string name)
    {
        // Reads a private instance field by name; a wrong name makes GetField return null and this
        // call throw, and a wrong type makes the cast throw.
        return (T)typeof(TrayForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_tray);
    }

    NotifyIcon Tray { get { return Get<NotifyIcon>("ssNotifyIcon"); } }

    void Start()
    {
        _tray = new TrayForm();
        _tray.Show();
        // Processes the messages queued while showing, so startup work has run before the test
        // asserts.
        System.Windows.Forms.Application.DoEvents();
    }

    void OpenMenu()
    {
        ContextMenuStrip menu = Get<ContextMenuStrip>("ssContextMenu");
        menu.Show();
        System.Windows.Forms.Application.DoEvents();
        // Showing and pumping lets the handlers that run on opening fire once; the menu is then
        // closed again.
        menu.Close();
    }

    [Fact]
    public void StartConnectsWithNormalIconAndTooltip()
    {
        Start();
        // Assert.Same checks that the very icon object held in the field is in use.
        Assert.Same(Get<System.Drawing.Icon>("_normalIcon"), Tray.Icon);
        Assert.Equal("ElteTro (connected)", Tray.Text);
    }

    [Fact]
    public void RefreshShowsVirtualizationTurnedOffElsewhere()
    {
        Start();
        bool balloon = false;
        Tray.BalloonTipShown += delegate { balloon = true; };
        // Changed through another client, so the tray must notice it by itself; Within pumps
        // messages for up to 8 seconds.
        Elsewhere().Runtime.SetVirtualizationEnabledStatus(false);
        Assert.True(Within(8, () => balloon));
        Assert.Same(Get<System.Drawing.Icon>("_disabledIcon"), Tray.Icon);
        Assert.False(Get<ToolStripMenuItem>("tsiMasterEnabled").Checked);
    }

    [Fact]
    public void MasterToggleAsksBeforeTurningOff()
    {
        Start();
        ToolStripMenuItem toggle = Get<ToolStripMenuItem>("tsiMasterEnabled");
        // Answer queues a click on the next message box before the toggle shows it; No leaves
        // virtualization on.
        Answer("No");
        toggle.PerformClick();
        Assert.True(Elsewhere().Runtime.VirtualizationEnabledStatus);
        Answer("Yes");
        toggle.PerformClick();
        Assert.False(Elsewhere().Runtime.VirtualizationEnabledStatus);
        Assert.False(toggle.Checked);
        // No answer is queued for turning back on, since only turning off asks.
        toggle.PerformClick();
        Assert.True(Elsewhere().Runtime.VirtualizationEnabledStatus);
        Assert.True(toggle.Checked);
    }

    [Fact]
    public void PurgeAsksThenEndsSandboxedProcessesWhileWaitFormShows()
    {
        Start();
        Elsewhere().Runtime.LaunchProcess(_app, false);
        Assert.True(Within(5, () => Started(_dir).Length == 1));
        // started.txt holds one line per launch, so this is the PID of the single launched script.
        string pid = Started(_dir)[0];
        ToolStripMenuItem purge = Get<ToolStripMenuItem>("tsiPurgeElteTro");
        Answer("No");
        purge.PerformClick();
        Assert.True(Running(pid));
        bool endedWhileShown = false;
        Answer("Yes");
        // The && short-circuits: OK is clicked only once the process has ended, otherwise the
        // callback returns false and retries on the next tick.
        WhenShown("PurgeWaitForm", form => (endedWhileShown = !Running(pid)) && ClickButton(form, "OK"));
        purge.PerformClick();
        Assert.True(endedWhileShown);
        Assert.Equal(0, Elsewhere().Runtime.RunningProcesses.Count);
    }

    [Fact]
    public void QuickLaunchListsConfiguredApplicationsAndStartsThem()
    {
        ElteTro.Application other = Elsewhere();
        ApplicationSettings settings = ApplicationSettings.ManufactureInstance();
        settings.Name = "Shell app";
        FileIdentity file = FileIdentity.ManufactureInstance();
        file.Path = _app;
        settings.Identity.KnownFiles.Add(file);
        other.Configuration.ApplicationSettings.Add(settings);
        // Uploaded before Start, so the tray's own connection sees the new application from the
        // beginning.
        other.Upload("Configuration");
        Start();
        ToolStripMenuItem quickIn = Get<ToolStripMenuItem>("tsiQuickLaunchIn");
        ToolStripMenuItem quickOut = Get<ToolStripMenuItem>("tsiQuickLaunchOut");
        OpenMenu();
        // The item images arrive later, so the menu is reopened on each poll until the first image
        // is set.
        Assert.True(Within(5, () => { OpenMenu(); return quickIn.DropDownItems[0].Image != null; }));
        Assert.Equal("Shell app", quickIn.DropDownItems[0].Text);
        Assert.NotNull(quickOut.DropDownItems[0].Image);

        quickIn.DropDownItems[0].PerformClick();
        Assert.True(Within(5, () => Started(_dir).Length == 1));
        RunningProcess listed = (RunningProcess)Elsewhere().Runtime.RunningProcesses[0];
        Assert.Equal(Started(_dir)[0], listed.PID.ToString());
        Assert.Equal(_app, listed.ImageFilename);

        // The second launch adds a line to started.txt but not to RunningProcesses, which stays at
        // one.
        quickOut.DropDownItems[0].PerformClick();
        Assert.True(Within(5, () => Started(_dir).Length == 2));
        Assert.Equal(1, Elsewhere().Runtime.RunningProcesses.Count);

        WhenShown("DialogForm", form =>
        {
            // Only empty combo boxes get the path, so boxes that already hold text are left alone.
            foreach (Control control in form.Controls)
                if (control.GetType() == typeof(ComboBox) && control.Text == "") control.Text = _app;
            return ClickButton(form, "Open");
        });
        // This launch does add to RunningProcesses, bringing it to two.
        Get<ToolStripMenuItem>("tsiQuickLaunchOther").PerformClick();
        Assert.True(Within(5, () => Started(_dir).Length == 3));
        Assert.Equal(2, Elsewhere().Runtime.RunningProcesses.Count);
    }

    [Fact]
    public void LaunchConfigStartsElteTroExeFromInstallDir()
    {
        // HKLM is in the files test.sh points MONO_REGISTRY_PATH at.
        RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Artificial Dynamics\ElteTro");
        // Passing false means no exception when InstallDir is already missing.
        key.DeleteValue("InstallDir", false);
        Start();
        ToolStripMenuItem launch = Get<ToolStripMenuItem>("tsiLaunchConfig");
        // Without InstallDir a message box must show and be answered, and nothing is started.
        bool[] told = Answer("OK");
        launch.PerformClick();
        Assert.True(told[0]);
        Assert.Empty(Started(_dir));

        // The shell script is copied under the name ElteTro.exe so a launch from the install
        // folder can be seen in started.txt.
        File.Copy(_app, Path.Combine(_dir, "ElteTro.exe"));
        // The value ends in a separator, written as the install folder.
        key.SetValue("InstallDir", _dir + "/");
        launch.PerformClick();
        Assert.True(Within(5, () => Started(_dir).Length == 1));
    }

    [Fact]
    public void WithoutAgentShowsNoConnectionAndConnectsWhenMenuOpensLater()
    {
        string agent = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ElteTro.Agent.dll");
        // Moving the agent assembly away makes connecting fail during Start; finally puts it back
        // even if Start throws, so later tests find it.
        File.Move(agent, agent + ".away");
        try
        {
            Start();
        }
        finally
        {
            File.Move(agent + ".away", agent);
        }
        Assert.Same(Get<System.Drawing.Icon>("_conErrIcon"), Tray.Icon);
        Assert.Equal("ElteTro (not connected)", Tray.Text);
        // Opening the menu tries to connect again, and this time the assembly is back.
        OpenMenu();
        Assert.Equal("ElteTro (connected)", Tray.Text);
        Assert.Same(Get<System.Drawing.Icon>("_normalIcon"), Tray.Icon);
    }

    [Fact]
    public void ExitDisconnectsAndStopsItsThreads()
    {
        Start();
        // Both objects are taken before Exit so they can still be checked once the form is
        // disposed.
        ElteTro.Application application = Get<ElteTro.Application>("_application");
        Thread iconThread = (Thread)typeof(TrayIconCache).GetField("_pendingRequestThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Get<TrayIconCache>("_iconCache"));
        Get<ToolStripMenuItem>("tsiExit").PerformClick();
        Assert.True(_tray.IsDisposed);
        Assert.False(((ComLiveConnectionManager)application.DefaultConnectionManager).IsConnected);
        // Join returns true only if the icon thread has ended within two seconds.
        Assert.True(iconThread.Join(2000));
    }
}
