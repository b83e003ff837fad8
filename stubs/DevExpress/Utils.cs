// Stand-in for DevExpress.Utils (not served here): the appearance settings and the drawing cache
// that 002's forms and owner-drawn lists use, on System.Drawing.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>Which of an appearance's values its control takes; each change raises the appearance's Changed.</summary>
    public class AppearanceOptions
    {
        private readonly AppearanceObject _owner;
        private bool _useFont, _useBackColor, _useForeColor;

        internal AppearanceOptions(AppearanceObject owner) { _owner = owner; }

        public bool UseFont { get { return _useFont; } set { _useFont = value; _owner.OnChanged(); } }
        public bool UseBackColor { get { return _useBackColor; } set { _useBackColor = value; _owner.OnChanged(); } }
        public bool UseForeColor { get { return _useForeColor; } set { _useForeColor = value; _owner.OnChanged(); } }
    }

    /// <summary>Font and colours a control applies where its Options say so.</summary>
    public class AppearanceObject
    {
        private Font _font;
        private Color _backColor, _foreColor;

        public AppearanceObject() { Options = new AppearanceOptions(this); }

        public event EventHandler Changed;

        public AppearanceOptions Options { get; private set; }
        public Font Font { get { return _font; } set { _font = value; OnChanged(); } }
        public Color BackColor { get { return _backColor; } set { _backColor = value; OnChanged(); } }
        public Color ForeColor { get { return _foreColor; } set { _foreColor = value; OnChanged(); } }

        /// <summary>Text on one line from the top left, cut with an ellipsis.</summary>
        public StringFormat GetStringFormat()
        {
            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
            format.Trimming = StringTrimming.EllipsisCharacter;
            return format;
        }

        internal void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>Draws on the Graphics of one paint.</summary>
    public class GraphicsCache
    {
        private readonly Graphics _graphics;

        public GraphicsCache(Graphics graphics) { _graphics = graphics; }

        public void DrawString(string text, Font font, Brush brush, Rectangle bounds, StringFormat format)
        {
            _graphics.DrawString(text, font, brush, bounds, format);
        }

        public void FillRectangle(Brush brush, Rectangle bounds)
        {
            _graphics.FillRectangle(brush, bounds);
        }
    }
}
