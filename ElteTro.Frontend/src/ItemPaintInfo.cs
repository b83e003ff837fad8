/*
 * Bundles what a list item painter needs for one item: the owner-draw state flags, the drawing
 * surface, the item rectangle and a read-only rendering hint. Selected and Focused are worked out
 * from the flags on each read, while the surface, bounds and hint can be swapped after
 * construction.
 */
namespace ElteTro.Frontend
{
    using System.Drawing;
    using System.Windows.Forms;

    public class ItemPaintInfo
    {
        private DrawItemState _state;
        private Graphics _graphics;
        private Rectangle _bounds;
        private bool _roRenderHint;

        /// <summary>
        /// Leaves the read-only hint false; only the four-argument constructor lets a caller set
        /// it.
        /// </summary>
        public ItemPaintInfo(DrawItemState state, Graphics graphics, Rectangle bounds) : this(state, graphics, bounds, false)
        {
        }

        public ItemPaintInfo(DrawItemState state, Graphics graphics, Rectangle bounds, bool roRenderHint)
        {
            this._roRenderHint = roRenderHint;
            this._state = state;
            this._bounds = bounds;
            this._graphics = graphics;
        }

        public bool Selected
        {
            get
            {
                // Tests just the Selected bit of the combined flags, so Selected | Focus still
                // reads as selected.
                return ((this._state & DrawItemState.Selected) != DrawItemState.None);
            }
        }

        public bool Focused
        {
            get
            {
                return ((this._state & DrawItemState.Focus) != DrawItemState.None);
            }
        }

        public Graphics Graphics
        {
            get
            {
                return this._graphics;
            }
            set
            {
                this._graphics = value;
            }
        }

        public Rectangle Bounds
        {
            get
            {
                return this._bounds;
            }
            set
            {
                this._bounds = value;
            }
        }

        public bool ReadOnlyHint
        {
            get
            {
                return this._roRenderHint;
            }
            set
            {
                this._roRenderHint = value;
            }
        }
    }
}
