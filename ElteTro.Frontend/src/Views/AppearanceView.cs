/*
 * The Appearance page: the border drawn round sandboxed windows, from the configuration's
 * AppearanceSettings. Its control edits the thickness and the colour (red, green, blue) and shows
 * them in a BorderPreviewControl; each edit is one undoable change, sent to the agent by Apply.
 * The view has no commands and no selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElteTro.Frontend.Common;
using ElteTro.Frontend.Helpers;

namespace ElteTro.Frontend.Views
{
	internal class AppearanceView : IConsoleView
	{
		private IConsoleHost _host;

		public AppearanceView(IConsoleHost host)
		{
			_host = host;
		}

		public UserControl CreateControl()
		{
			AppearanceViewControl control = new AppearanceViewControl();
			control.Host = _host;
			return control;
		}

		#region IConsoleView Members

		public IConsoleHost Host
		{
			get { return _host; }
		}

		public IConsoleCommand GetCommand(string cmdName)
		{
			throw new KeyNotFoundException(cmdName);
		}

		public object SelectedItem
		{
			get { return null; }
		}

		public event EventHandler<ViewSelectionChangedEventArgs> SelectionChanged { add { } remove { } }

		public IEnumerable<IConsoleCommand> Commands()
		{
			yield break;
		}

		public IEnumerable<object> SelectedItems()
		{
			yield break;
		}

		#endregion
	}

	internal class AppearanceViewControl : DevExpress.XtraEditors.XtraUserControl, IConsoleViewControl
	{
		private IConsoleHost _host;
		private AppearanceSettings _settings;

		private BorderPreviewControl bpcPreview;
		private TrackBar tbThickness;
		private NumericUpDown nudRed;
		private NumericUpDown nudGreen;
		private NumericUpDown nudBlue;

		public AppearanceViewControl()
		{
			bpcPreview = new BorderPreviewControl();
			bpcPreview.Name = "bpcPreview";
			bpcPreview.Location = new Point(340, 12);
			tbThickness = new TrackBar();
			tbThickness.Name = "tbThickness";
			// The range of AppearanceSettings.BorderThickness.
			tbThickness.Maximum = 10;
			tbThickness.Bounds = new Rectangle(112, 12, 200, 45);
			// ShowSettings writes the current value into this TrackBar, which raises ValueChanged
			// again; the equality test stops that echo from writing the same value back as a new
			// change. _settings is assigned in OnLoad, so this handler relies on the value not
			// changing before then.
			tbThickness.ValueChanged += delegate { if (_settings.BorderThickness != tbThickness.Value) _settings.BorderThickness = (byte)tbThickness.Value; };
			// NumericUpDown.Value is a decimal and the byte components widen to it for the test;
			// Maximum 255 and the default Minimum 0 keep the (byte) cast in range.
			nudRed = AddColourBox("nudRed", "Red", 70, delegate { if (_settings.BorderColor.R != nudRed.Value) _settings.BorderColor.R = (byte)nudRed.Value; });
			nudGreen = AddColourBox("nudGreen", "Green", 100, delegate { if (_settings.BorderColor.G != nudGreen.Value) _settings.BorderColor.G = (byte)nudGreen.Value; });
			nudBlue = AddColourBox("nudBlue", "Blue", 130, delegate { if (_settings.BorderColor.B != nudBlue.Value) _settings.BorderColor.B = (byte)nudBlue.Value; });
			AddLabel("Border thickness", 20);
			Controls.Add(tbThickness);
			Controls.Add(bpcPreview);
			BackColor = Color.White;
		}

		private Label AddLabel(string text, int y)
		{
			Label label = new Label();
			label.Text = text;
			label.Bounds = new Rectangle(12, y, 100, 20);
			Controls.Add(label);
			return label;
		}

		/// <summary>
		/// The label sits 2 pixels lower than its box so the two texts line up; the boxes are
		/// placed at y 70, 100 and 130.
		/// </summary>
		private NumericUpDown AddColourBox(string name, string text, int y, EventHandler changed)
		{
			AddLabel(text, y + 2);
			NumericUpDown box = new NumericUpDown();
			box.Name = name;
			box.Maximum = 255;
			box.Bounds = new Rectangle(112, y, 60, 20);
			box.ValueChanged += changed;
			Controls.Add(box);
			return box;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Host must already be set, as CreateControl does, because the settings are only taken
			// from its configuration here.
			_settings = ((Configuration)Host.Configuration).AppearanceSettings;
			// Undo sets the values back through the same properties, so the page follows it.
			_settings.PropertyChanged += new PropertyChangedEventHandler(Settings_PropertyChanged);
			// Both objects are listened to because a change to R, G or B is reported by
			// BorderColor itself.
			_settings.BorderColor.PropertyChanged += new PropertyChangedEventHandler(Settings_PropertyChanged);
			ShowSettings();
		}

		void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			ShowSettings();
		}

		/// <summary>
		/// There are four thickness masks: a border thicker than four shows as four, and no border
		/// as the preview washed out.
		/// </summary>
		private void ShowSettings()
		{
			// Each assignment below raises the matching ValueChanged handler, which finds the
			// value already equal and stores nothing.
			int thickness = _settings.BorderThickness;
			// TrackBar.Value throws ArgumentOutOfRangeException for a value outside 0 to 10.
			tbThickness.Value = thickness;
			nudRed.Value = _settings.BorderColor.R;
			nudGreen.Value = _settings.BorderColor.G;
			nudBlue.Value = _settings.BorderColor.B;
			bpcPreview.ShowBorder = thickness > 0;
			// The result picks a mask index 0 to 3: thickness 1 gives 0, 4 gives 3, and 7 gives
			// Math.Min(7, 4) - 1 = 3. Thickness 0 gives -1, but ShowBorder is then false.
			bpcPreview.Thickness = Math.Min(thickness, 4) - 1;
			bpcPreview.BorderColor = Color.FromArgb(_settings.BorderColor.R, _settings.BorderColor.G, _settings.BorderColor.B);
		}

		#region IConsoleViewControl Members

		public IConsoleHost Host
		{
			get { return _host; }
			set { _host = value; }
		}

		public object SelectedItem
		{
			get { return null; }
		}

		public IEnumerable<object> SelectedItems()
		{
			yield break;
		}

		public event EventHandler<EventArgs> SelectionChanged { add { } remove { } }

		/// <summary>
		/// A new delegate for the same method on this instance compares equal, so it removes the
		/// one added in OnLoad. If OnLoad never ran, _settings is null and nothing is removed.
		/// </summary>
		public void Detach()
		{
			if (_settings != null)
			{
				_settings.PropertyChanged -= new PropertyChangedEventHandler(Settings_PropertyChanged);
				_settings.BorderColor.PropertyChanged -= new PropertyChangedEventHandler(Settings_PropertyChanged);
			}
		}

		#endregion
	}
}
