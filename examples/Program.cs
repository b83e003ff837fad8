/*
 * Example: a caller's part for three library jobs that no program of the product starts.
 *   ElteTro.Examples.exe generate <catalogue.xml>  runs 003's Generator, prints progress and the configuration XML
 *   ElteTro.Examples.exe vbscript                  prints 001's VBScript for a change made to a configuration
 *   ElteTro.Examples.exe quickedit                 opens 001's QuickEditForm over the ElteTro object model
 */
using System;
using System.Threading;
using ElteTro;
using ElteTro.ConfigGenerator;
using ElteTro.DataStructureManagers;
using ValroTro.Aom.BranchManagement;
using ValroTro.Aom.CodeGeneration;
using ValroTro.Aom.UI.QuickUI;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        string job = args.Length > 0 ? args[0] : "";
        if (job == "generate" && args.Length > 1)
        {
            Generator generator = new Generator(args[1]);
            ManualResetEvent completed = new ManualResetEvent(false);
            generator.OnProgress += delegate(object sender, GeneratorProgressEventArgs e)
            {
                Console.WriteLine("{0} (applications {1}/{2}, folders {3}/{4})",
                    e.Message, e.AppCurrent, e.AppTotal, e.FolderCurrent, e.FolderTotal);
            };
            generator.OnCompleted += delegate { completed.Set(); };
            generator.Start();
            completed.WaitOne();
            if (generator.State == GeneratorState.Failed)
            {
                Console.Error.WriteLine("generate: the run failed");
                return 1;
            }
            Console.WriteLine(generator.ConfigurationXml);
        }
        else if (job == "vbscript")
        {
            Configuration config = (Configuration)((IBranchManager)new ConfigurationManager()).ManufactureInstance();
            config.PrivateFolders.New(@"c:\data").Access = PrivateFolderAccess.ReadOnly;
            config.AppearanceSettings.BorderThickness = 3;
            string script;
            new VBScriptGenerator().Generate(new VBScriptContext(), config.TransactionManager.TransactionHistory, "Configuration", out script);
            Console.Write(script);
        }
        else if (job == "quickedit")
        {
            System.Windows.Forms.Application.Run(new QuickEditForm(typeof(ElteTro.Application).Assembly));
        }
        else
        {
            Console.Error.WriteLine("usage: ElteTro.Examples.exe generate <catalogue.xml> | vbscript | quickedit");
            return 1;
        }
        return 0;
    }
}
