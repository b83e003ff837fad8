/*
 * Jobs of the libraries 001 (ValroTro.Aom), 005 (object model) and 006 (utility), each through the
 * classes as the programs join them: configurations made by 005's ConfigurationManager with their
 * transaction manager.
 */
using System;
using System.ComponentModel;
using System.IO;
using ElteTro;
using ElteTro.DataStructureManagers;
using ElteTro.Utility;
using ValroTro.Aom;
using ValroTro.Aom.BranchManagement;
using ValroTro.Aom.CodeGeneration;
using Xunit;

/// <summary>
/// Works on Configurations made by ConfigurationManager, with no window or agent involved. Each
/// test builds one in memory, changes it through its collections and properties, and reads the
/// effect back through the same objects, through their XML, or through the transaction manager,
/// which records changes and also checks business rules. AddFolder is the shared step: it adds a
/// folder keyed by its path and sets its access.
/// </summary>
public class LibraryTests
{
    static Configuration NewConfiguration()
    {
        // Without arguments ManufactureInstance gives an empty Configuration; given XML, the same
        // call rebuilds one from it.
        return (Configuration)((IBranchManager)new ConfigurationManager()).ManufactureInstance();
    }

    static PrivateFolder AddFolder(Configuration config, string path, PrivateFolderAccess access)
    {
        PrivateFolder folder = config.PrivateFolders.New(path);
        folder.Access = access;
        return folder;
    }

    [Fact]
    public void ConfigurationGoesToXmlAndBackWithItsChildren()
    {
        Configuration config = NewConfiguration();
        ApplicationSettings app = config.ApplicationSettings.New("Notepad");
        app.ElteTroEnabled = true;
        FileIdentity file = app.Identity.KnownFiles.New(-1);
        file.Path = @"c:\windows\notepad.exe";
        AddFolder(config, @"c:\data", PrivateFolderAccess.ReadOnly);
        AddFolder(config, @"c:\cache", PrivateFolderAccess.Virtual);
        config.AppearanceSettings.BorderThickness = 3;
        config.AppearanceSettings.BorderColor.G = 200;

        // A fresh manager rebuilds the copy from Xml alone, so every value asserted below must
        // have passed through the XML.
        Configuration copy = (Configuration)((IBranchManager)new ConfigurationManager()).ManufactureInstance(config.Xml);

        ApplicationSettings appCopy = copy.ApplicationSettings.Item("Notepad");
        Assert.True(appCopy.ElteTroEnabled);
        Assert.Equal(@"c:\windows\notepad.exe", appCopy.Identity.KnownFiles.GetAt(0).Path);
        Assert.Equal(2, copy.PrivateFolders.Count);
        Assert.Equal(PrivateFolderAccess.Virtual, copy.PrivateFolders.Item(@"c:\cache").Access);
        Assert.Equal(PrivateFolderAccess.ReadOnly, copy.PrivateFolders.Item(@"c:\data").Access);
        Assert.Equal(3, copy.AppearanceSettings.BorderThickness);
        Assert.Equal(200, copy.AppearanceSettings.BorderColor.G);
    }

    [Fact]
    public void RollbackUndoesAPropertySetInATransaction()
    {
        Configuration config = NewConfiguration();
        // The current value is flipped rather than set to a fixed one, so the test holds whatever
        // the default is.
        bool before = config.PurgeOnLogOff;
        config.PurgeOnLogOff = !before;
        Assert.Equal(!before, config.PurgeOnLogOff);

        // No transaction is begun explicitly, yet Rollback undoes the set.
        config.TransactionManager.Rollback();

        Assert.Equal(before, config.PurgeOnLogOff);
    }

    [Fact]
    public void ANonVirtualFolderAboveAVirtualOneIsAViolation()
    {
        Configuration config = NewConfiguration();
        AddFolder(config, @"c:\other", PrivateFolderAccess.ReadOnly);
        AddFolder(config, @"c:\data\cache", PrivateFolderAccess.Virtual);
        // c:\other is unrelated, and c:\data\cache has no non-Virtual folder above it yet, so
        // there is no violation.
        Assert.Empty(config.TransactionManager.DetermineBusinessRuleViolations());

        // C:\Data differs in case from the cache's parent but still counts as above it; the single
        // violation names this new folder as its SourceFolder.
        AddFolder(config, @"C:\Data", PrivateFolderAccess.ReadOnly);

        var violations = config.TransactionManager.DetermineBusinessRuleViolations();
        var violation = Assert.IsType<ElteTroBusinessRuleViolation>(Assert.Single(violations));
        Assert.Equal(RuleViolationKind.PrivateFoldersConflict, violation.Kind);
        Assert.Equal(@"C:\Data", ((PrivateFolder)violation.Properties["SourceFolder"]).Path);
    }

    [Fact]
    public void VBScriptNamesTheChangedPropertyAndItsNewValue()
    {
        Configuration config = NewConfiguration();
        config.AppearanceSettings.BorderThickness = 7;

        string script;
        // Generate reads the transaction history of the new configuration, and the script is
        // checked only for the text BorderThickness = 7.
        new VBScriptGenerator().Generate(new VBScriptContext(), config.TransactionManager.TransactionHistory, "Configuration", out script);

        Assert.Contains("BorderThickness = 7", script);
    }

    [Fact]
    public void AnItemAddedToOrRemovedFromAMapsArrayViewReachesTheMap()
    {
        Configuration config = NewConfiguration();
        PrivateFolder folder = PrivateFolder.ManufactureInstance();
        folder.Path = @"c:\added";

        // Added through ArrayView, the folder becomes reachable by path in the map; since it is
        // the only item, removing index 0 of the view removes it from the map too.
        config.PrivateFolders.ArrayView.Add(folder);
        Assert.Same(folder, config.PrivateFolders.Item(@"c:\added"));

        config.PrivateFolders.ArrayView.Remove(0);
        Assert.False(config.PrivateFolders.Exists(@"c:\added"));
    }

    [Fact]
    public void AnArrayRefusesAnOwnedItemWithoutKeepingIt()
    {
        Configuration config = NewConfiguration();
        FileIdentityCollection files = config.ApplicationSettings.New("Notepad").Identity.KnownFiles;
        FileIdentity owned = config.ApplicationSettings.New("Paint").Identity.KnownFiles.New(-1);

        // The Paint file already has an owner, so both AppendCollection and InsertMultiple throw,
        // and the Notepad list is still empty after each.
        Assert.Throws<AomObjectAlreadyOwnedException>(() => files.AppendCollection(new[] { owned }));
        Assert.Equal(0, files.Count);

        Assert.Throws<AomObjectAlreadyOwnedException>(() => files.InsertMultiple("0", new[] { owned }));
        Assert.Equal(0, files.Count);
    }

    [Fact]
    public void CancellingAnEditDropsOnlyTheRowAddNewAppended()
    {
        FileIdentityCollection files = NewConfiguration().ApplicationSettings.New("Notepad").Identity.KnownFiles;
        files.New(-1);

        ((ICancelAddNew)files).CancelNew(0);
        Assert.Equal(1, files.Count);

        ((IBindingList)files).AddNew();
        ((ICancelAddNew)files).CancelNew(1);
        Assert.Equal(1, files.Count);
    }

    [Fact]
    public void APathInASpecialFolderIsNormalizedAndExpandedBack()
    {
        var helper = new SpecialFolderHelper();
        // The path is lower-cased before converting, and expanding the normalized form must give
        // back exactly that lower-cased path.
        string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "holiday").ToLower();

        string normalized = helper.ConvertPathToNormalized(path);

        Assert.StartsWith("{CSIDL_", normalized);
        Assert.Equal(path, helper.ConvertNormalizedToPath(normalized));
    }
}
