/*
 * Job of 003's configuration generator: a catalogue run against folders made on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ElteTro;
using ElteTro.ConfigGenerator;
using ElteTro.DataStructureManagers;
using ValroTro.Aom.BranchManagement;
using Xunit;

/// <summary>
/// Runs the configuration generator on a catalogue written to disk, and reads the XML it builds
/// back into a Configuration through ConfigurationManager. The catalogue names two applications and
/// two folders, and only one of each exists on disk, so the result shows what the generator keeps.
/// Run subscribes to OnCompleted before Start and waits for it, calling Stop straight after Start
/// when asked to. One Generator is run three times: once as set up, once after its program has
/// moved, and once stopped.
/// </summary>
public class GeneratorTests
{
    /// <summary>
    /// {0} becomes the Apps folder, the search hint for both files; {1} becomes the data folder,
    /// and {1}Gone a sibling path that is never created. The catalogue's present.exe is lowercase,
    /// while the file made on disk is Present.exe.
    /// </summary>
    const string Catalogue = @"<ElteTro.Discovery>
  <ElteTro.DiscoverableApplicationDictionary id='DiscoverableApplications'>
    <ElteTro.DiscoverableApplication DisplayName='Present'><ElteTro.DiscoverableFileDictionary id='Files'>
      <ElteTro.DiscoverableFile Path='present.exe' LocationHint='{0}' /></ElteTro.DiscoverableFileDictionary></ElteTro.DiscoverableApplication>
    <ElteTro.DiscoverableApplication DisplayName='Absent'><ElteTro.DiscoverableFileDictionary id='Files'>
      <ElteTro.DiscoverableFile Path='absent.exe' LocationHint='{0}' /></ElteTro.DiscoverableFileDictionary></ElteTro.DiscoverableApplication>
  </ElteTro.DiscoverableApplicationDictionary>
  <ElteTro.DiscoverableFolderCollection id='DiscoverableFolders'>
    <ElteTro.DiscoverableFolder Path='{1}' Access='ReadOnly' /><ElteTro.DiscoverableFolder Path='{1}Gone' Access='ReadOnly' />
  </ElteTro.DiscoverableFolderCollection>
</ElteTro.Discovery>";

    static void Run(Generator generator, bool stop)
    {
        // Each run makes a new event but leaves its handler subscribed, so later runs also set the
        // events of earlier runs.
        ManualResetEvent completed = new ManualResetEvent(false);
        generator.OnCompleted += delegate { completed.Set(); };
        generator.Start();
        if (stop) generator.Stop();
        // Waits at most thirty seconds, so a generator that never completes fails the test instead
        // of hanging it.
        Assert.True(completed.WaitOne(30000));
    }

    [Fact]
    public void GeneratorKeepsTheApplicationAndFolderOnDiskReportsProgressAndStops()
    {
        string root = Path.Combine(Path.GetTempPath(), "Generator" + Guid.NewGuid().ToString("N"));
        string exe = Path.Combine(root, "Apps", "Tool", "Present.exe");
        string data = Path.Combine(root, "Data");
        Directory.CreateDirectory(Path.GetDirectoryName(exe));
        Directory.CreateDirectory(data);
        File.WriteAllText(exe, "");
        string catalogue = Path.Combine(root, "catalogue.xml");
        File.WriteAllText(catalogue, string.Format(Catalogue, Path.Combine(root, "Apps"), data));
        Generator generator = new Generator(catalogue);
        List<string> progress = new List<string>();
        // Adds and reads of the list are locked because progress may be reported from a thread
        // other than the test's.
        generator.OnProgress += delegate(object sender, GeneratorProgressEventArgs e) { lock (progress) progress.Add(e.Message); };

        Run(generator, false);

        Assert.Equal(GeneratorState.Completed, generator.State);
        Configuration config = (Configuration)((IBranchManager)new ConfigurationManager()).ManufactureInstance(generator.ConfigurationXml);
        // Only Present is kept, with the path as found on disk; the Data folder keeps ReadOnly,
        // and DataGone is left out.
        Assert.Equal(exe, Assert.Single(config.ApplicationSettings).Identity.KnownFiles.GetAt(0).Path);
        Assert.Equal(PrivateFolderAccess.ReadOnly, config.PrivateFolders.Item(data).Access);
        Assert.False(config.PrivateFolders.Exists(data + "Gone"));
        lock (progress) Assert.Contains("Found Present", progress);

        // A second run searches again and finds the program where it now lies.
        string moved = Path.Combine(root, "Apps", "Moved", "Present.exe");
        Directory.CreateDirectory(Path.GetDirectoryName(moved));
        File.Move(exe, moved);
        // The same Generator searches again, and the kept path follows the file to Apps/Moved.
        Run(generator, false);
        config = (Configuration)((IBranchManager)new ConfigurationManager()).ManufactureInstance(generator.ConfigurationXml);
        Assert.Equal(moved, Assert.Single(config.ApplicationSettings).Identity.KnownFiles.GetAt(0).Path);

        // With Stop right after Start, the state ends as Cancelled and the XML holds no
        // Present.exe.
        Run(generator, true);

        Assert.Equal(GeneratorState.Cancelled, generator.State);
        Assert.DoesNotContain("Present.exe", generator.ConfigurationXml);
        Directory.Delete(root, true);
    }
}
