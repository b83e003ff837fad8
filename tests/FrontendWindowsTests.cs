// Tests of the configuration program's other windows: activity statistics, purge, the
// introduction and the Appearance page, opened as the main window opens them, against the agent
// stand-in in a folder of the test's own.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ElteTro;
using ElteTro.Frontend;
using ElteTro.Frontend.Helpers;
using Microsoft.Win32;
using ValroTro.Aom.BranchManagement;
using Xunit;
using static UiHelpers;

/// <summary>
/// Opens the program's other windows from the main window's toolbar and checks them against the
/// agent as seen through Elsewhere. Each test gets its own temporary folder, with ELTETRO_AGENT_DIR
/// pointing at its agent subfolder before the window is created; Dispose closes the window and
/// deletes the folder. Secondary windows are found in Application.OpenForms by form name. The intro
/// test changes a per-user registry value, so it saves the value first and puts it back in finally.
/// </summary>
public class FrontendWindowsTests : IDisposable
{
    readonly string _dir = Path.Combine(Path.GetTempPath(), "frontend-windows-tests-" + Guid.NewGuid().ToString("N"));
    MainForm _form;

    public FrontendWindowsTests()
    {
        Directory.CreateDirectory(_dir);
        Environment.SetEnvironmentVariable("ELTETRO_AGENT_DIR", Path.Combine(_dir, "agent"));
    }

    public void Dispose()
    {
        CloseForms(_form);
        Directory.Delete(_dir, true);
    }

    void Start()
    {
        _form = new MainForm();
        _form.Show();
        System.Windows.Forms.Application.DoEvents();
    }

    static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true)[0];
    }

    void Tool(string name)
    {
        Find<ToolStrip>(_form, "tsMain").Items[name].PerformClick();
    }

    static Form Open(string name)
    {
        // OpenForms' string indexer matches the form's Name and gives null when no such form is
        // open, which the intro test relies on after unticking.
        return System.Windows.Forms.Application.OpenForms[name];
    }

    /// Sets the value that IntroScreenHelpers reads (null deletes it) and returns what it was.
    static object ShowIntro(object value)
    {
        // CreateSubKey opens the key or creates it when absent; DeleteValue with false does not
        // throw when the value is already missing.
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Artificial Dynamics\ElteTro"))
        {
            object old = key.GetValue("ShowIntro");
            if (value == null) key.DeleteValue("ShowIntro", false); else key.SetValue("ShowIntro", value);
            return old;
        }
    }

    [Fact]
    public void ActivityShowsTheAgentsCountersAndResetAsksThenZeroesThem()
    {
        // The agent's counters, as its Runtime branch holds them.
        Elsewhere();
        // The XML of a new Runtime with Files.Created at 7 is written into the agent folder before
        // the window starts, so that value is what the window should show.
        Runtime runtime = Runtime.ManufactureInstance();
        runtime.Stats.Files.Created = 7;
        File.WriteAllText(Path.Combine(_dir, "agent", "Runtime.xml"), runtime.Xml);
        Start();
        Tool("tsbStats");
        Form stats = Open("StatsForm");
        // Item 0 of the files list is the created-files counter; its value is checked through
        // Within, since it is not read at once.
        StatDisplayItem created = (StatDisplayItem)Find<ImageListBoxControl>(stats, "ilbStatFiles").GetItem(0);
        Assert.True(Within(5, () => created.CurrentValue == 7));

        Answer("Cancel");
        Find<Button>(stats, "bnReset").PerformClick();
        // The agent's counter is unsigned 64-bit, hence 7UL; Cancel leaves it, and OK zeroes it
        // both in the agent and in the open window.
        Assert.Equal(7UL, Elsewhere().Runtime.Stats.Files.Created);
        Answer("OK");
        Find<Button>(stats, "bnReset").PerformClick();
        Assert.Equal(0UL, Elsewhere().Runtime.Stats.Files.Created);
        Assert.True(Within(5, () => created.CurrentValue == 0));
    }

    [Fact]
    public void PurgeEmptiesTheSandboxesAndHomeListsNoProcess()
    {
        string app = Path.Combine(_dir, "app.sh");
        // The script execs sleep 60 so it stays alive long enough to be listed, and needs its
        // execute bit from chmod before it can be launched.
        File.WriteAllText(app, "#!/bin/sh\nexec sleep 60\n");
        Process.Start("chmod", "+x " + app).WaitForExit();
        Start();
        ImageListBoxControl list = Find<ImageListBoxControl>(_form, "ilbProcesses");
        Elsewhere().Runtime.LaunchProcess(app, false);
        Assert.True(Within(5, () => list.ItemCount == 1));
        // The Process is taken from the listed item's PID before the purge, so HasExited can still
        // be read after the process has gone.
        Process process = Process.GetProcessById((int)((ElteTro.Frontend.Common.DisplayProcess)list.GetItem(0)).PID);

        // The purge wait window is answered with OK as it appears; HasExited is asserted right
        // after the click, with no waiting.
        WhenShown("PurgeWaitForm", form => ClickButton(form, "OK"));
        Tool("tsbPurge");
        Assert.True(process.HasExited);
        Assert.True(Within(5, () => list.ItemCount == 0));
    }

    [Fact]
    public void IntroductionShowsAtFirstStartPagesThroughAllEightAndUntickedStaysAway()
    {
        // Deleting the value makes this a first start; the old value is restored in finally.
        object saved = ShowIntro(null);
        try
        {
            Start();
            Form intro = Open("IntroForm");
            Panel panel = Find<Panel>(intro, "containerPanel");
            List<string> shown = new List<string> { panel.Controls[0].GetType().Name };
            // Seven Next clicks pass all eight pages, after which Next is disabled, and seven Back
            // clicks return to the first; in the expected order IntroPage1a is second and
            // IntroPage6 comes before IntroPage5.
            for (int i = 0; i < 7; i++) { Find<Button>(intro, "bnNext").PerformClick(); shown.Add(panel.Controls[0].GetType().Name); }
            Assert.False(Find<Button>(intro, "bnNext").Enabled);
            for (int i = 0; i < 7; i++) { Find<Button>(intro, "bnBack").PerformClick(); shown.Add(panel.Controls[0].GetType().Name); }
            Assert.Equal("IntroPage1 IntroPage1a IntroPage2 IntroPage3 IntroPage4 IntroPage6 IntroPage5 IntroPage7 IntroPage5 IntroPage6 IntroPage4 IntroPage3 IntroPage2 IntroPage1a IntroPage1", string.Join(" ", shown));

            // Unticking and exiting must keep the intro from opening at the next start; opened by
            // hand, it then shows the box unticked.
            Find<CheckEdit>(intro, "chkShowAlways").Checked = false;
            Find<Button>(intro, "bnExit").PerformClick();
            Assert.True(intro.IsDisposed);
            _form.Close();
            Start();
            Assert.Null(Open("IntroForm"));
            Tool("tsbIntro");
            Assert.False(Find<CheckEdit>(Open("IntroForm"), "chkShowAlways").Checked);
        }
        finally
        {
            // Forms still open are closed before the registry value is put back.
            CloseOpenForms();
            ShowIntro(saved);
        }
    }

    [Fact]
    public void AppearanceThicknessAndColourShowInThePreviewAndReachTheAgentOnApply()
    {
        Start();
        Find<TabControl>(_form, "tcPages").SelectedTab = Find<TabPage>(_form, "tpAppearance");
        System.Windows.Forms.Application.DoEvents();
        BorderPreviewControl preview = Find<BorderPreviewControl>(_form, "bpcPreview");
        // Track bar 2 shows as thickness 1 in the preview, and green 128, with red at 255 and blue
        // at 0, shows as (255,128,0); the agent keeps thickness 4 until Apply.
        Find<TrackBar>(_form, "tbThickness").Value = 2;
        Find<NumericUpDown>(_form, "nudGreen").Value = 128;
        Assert.Equal(1, preview.Thickness);
        Assert.Equal(Color.FromArgb(255, 128, 0), preview.BorderColor);
        Assert.Equal(4, Elsewhere().Configuration.AppearanceSettings.BorderThickness);

        // After Apply the agent holds the track bar's 2, not the preview's 1.
        Tool("tsbApply");
        AppearanceSettings applied = Elsewhere().Configuration.AppearanceSettings;
        Assert.Equal(2, applied.BorderThickness);
        Assert.Equal(128, applied.BorderColor.G);
    }
}
