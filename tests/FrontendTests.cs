// Tests of the configuration program's jobs: the main window as Main creates it, its
// pages, command buttons and handlers, against the agent stand-in in a folder of the test's own.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ElteTro;
using ElteTro.Frontend;
using ValroTro.Aom.BranchManagement;
using Xunit;
using static UiHelpers;

/// <summary>
/// Drives the main window as a user would: each control is found by name, and its clicks, tab
/// switches, drops and double-clicks are raised directly. The asserts read back both the window's
/// lists and what a second ElteTro.Application from Elsewhere sees. xUnit makes a new instance for
/// each test, so each test gets a fresh temporary folder, with ELTETRO_AGENT_DIR pointing at its
/// agent subfolder, and its own program copy from TestProgram. Dispose closes the window, kills
/// what was started from that folder, then deletes it. Dialogs are answered through Answer or
/// WhenShown, which are always set up before the click that raises them.
/// </summary>
public class FrontendTests : IDisposable
{
    /// <summary>
    /// The Guid in N format gives a name without hyphens, so tests running side by side, or folders
    /// left from earlier runs, do not share a folder.
    /// </summary>
    readonly string _dir = Path.Combine(Path.GetTempPath(), "frontend-tests-" + Guid.NewGuid().ToString("N"));
    readonly string _app;
    MainForm _form;

    public FrontendTests()
    {
        Directory.CreateDirectory(_dir);
        // The variable is process-wide; it is set here, before Start creates the window, so that
        // the agent folder lies under this test's own folder.
        Environment.SetEnvironmentVariable("ELTETRO_AGENT_DIR", Path.Combine(_dir, "agent"));
        _app = TestProgram(_dir, "app.exe");
    }

    public void Dispose()
    {
        // The folder is deleted last, after the window is closed and the programs launched from
        // the copies inside it are killed.
        CloseForms(_form);
        KillStarted(_dir);
        Directory.Delete(_dir, true);
    }

    void Start()
    {
        _form = new MainForm();
        _form.Show();
        // DoEvents lets the new window handle its pending messages, such as handle creation and
        // first layout, before the test reads it.
        System.Windows.Forms.Application.DoEvents();
    }

    T Find<T>(string name) where T : Control
    {
        // Searches all nested controls; an unknown name fails with IndexOutOfRangeException on the
        // empty result rather than giving null.
        return (T)_form.Controls.Find(name, true)[0];
    }

    /// Selects the page and returns its list.
    ImageListBoxControl Page(string page, string list)
    {
        // The tab is shown and messages are pumped first, so the page's controls get their windows
        // before the test uses the list.
        Find<TabControl>("tcPages").SelectedTab = Find<TabPage>(page);
        System.Windows.Forms.Application.DoEvents();
        return Find<ImageListBoxControl>(list);
    }

    void Click(string page, string command)
    {
        // Each page's command strip is named after the page with Commands appended, e.g. tpHome
        // gives tpHomeCommands; PerformClick runs the item's handlers before it returns.
        Find<ToolStrip>(page + "Commands").Items[command].PerformClick();
    }

    ToolStripItem Tool(string name)
    {
        // Buttons of the main toolbar tsMain, looked up by item name; the string indexer gives
        // null for an unknown name.
        return Find<ToolStrip>("tsMain").Items[name];
    }

    static void Drop(Control list, string path)
    {
        // A FileDrop payload carries an array of paths, here holding just one.
        DataObject data = new DataObject(DataFormats.FileDrop, new string[] { path });
        DragEventArgs e = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
        // OnDragDrop is protected, so it is reached by reflection on Control; the call still
        // dispatches to the list's own override and DragDrop handlers, and no DragEnter is raised.
        typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { e });
    }

    [Fact]
    public void StartOpensConnectedOnHome()
    {
        Start();
        Assert.Equal("Connected to the ElteTro Agent", Find<StatusStrip>("ssStatus").Items["tslConnection"].Text);
        Assert.Equal("tpHome", Find<TabControl>("tcPages").SelectedTab.Name);
    }

    [Fact]
    public void HomeListsSandboxedProcessesAndKillsTheChosenAfterAsking()
    {
        Start();
        ImageListBoxControl list = Page("tpHome", "ilbProcesses");
        // The process is launched through a second Application from Elsewhere, not through the
        // window, so the list has to pick it up by itself; Within is used because it does not
        // appear at once.
        Elsewhere().Runtime.LaunchProcess(_app, false);
        Assert.True(Within(5, () => list.ItemCount == 1));
        string pid = Started(_dir)[0];
        // Item text is the path followed by the PID in parentheses, e.g. app.exe in /tmp/x with
        // PID 4321 reads "/tmp/x/app.exe (4321)".
        Assert.Equal(_app + " (" + pid + ")", list.GetItemText(0));

        list.SelectedIndex = 0;
        // Cancel to the confirmation leaves the process running; OK kills it, and the list then
        // empties.
        Answer("Cancel");
        Click("tpHome", "CmdKillSelectedApps");
        Assert.True(Running(pid));
        Answer("OK");
        Click("tpHome", "CmdKillSelectedApps");
        Assert.True(Within(5, () => !Running(pid) && list.ItemCount == 0));
    }

    [Fact]
    public void ApplicationsAddApplyLaunchDropAndRemove()
    {
        Start();
        ImageListBoxControl list = Page("tpApplications", "ilbApplicationsList");
        // Fills the file dialog's empty combo box with the program path and presses Open; the
        // exact type check skips controls derived from ComboBox.
        WhenShown("DialogForm", form =>
        {
            foreach (Control control in form.Controls)
                if (control.GetType() == typeof(ComboBox) && control.Text == "") control.Text = _app;
            return ClickButton(form, "Open");
        });
        Click("tpApplications", "CmdAddApplicationFromFile");
        // The added program shows in the list at once, but the agent's settings stay empty until
        // Apply sends them.
        Assert.Equal(1, list.ItemCount);
        Assert.Equal(0, Elsewhere().Configuration.ApplicationSettings.Count);
        Tool("tsbApply").PerformClick();
        Assert.Equal(_app, ((ApplicationSettings)Elsewhere().Configuration.ApplicationSettings.ArrayView[0]).Name);

        list.SelectedIndex = 0;
        // Sandboxed launch, native launch and a double-click each start one process, giving three
        // starts, but the agent's Runtime counts only two of them as running.
        Click("tpApplications", "CmdLaunchSelectedApps");
        Assert.True(Within(5, () => Started(_dir).Length == 1));
        Click("tpApplications", "CmdLaunchNativeSelectedApps");
        typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
        Assert.True(Within(5, () => Started(_dir).Length == 3));
        Assert.Equal(2, Elsewhere().Runtime.RunningProcesses.Count);

        // A copy under another name is dropped as a second program; unlike the add from file, the
        // drop reaches the agent's settings without Apply.
        string other = Path.Combine(_dir, "other.exe");
        File.Copy(_app, other);
        Drop(list, other);
        Assert.Equal(2, list.ItemCount);
        Assert.Equal(2, Elsewhere().Configuration.ApplicationSettings.Count);

        // ElteTro Enabled turns the selected application off, Apply sends it, and Launch then starts
        // it outside the sandbox; pressed again, it turns it back on.
        list.SelectedIndex = 0;
        ApplicationSettings first = (ApplicationSettings)list.GetItem(0);
        Click("tpApplications", "CmdToggleElteTroEnabled");
        Tool("tsbApply").PerformClick();
        foreach (ApplicationSettings sent in Elsewhere().Configuration.ApplicationSettings)
            Assert.Equal(sent.Name != first.Name, sent.ElteTroEnabled);
        Click("tpApplications", "CmdLaunchSelectedApps");
        Assert.True(Within(5, () => Started(_dir).Length == 4));
        Assert.Equal(2, Elsewhere().Runtime.RunningProcesses.Count);
        Click("tpApplications", "CmdToggleElteTroEnabled");
        // The second toggle turns the flag back on in the list's own object; Apply is not pressed.
        Assert.True(first.ElteTroEnabled);

        list.SelectedIndex = 0;
        // Cancel to the remove prompt keeps both items; OK removes one.
        Answer("Cancel");
        Click("tpApplications", "CmdRemoveApplication");
        Assert.Equal(2, list.ItemCount);
        Answer("OK");
        Click("tpApplications", "CmdRemoveApplication");
        Assert.Equal(1, list.ItemCount);
    }

    [Fact]
    public void PrivacyAddsDroppedFoldersInTheirSpecialFolderFormAndShowsConflicts()
    {
        // Made under the user's Personal folder, named after the test folder, so the drop has a
        // special-folder form to convert to; it lies outside _dir, hence the delete in finally.
        string home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Path.GetFileName(_dir));
        string data = Path.Combine(_dir, "data");
        Directory.CreateDirectory(Path.Combine(data, "cache"));
        Directory.CreateDirectory(home);
        ElteTro.Application other = Elsewhere();
        // The agent is given a read-only Virtual cache folder under data and uploads it before the
        // window starts, so the window lists it as item 0.
        PrivateFolder cache = PrivateFolder.ManufactureInstance();
        cache.Path = Path.Combine(data, "cache");
        cache.Access = PrivateFolderAccess.Virtual;
        cache.ReadOnly = true;
        other.Configuration.PrivateFolders.Add(cache);
        other.Upload("Configuration");
        try
        {
            Start();
            ImageListBoxControl list = Page("tpPrivacy", "ilbFolderList");
            Drop(list, home);
            // The dropped folder comes second, after the uploaded cache, and its path is stored in
            // {CSIDL_ form, not as the literal path.
            Assert.StartsWith("{CSIDL_", ((PrivateFolder)list.GetItem(1)).Path);

            // While the violations window lists the conflict, the virtual folder is drawn darkened;
            // closing it undoes the drop.
            int listed = 0;
            bool darkened = false;
            WhenShown("FolderViolationsForm", form =>
            {
                listed = ((ListBox)form.Controls.Find("foldersListControl", true)[0]).Items.Count;
                // The list parent's private _invalidFolders is read by reflection while the
                // violations window is open, and must contain the cache path.
                darkened = ((System.Collections.Generic.List<string>)list.Parent.GetType().GetField("_invalidFolders", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list.Parent)).Contains(cache.Path);
                return ClickButton(form, "OK");
            });
            // Data holds the Virtual cache, so adding it as a folder raises the conflict; after OK
            // the count stays at two.
            Drop(list, data);
            Assert.Equal(1, listed);
            Assert.True(darkened);
            Assert.Equal(2, list.ItemCount);

            // Access levels: a folder set to Virtual is sent as such; setting it back to a
            // non-Virtual level while its subfolder is Virtual shows the conflict and is undone; a
            // locked folder keeps its level.
            PrivateFolder homeFolder = (PrivateFolder)list.GetItem(1);
            // Home is set to Virtual and applied, and the agent then holds it as Virtual under its
            // stored path.
            list.SelectedIndex = 1;
            Click("tpPrivacy", "CmdAccessVirtual");
            Tool("tsbApply").PerformClick();
            Assert.Equal(PrivateFolderAccess.Virtual, Elsewhere().Configuration.PrivateFolders.Item(homeFolder.Path).Access);
            Directory.CreateDirectory(Path.Combine(home, "sub"));
            // The sub folder is dropped third and set to Virtual, so home, above it, cannot now
            // leave Virtual.
            Drop(list, Path.Combine(home, "sub"));
            list.SelectedIndex = 2;
            Click("tpPrivacy", "CmdAccessVirtual");
            listed = 0;
            // listed is reset and reused as a flag that the violations window appeared.
            WhenShown("FolderViolationsForm", form => { listed = 1; return ClickButton(form, "OK"); });
            list.SelectedIndex = 1;
            // Full control on home conflicts with the Virtual subfolder; after OK home is still
            // Virtual.
            Click("tpPrivacy", "CmdAccessFullControl");
            Assert.Equal(1, listed);
            Assert.Equal(PrivateFolderAccess.Virtual, homeFolder.Access);
            // SetSelected adds to the selection, so all three are selected; ReadOnly then reaches
            // home, while item 0, the uploaded cache, stays Virtual.
            for (int i = 0; i < 3; i++) list.SetSelected(i, true);
            Click("tpPrivacy", "CmdAccessReadOnly");
            Assert.Equal(PrivateFolderAccess.ReadOnly, homeFolder.Access);
            Assert.Equal(PrivateFolderAccess.Virtual, ((PrivateFolder)list.GetItem(0)).Access);

            for (int i = 0; i < 3; i++) list.SetSelected(i, true);
            // Yes to the prompt removes what it can of the three; only the uploaded cache remains.
            Answer("Yes");
            Click("tpPrivacy", "CmdRemoveFolder");
            Assert.Equal(1, list.ItemCount);
            Assert.Equal(cache.Path, ((PrivateFolder)list.GetItem(0)).Path);
        }
        finally
        {
            Directory.Delete(home, true);
        }
    }

    [Fact]
    public void UndoRevertsTheLastChangeAndClosingWithChangesNotAppliedAsks()
    {
        ElteTro.Application other = Elsewhere();
        ApplicationSettings settings = ApplicationSettings.ManufactureInstance();
        settings.Name = "Shell app";
        FileIdentity file = FileIdentity.ManufactureInstance();
        file.Path = _app;
        settings.Identity.KnownFiles.Add(file);
        other.Configuration.ApplicationSettings.Add(settings);
        other.Upload("Configuration");
        Start();
        ImageListBoxControl list = Page("tpApplications", "ilbApplicationsList");
        // Undo is off until a change is made, and off again once the only change is undone; with
        // nothing left unapplied, the window then closes without asking.
        Assert.False(Tool("tsbUndo").Enabled);
        Answer("OK");
        Click("tpApplications", "CmdRemoveApplication");
        Assert.Equal(0, list.ItemCount);
        Assert.True(Tool("tsbUndo").Enabled);
        Tool("tsbUndo").PerformClick();
        Assert.Equal(1, list.ItemCount);
        Assert.False(Tool("tsbUndo").Enabled);
        _form.Close();
        Assert.True(_form.IsDisposed);

        Start();
        list = Page("tpApplications", "ilbApplicationsList");
        Answer("OK");
        Click("tpApplications", "CmdRemoveApplication");
        // Answer's flag array records whether the close prompt appeared; Cancel keeps the window
        // open, and Yes closes it and sends the removal, as the agent's empty list shows.
        bool[] asked = Answer("Cancel");
        _form.Close();
        Assert.True(asked[0]);
        Assert.False(_form.IsDisposed);
        Answer("Yes");
        _form.Close();
        Assert.True(_form.IsDisposed);
        Assert.Equal(0, Elsewhere().Configuration.ApplicationSettings.Count);
    }

    [Fact]
    public void WithoutAgentTheWindowOpensAndSaysThereIsNoConnection()
    {
        // The agent library beside the tests is moved aside before Start and put back in finally,
        // so the window cannot reach the agent; the warning is answered with OK ahead of time.
        string agent = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ElteTro.Agent.dll");
        bool[] warned = Answer("OK");
        File.Move(agent, agent + ".away");
        try
        {
            Start();
            Assert.True(Within(5, () => warned[0]));
        }
        finally
        {
            File.Move(agent + ".away", agent);
        }
        // Checked after the library is back: the window keeps its disconnected state, and Apply
        // shows an error.
        Assert.Equal("Not connected to the ElteTro Agent", Find<StatusStrip>("ssStatus").Items["tslConnection"].Text);
        bool[] error = Answer("OK");
        Tool("tsbApply").PerformClick();
        Assert.True(error[0]);
    }
}
