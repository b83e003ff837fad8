/*
 * Runs the tray form only in the process that first creates the named session-local mutex; any
 * later launch returns at once without showing anything.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace ElteTro.SysTray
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

			bool instanceGrabsMutex;
			using (Mutex mutex = new Mutex(true, @"Local\ElteTroSysTrayRunning", out instanceGrabsMutex))
			{
				if (instanceGrabsMutex)
				{
					System.Windows.Forms.Application.Run(new TrayForm());
				}

			}
		}
	}
}
