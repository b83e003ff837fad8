// UI helpers the tests share: pumping messages, acting on forms as they show, answering message
// boxes, and the agent as another client sees it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ValroTro.Aom.BranchManagement;

static class UiHelpers
{
    static readonly List<System.Windows.Forms.Timer> Timers = new List<System.Windows.Forms.Timer>();

    /// Pumps the window's messages until the condition holds or the time is up.
    public static bool Within(int seconds, Func<bool> condition)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition() && DateTime.Now < end)
        {
            System.Windows.Forms.Application.DoEvents();
            Thread.Sleep(50);
        }
        return condition();
    }

    /// Once a form of the given type name shows, runs the action on it (on the UI thread).
    public static void WhenShown(string formType, Func<Form, bool> act)
    {
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        Timers.Add(timer);
        timer.Interval = 100;
        timer.Tick += delegate
        {
            foreach (Form form in System.Windows.Forms.Application.OpenForms)
                if (form.GetType().Name == formType && form.Visible && act(form)) { timer.Stop(); return; }
        };
        timer.Start();
    }

    /// Stops the timers that WhenShown started and that are still waiting.
    public static void StopTimers()
    {
        foreach (System.Windows.Forms.Timer timer in Timers) timer.Stop();
        Timers.Clear();
    }

    /// Closes the main window, answering No to its question about changes not applied, then
    /// stops the waiting timers and closes every form the test left open.
    public static void CloseForms(Form mainForm)
    {
        if (mainForm != null && !mainForm.IsDisposed)
        {
            Answer("No");
            mainForm.Close();
        }
        StopTimers();
        CloseOpenForms();
    }

    /// Writes into dir a program that notes its PID in dir/started.txt and runs for a while.
    public static string TestProgram(string dir, string name)
    {
        string path = System.IO.Path.Combine(dir, name);
        System.IO.File.WriteAllText(path, "#!/bin/sh\necho $$ >> " + System.IO.Path.Combine(dir, "started.txt") + "\nexec sleep 60\n");
        Process.Start("chmod", "+x " + path).WaitForExit();
        return path;
    }

    /// The PIDs that the test programs in dir noted.
    public static string[] Started(string dir)
    {
        string file = System.IO.Path.Combine(dir, "started.txt");
        return System.IO.File.Exists(file) ? System.IO.File.ReadAllLines(file) : new string[0];
    }

    /// Ends the test programs in dir that still run.
    public static void KillStarted(string dir)
    {
        foreach (string pid in Started(dir)) try { Process.GetProcessById(int.Parse(pid)).Kill(); } catch (ArgumentException) { }
    }

    /// Closes the forms a test left open, such as the introduction shown beside the main window.
    public static void CloseOpenForms()
    {
        foreach (Form form in new List<Form>(System.Windows.Forms.Application.OpenForms.Cast<Form>())) form.Close();
    }

    /// Answers the next message box with the button; the returned flag tells whether it showed.
    public static bool[] Answer(string button)
    {
        bool[] shown = new bool[1];
        WhenShown("MessageBoxForm", form => shown[0] = ClickButton(form, button));
        return shown;
    }

    public static bool ClickButton(Control parent, string text)
    {
        foreach (Control control in parent.Controls)
            if (control is Button && control.Text == text && control.Enabled) { ((Button)control).PerformClick(); return true; }
        return false;
    }

    /// The agent as another client sees it.
    public static ElteTro.Application Elsewhere()
    {
        ElteTro.Application other = new ElteTro.Application();
        other.Connect(InitialSynchronizationMode.Download, ConnectionUpdateMode.Manual);
        return other;
    }

    public static bool Running(string pid)
    {
        try { return !Process.GetProcessById(int.Parse(pid)).HasExited; } catch (ArgumentException) { return false; }
    }
}
