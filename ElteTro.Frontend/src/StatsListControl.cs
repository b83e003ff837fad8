/*
 * Owner-draws a list of statistics and flashes each row when its value changes, then fades the
 * flash out. StatDisplayItem holds the value and a change-life counter that rises on each real
 * change and falls on each unchanged update. The draw handler reads that counter to size a
 * gradient band across the row and to tint the value text. Rows must hold StatDisplayItem objects,
 * since the handler casts each one to that type.
 */
using System;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Drawing.Drawing2D;

using ElteTro.Utility;
using ElteTro.Frontend.Properties;

namespace ElteTro.Frontend
{
    public class StatsListControl : ImageListBoxControl
    {
        protected override void OnLoaded()
        {
            base.OnLoaded();
            // From here on every row is painted by the handler below, which sets Handled so the
            // default row painting is skipped.
            DrawItem += new ListBoxDrawItemEventHandler(StatsListControl_DrawItem);
        }

        void StatsListControl_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            // Left margin of the two text lines, in pixels; the value column also gives up this
            // much, so it spans the rightmost 120 pixels less 24.
            const int sepX = 24;

            StatsListControl list = sender as StatsListControl;
            // A direct cast, so a row holding any other type throws InvalidCastException; only a
            // null item reaches the check below.
            StatDisplayItem currentItem = (StatDisplayItem)list.GetItem(e.Index);

            // DEFENSE IN DEPTH
            if (currentItem == null)
                return;

            String itemText = list.GetItemText(e.Index);

            // Draw the base of the item

            // first string
            Rectangle r1 = new Rectangle(e.Bounds.Left + sepX, e.Bounds.Top + 2, e.Bounds.Width - 120, e.Bounds.Height / 2);
            // second string
            Rectangle r2 = new Rectangle(e.Bounds.Left + sepX, (e.Bounds.Top + (e.Bounds.Height / 2)) - 2, e.Bounds.Width - 120, e.Bounds.Height / 2);
            // value
            Rectangle r3 = new Rectangle(e.Bounds.Left + e.Bounds.Width - 120, e.Bounds.Top + 2, 120 - sepX, e.Bounds.Height - 4);

            // inner box
            Rectangle innerBox = new Rectangle(e.Bounds.Left, e.Bounds.Top + 1, e.Bounds.Width, e.Bounds.Height - 2);
            
            // calc background color
            int bkgR = 204;
            int bkgG = 231;
            int bkgB = 253;

            // Each life step shifts the band colour by a fixed amount, clamped to 0..255. Example:
            // life 2 gives R 204+50=254, G 231-4=227, B 253-12=241; life 5 gives R 329 clamped to
            // 255, G 221, B 223.
            bkgR += (int)currentItem.ShowChangeLife * 25;
            if (bkgR > 255)
                bkgR = 255;

            bkgG += (int)currentItem.ShowChangeLife * -2;
            if (bkgG > 255)
                bkgG = 255;
            if (bkgG < 0)
                bkgG = 0;

            bkgB += (int)currentItem.ShowChangeLife * -6;
            if (bkgB > 255)
                bkgB = 255;
            if (bkgB < 0)
                bkgB = 0;

            ListItemPainter p = new ListItemPainter();
            // The base background goes down first so the flash band and the text drawn afterwards
            // sit on top of it.
            p.PaintBackground(new ItemPaintInfo(e.State, e.Graphics, e.Bounds));

            // fade update colour
            if (currentItem.ShowChangeLife > 0)
            {
                // Band width grows with life as life * 2W / 5, so for a 200 pixel row life 2 gives
                // 160 and life 5 gives 400, wider than the row. The gradient runs from opaque at
                // the left edge to fully transparent at the band's right edge.
                int width = (int)currentItem.ShowChangeLife * (e.Bounds.Width * 2) / 5;
                Rectangle updateRect = new Rectangle(innerBox.Left, innerBox.Top, width, innerBox.Height);
                RectangleF updateRectFloat = new RectangleF((float)innerBox.Left, (float)innerBox.Top, (float)width, (float)innerBox.Height);
                using (LinearGradientBrush updateBgBrush = new LinearGradientBrush(updateRectFloat, Color.FromArgb(255, bkgR, bkgG, bkgB), Color.FromArgb(0, bkgR, bkgG, bkgB), 0f))
                    e.Cache.FillRectangle(updateBgBrush, updateRect);
            }

            // Draw the strings
            using (Font boldFont = new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, FontStyle.Bold))
            using (SolidBrush textBrush = new SolidBrush(Color.Black))
                e.Cache.DrawString(itemText, boldFont, textBrush, r1, e.Appearance.GetStringFormat());
            e.Cache.DrawString(currentItem.Description, _detailFont, Brushes.Black, r2, e.Appearance.GetStringFormat());

            String valueStr = currentItem.CurrentValue.ToString();
            // A zero value is shown as a dash.
            if (valueStr.CompareTo("0") == 0)
                valueStr = "-";
            // Cloned so the Far alignment applies only to the value text.
            StringFormat alignRight = (StringFormat)e.Appearance.GetStringFormat().Clone();
            alignRight.Alignment = StringAlignment.Far;

            // determine appropriate colors for value based on degree of update
            int valueR = 0; // default to black
            int valueG = 0;
            int valueB = 0;

            // The value text moves from black toward a tint as life rises: life 2 gives (80,20,40)
            // and life 5 gives (200,50,100). The clamps only take effect if ShowChangeLife was set
            // above 5 through its setter.
            valueR += (int)currentItem.ShowChangeLife * 40;
            if (valueR > 255)
                valueR = 255;
            valueG += (int)currentItem.ShowChangeLife * 10;
            if (valueG > 255)
                valueG = 255;
            valueB += (int)currentItem.ShowChangeLife * 20;
            if (valueB > 255)
                valueB = 255;

            Color valueColor = Color.FromArgb(valueR, valueG, valueB);

            using (Font valueFont = new Font(e.Appearance.Font.Name, 18f, FontStyle.Italic))
            using (SolidBrush valueBrush = new SolidBrush(valueColor))
            using (alignRight)
                e.Cache.DrawString(valueStr, valueFont, valueBrush, r3, alignRight);

            e.Handled = true;
        }


        /// <summary>
        /// One font shared by every row for the description line.
        /// </summary>
        static Font _detailFont = new Font("Trebuchet MS", 8f);
    }

    public class StatDisplayItem
    {
        public StatDisplayItem()
        {
            _displayName = String.Empty;
            _value = 0;
            _showChangeLife = 0;
        }

        public StatDisplayItem(String name)
        {
            _displayName = name;
            _value = 0;
            _showChangeLife = 0;
        }

        public String DisplayName
        {
            get
            {
                return (_displayName);
            }
            set
            {
                _displayName = value;
            }
        }

        public String Description
        {
            get
            {
                return (_description);
            }
            set
            {
                _description = value;
            }
        }

        public UInt64 CurrentValue
        {
            get
            {
                return (_value);
            }
            set
            {
                // A change flashes only when the old value was non-zero, so the first assignment
                // after construction sets the value quietly. Each real change adds 2 to life,
                // capped at 5, and every other assignment takes 1 off, so the flash fades over
                // repeated updates. Example: setting 10, then 12, 12, 12 gives life 0, 2, 1, 0.
                if ((value != _value) && (_value != 0))
                {
                    // highlight update on UI
                    _showChangeLife += 2;
                    if (_showChangeLife > cMaxShowChangeLife)
                        _showChangeLife = cMaxShowChangeLife;
                }
                else
                {
                    if (_showChangeLife > 0)
                        _showChangeLife--;
                }
                _value = value;
            }
        }

        public UInt32 ShowChangeLife
        {
            get
            {
                return (_showChangeLife);
            }
            set
            {
                // This bypasses the cap of 5; the drawing code clamps its colours for larger
                // values.
                _showChangeLife = value;
            }
        }

        private const UInt32 cMaxShowChangeLife = 5;

        private String _displayName;
        private UInt64 _value;
        private String _description;
        private UInt32 _showChangeLife; // for fading on update highlight
    }

    /// <summary>
    /// As a BindingList it raises ListChanged when items are added or removed. StatDisplayItem
    /// implements no change notification, so edits to an item's properties are not announced
    /// through it.
    /// </summary>
    public class StatDisplayItemCollection : System.ComponentModel.BindingList<StatDisplayItem>
    {
        public StatDisplayItemCollection()
        {
        }
    }
}
