/*
 * The console shell that the views plug into, written from their callers: the host (the main
 * window), a view and its control, the commands a view offers, the processes the Home view lists,
 * and the greyscale drawing of disabled applications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ValroTro.Aom;

namespace ElteTro.Frontend.Common
{
	/// <summary>
	/// The window that hosts the views; it owns their dialogs.
	/// </summary>
	public interface IConsoleHost : IWin32Window
	{
		ElteTro.Frontend.Application Application { get; }
		/// <summary>The Configuration branch of Application.</summary>
		AomObjectBase Configuration { get; }
		TrayIconCache IconCache { get; }
		void DisplayNoConnectionError();
		/// <summary>Called after the transaction history has changed outside an undoable edit.</summary>
		void UpdateUndoStatus();
		/// <summary>Sends the configuration to the agent.</summary>
		void UpdateConfiguration();
	}

	public interface IConsoleView
	{
		UserControl CreateControl();
		IConsoleHost Host { get; }
		IConsoleCommand GetCommand(string cmdName);
		object SelectedItem { get; }
		event EventHandler<ViewSelectionChangedEventArgs> SelectionChanged;
		IEnumerable<IConsoleCommand> Commands();
		IEnumerable<object> SelectedItems();
	}

	public interface IConsoleViewControl
	{
		IConsoleHost Host { get; set; }
		object SelectedItem { get; }
		IEnumerable<object> SelectedItems();
		event EventHandler<EventArgs> SelectionChanged;
		/// <summary>Drops the subscriptions the control made, before it is thrown away.</summary>
		void Detach();
	}

	public class ViewSelectionChangedEventArgs : EventArgs
	{
		private IConsoleView _view;

		public ViewSelectionChangedEventArgs(IConsoleView view)
		{
			_view = view;
		}

		public IConsoleView View
		{
			get { return _view; }
		}
	}

	public interface IConsoleCommand
	{
		string Name { get; }
		string Text { get; }
		bool Enabled { get; }
		void Invoke();
	}

	/// <summary>
	/// A named command with its display text; Invoke raises OnInvoke.
	/// </summary>
	public class ConsoleCommand : IConsoleCommand
	{
		private string _name;
		private string _text;
		private bool _enabled;

		public event EventHandler<EventArgs> OnInvoke;

		public ConsoleCommand(string name, string text, bool enabled)
		{
			_name = name;
			_text = text;
			_enabled = enabled;
		}

		public string Name
		{
			get { return _name; }
		}

		public string Text
		{
			get { return _text; }
		}

		public bool Enabled
		{
			get { return _enabled; }
		}

		public void Invoke()
		{
			EventHandler<EventArgs> handler = OnInvoke;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}

	public class ConsoleCommandDictionary : Dictionary<string, IConsoleCommand>
	{
	}

	/// <summary>
	/// One process the agent runs in the sandbox, as the Home view lists it.
	/// </summary>
	public class DisplayProcess
	{
		private int _pid;
		private string _processName = string.Empty;
		private string _imageFile = string.Empty;
		private string _description = string.Empty;
		private bool _terminating;

		public DisplayProcess(int pid)
		{
			_pid = pid;
		}

		public int PID
		{
			get { return _pid; }
		}

		public string ProcessName
		{
			get { return _processName; }
			set { _processName = value; }
		}

		public string ImageFile
		{
			get { return _imageFile; }
			set { _imageFile = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		/// <summary>Set once Kill has been called for the process.</summary>
		public bool Terminating
		{
			get { return _terminating; }
			set { _terminating = value; }
		}
	}

	public class DisplayProcessCollection : BindingList<DisplayProcess>
	{
	}

	public static class GraphicsHelpers
	{
		/// <summary>
		/// Draws the image at (x, y) in shades of grey, at its own size.
		/// </summary>
		public static void DrawGrayscaledImage(Graphics graphics, Image image, int x, int y)
		{
			ColorMatrix matrix = new ColorMatrix(new float[][] {
				new float[] { 0.3f, 0.3f, 0.3f, 0, 0 },
				new float[] { 0.59f, 0.59f, 0.59f, 0, 0 },
				new float[] { 0.11f, 0.11f, 0.11f, 0, 0 },
				new float[] { 0, 0, 0, 1, 0 },
				new float[] { 0, 0, 0, 0, 1 } });
			using (ImageAttributes attributes = new ImageAttributes())
			{
				attributes.SetColorMatrix(matrix);
				graphics.DrawImage(image, new Rectangle(x, y, image.Width, image.Height),
					0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
			}
		}
	}
}
