/*
 * Shows a native task dialog through comctl32 and turns its button code into a small result enum.
 * Where comctl32 or its TaskDialog entry point is missing, it shows a message box instead. It maps the
 * requested buttons to the nearest message box button set and maps that box's result back to the
 * same enum. The public Show overloads only fill in a default icon and forward to ShowInternal.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ElteTro.SysTray
{
	public class TaskDialogWrapper
	{
		/// <summary>
		/// Values are OR-ed together and passed unchanged as the task dialog's common-button flags.
		/// </summary>
		[Flags]
		public enum TaskDialogButtons
		{
			OK = 0x0001,
			Cancel = 0x0008,
			Yes = 0x0002,
			No = 0x0004,
			Retry = 0x0010,
			Close = 0x0020,
			OKCancel = OK | Cancel,
			OkCancel = OK | Cancel,
			YesNo = Yes | No
		}

		public enum TaskDialogIcon
		{
			/// <summary>
			/// Each value is cast to an IntPtr and passed as the dialog's icon resource; Question
			/// is 0, so it passes a null pointer.
			/// </summary>
			Information = ushort.MaxValue - 2,
			Warning = ushort.MaxValue,
			Stop = ushort.MaxValue - 1,
			Question = 0,
			SecurityWarning = ushort.MaxValue - 5,
			SecurityError = ushort.MaxValue - 6,
			SecuritySuccess = ushort.MaxValue - 7,
			SecurityShield = ushort.MaxValue - 3,
			SecurityShieldBlue = ushort.MaxValue - 4,
			SecurityShieldGray = ushort.MaxValue - 8,
			/// <summary>
			/// The caller's own icon: with no module handle passed, the dialog shows none.
			/// </summary>
			Custom = 0
		}

		public enum TaskDialogResult
		{
			None = 0,
			OK = 1,
			Cancel = 2,
			Yes = 3,
			No = 4,
			Retry = 5,
			Close = 6
		}

		[DllImport("comctl32.dll", EntryPoint = "TaskDialog", CharSet = CharSet.Unicode)]
		private static extern int TaskDialogWin32(
			IntPtr hwndParent,
			IntPtr hInstance,
			String pszWindowTitle,
			String pszMainInstruction,
			String pszContent,
			int dwCommonButtons,
			IntPtr pszIcon,
			out int pnButton);

		private static TaskDialogResult ShowInternal(IWin32Window owner, string text, string instruction, string caption, TaskDialogButtons buttons, TaskDialogIcon icon)
		{
			int result = 0;
			MessageBoxButtons mbButtons = MessageBoxButtons.OK;
			DialogResult mbResult = DialogResult.None;
			bool useMessageBox = false;

			try
			{
				TaskDialogWin32(
					owner != null ? owner.Handle : IntPtr.Zero,
					IntPtr.Zero,
					caption,
					instruction,
					text,
					(int)buttons,
					new IntPtr((int)icon),
					out result);
			}
			catch (TypeLoadException)
			{
				// Reached when comctl32 or its TaskDialog export can't be loaded (DllNotFoundException
				// and EntryPointNotFoundException both derive from TypeLoadException); the instruction is
				// dropped because the message box shows only text and caption.
				useMessageBox = true;
				// Cancel with Yes or No gives YesNoCancel, Cancel with OK gives OKCancel, OK alone
				// gives OK, and Yes or No gives YesNo; Retry or Close alone matches nothing and
				// keeps the starting OK value.
				if ((buttons & TaskDialogButtons.Cancel) == TaskDialogButtons.Cancel &&
					((buttons & TaskDialogButtons.No) == TaskDialogButtons.No ||
					(buttons & TaskDialogButtons.Yes) == TaskDialogButtons.Yes))
				{
					mbButtons |= MessageBoxButtons.YesNoCancel;
				}
				else if ((buttons & TaskDialogButtons.Cancel) == TaskDialogButtons.Cancel && (buttons & TaskDialogButtons.OK) == TaskDialogButtons.OK)
				{
					mbButtons |= MessageBoxButtons.OKCancel;
				}
				else if ((buttons & TaskDialogButtons.OK) == TaskDialogButtons.OK)
				{
					mbButtons |= MessageBoxButtons.OK;
				}
				else if ((buttons & TaskDialogButtons.Yes) == TaskDialogButtons.Yes || (buttons & TaskDialogButtons.No) == TaskDialogButtons.No)
				{
					mbButtons |= MessageBoxButtons.YesNo;
				}

				mbResult = MessageBox.Show(owner, text, caption, mbButtons);
			}
			if (useMessageBox)
			{
				// Retry and Close cannot come from these message box button sets, so any other
				// result falls through to None.
				switch (mbResult)
				{
					case DialogResult.Cancel:
						return TaskDialogResult.Cancel;
					case DialogResult.No:
						return TaskDialogResult.No;
					case DialogResult.OK:
						return TaskDialogResult.OK;
					case DialogResult.Yes:
						return TaskDialogResult.Yes;
				}
				return TaskDialogResult.None;
			}
			else
			{
				// Maps the Win32 button IDs IDOK 1, IDCANCEL 2, IDRETRY 4, IDYES 6, IDNO 7 and
				// IDCLOSE 8; any other value gives None.
				switch (result)
				{
					case 1:
						return TaskDialogResult.OK;
					case 2:
						return TaskDialogResult.Cancel;
					case 4:
						return TaskDialogResult.Retry;
					case 6:
						return TaskDialogResult.Yes;
					case 7:
						return TaskDialogResult.No;
					case 8:
						return TaskDialogResult.Close;
				}
				return TaskDialogResult.None;
			}
		}

		public static TaskDialogResult Show(IWin32Window owner, string text, string instruction, string caption, TaskDialogButtons buttons)
		{
			return Show(owner, text, instruction, caption, buttons, TaskDialogIcon.Question);
		}

		public static TaskDialogResult Show(IWin32Window owner, string text, string instruction, string caption, TaskDialogButtons buttons, TaskDialogIcon icon)
		{
			return ShowInternal(owner, text, instruction, caption, buttons, icon);
		}
	}
}
