// Stand-in for DevExpress.XtraEditors (not served here): the forms, buttons and editors that 002's
// forms create, each on its System.Windows.Forms counterpart.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>A Form that takes its back colour from Appearance where UseBackColor is set.</summary>
    public class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate
            {
                if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor;
            };
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public class XtraUserControl : UserControl
    {
    }

    public class SimpleButton : Button
    {
    }

    /// <summary>Settings of an editor; BeginInit/EndInit bracket the designer's changes.</summary>
    public class EditorProperties : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class CheckEditProperties : EditorProperties
    {
        private readonly CheckEdit _owner;

        internal CheckEditProperties(CheckEdit owner) { _owner = owner; }

        public string Caption { get { return _owner.Text; } set { _owner.Text = value; } }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit() { Properties = new CheckEditProperties(this); }

        public CheckEditProperties Properties { get; private set; }

        public object EditValue { get { return Checked; } set { Checked = Convert.ToBoolean(value); } }
    }

    public enum LabelAutoSizeMode
    {
        /// <summary>The size follows the text (a new label's mode).</summary>
        Default,
        None,
        /// <summary>The width stays; the height follows the wrapped text.</summary>
        DirectionalFixed
    }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode _autoSizeMode;

        public LabelControl()
        {
            AutoSize = true;
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate
            {
                if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
            };
        }

        public AppearanceObject Appearance { get; private set; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return _autoSizeMode; }
            set { _autoSizeMode = value; AutoSize = value == LabelAutoSizeMode.Default; FitHeight(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
        }

        private void FitHeight()
        {
            if (_autoSizeMode == LabelAutoSizeMode.DirectionalFixed && Width > 0)
                Height = TextRenderer.MeasureText(Text, Font, new Size(Width, 0), TextFormatFlags.WordBreak).Height;
        }
    }

    public class MarqueeProgressBarControl : ProgressBar
    {
        public MarqueeProgressBarControl()
        {
            Style = ProgressBarStyle.Marquee;
            Properties = new EditorProperties();
        }

        public EditorProperties Properties { get; private set; }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl() { Properties = new EditorProperties(); }

        public EditorProperties Properties { get; private set; }

        public object EditValue { get { return Value; } set { Value = Convert.ToInt32(value); } }
    }

    public class TrackBarProperties : EditorProperties
    {
        private readonly TrackBarControl _owner;

        internal TrackBarProperties(TrackBarControl owner) { _owner = owner; }

        public int Maximum { get { return _owner.Maximum; } set { _owner.Maximum = value; _owner.ApplyEditValue(); } }
        public int Minimum { get { return _owner.Minimum; } set { _owner.Minimum = value; _owner.ApplyEditValue(); } }
        public TickStyle TickStyle { get { return _owner.TickStyle; } set { _owner.TickStyle = value; } }
    }

    /// <summary>
    /// A TrackBar whose EditValue may be set before Minimum and Maximum: a value outside the range
    /// waits until the range holds it.
    /// </summary>
    public class TrackBarControl : TrackBar
    {
        private object _pendingValue;

        public TrackBarControl() { Properties = new TrackBarProperties(this); }

        public TrackBarProperties Properties { get; private set; }

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return Value; }
            set { _pendingValue = value; ApplyEditValue(); }
        }

        internal void ApplyEditValue()
        {
            if (_pendingValue == null) return;
            int value = Convert.ToInt32(_pendingValue);
            if (value >= Minimum && value <= Maximum)
            {
                _pendingValue = null;
                Value = value;
            }
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            if (EditValueChanged != null) EditValueChanged(this, e);
        }
    }
}

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
    }

    /// <summary>A TabControl whose SelectedTabPage may be set before the page is added.</summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage _pendingPage;

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage ?? _pendingPage; }
            set
            {
                _pendingPage = value;
                if (TabPages.Contains(value)) SelectedTab = value;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control == _pendingPage) SelectedTab = _pendingPage;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
