/*
 * Starts the configuration program: its main window, with every exception the program does not
 * handle shown with the UnhandledError text.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using ElteTro.Frontend.Properties;

namespace ElteTro.Frontend
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
			System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

			System.Windows.Forms.Application.Run(new MainForm());
		}

		static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			ShowUnhandledError(e.Exception);
		}

		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			ShowUnhandledError(e.ExceptionObject as Exception);
		}

		/// <summary>
		/// The text leads with UnhandledError, since a message box standing in for the task dialog
		/// shows no instruction.
		/// </summary>
		static void ShowUnhandledError(Exception e)
		{
			TaskDialogWrapper.Show(null, Resources.UnhandledError + "\n\n" + (e != null ? e.Message : string.Empty),
				Resources.UnhandledError, Resources.ApplicationTitleFull,
				TaskDialogWrapper.TaskDialogButtons.OK, TaskDialogWrapper.TaskDialogIcon.Stop);
		}
	}
}
