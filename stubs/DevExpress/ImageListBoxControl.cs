// Stand-in for DevExpress.XtraEditors.ImageListBoxControl (not served here): a ListBox drawn by its
// owner, which raises DrawItem with the appearance and a drawing cache so that the caller's
// painting is what shows.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public ListBoxDrawItemEventArgs(DrawItemEventArgs e, AppearanceObject appearance)
        {
            Index = e.Index;
            Bounds = e.Bounds;
            State = e.State;
            Graphics = e.Graphics;
            Appearance = appearance;
            Cache = new GraphicsCache(e.Graphics);
        }

        public int Index { get; private set; }
        public Rectangle Bounds { get; private set; }
        public DrawItemState State { get; private set; }
        public Graphics Graphics { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public GraphicsCache Cache { get; private set; }
        /// <summary>Set by a handler that painted the item; otherwise the list paints its text.</summary>
        public bool Handled { get; set; }
    }

    public class ImageListBoxControl : ListBox, ISupportInitialize
    {
        private bool _loaded;

        public ImageListBoxControl()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            IntegralHeight = false;
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate
            {
                if (Appearance.Options.UseFont && Appearance.Font != null) Font = Appearance.Font;
            };
        }

        public AppearanceObject Appearance { get; private set; }

        public new event ListBoxDrawItemEventHandler DrawItem;

        public int ItemCount { get { return Items.Count; } }

        /// <summary>
        /// Moves the selection to the item, also in a list that selects several; an index past the
        /// items (0 on an empty list) leaves the selection as it is. It hides ListBox's property
        /// rather than overriding it, so the ListBox's own clicks keep their selection rules.
        /// </summary>
        public new int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set
            {
                if (value >= Items.Count) return;
                if (SelectionMode == SelectionMode.MultiSimple || SelectionMode == SelectionMode.MultiExtended) ClearSelected();
                base.SelectedIndex = value;
            }
        }

        /// <summary>The item at index, or null where there is none (-1 included).</summary>
        public object GetItem(int index)
        {
            return index >= 0 && index < Items.Count ? Items[index] : null;
        }

        public string GetItemText(int index)
        {
            return GetItemText(GetItem(index));
        }

        /// <summary>Runs once, when the list gets its window, before the first DrawItem.</summary>
        protected virtual void OnLoaded()
        {
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!_loaded)
            {
                _loaded = true;
                OnLoaded();
            }
        }

        /// <summary>
        /// A bound list's item that changes is drawn again; Mono's ListBox does not repaint it.
        /// </summary>
        protected override void OnDataSourceChanged(EventArgs e)
        {
            base.OnDataSourceChanged(e);
            IBindingList list = DataSource as IBindingList;
            if (list != null) list.ListChanged += delegate { Invalidate(); };
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (Appearance.Font == null) Appearance.Font = Font;
            ListBoxDrawItemEventArgs args = new ListBoxDrawItemEventArgs(e, Appearance);
            if (DrawItem != null) DrawItem(this, args);
            if (!args.Handled)
            {
                e.DrawBackground();
                using (Brush brush = new SolidBrush(e.ForeColor))
                    e.Graphics.DrawString(GetItemText(e.Index), Font, brush, e.Bounds, Appearance.GetStringFormat());
                e.DrawFocusRectangle();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
