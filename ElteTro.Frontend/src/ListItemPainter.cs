/*
 * Paints the background of one list entry from a paint-info object that carries the graphics, the
 * bounds, and flags for selection, focus and a read-only hint. A selected entry gets two stacked
 * vertical gradients in the current skin's colours. An unselected entry gets a flat fill with
 * white fades at both ends. Selection and focus outlines are drawn last, so they sit on top of
 * either fill. The sizes and colours are static and shared by every instance.
 */
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace ElteTro.Frontend;

public class ListItemPainter : BaseItemPainter
{
    /// <summary>
    /// Width in pixels of the white fade drawn at each end of an unselected entry.
    /// </summary>
    public static int DecalWidth => 180;

    /// <summary>
    /// Height in pixels of a selected entry's upper gradient band; the lower band takes the rest of
    /// the height.
    /// </summary>
    public static int UpperHilightHeight => 15;
   
    public static Color UpperHilightColorTop => _upperHilightColorTop;

    public static Color UpperHilightColorBottom => _upperHilightColorBottom;

    public static Color LowerHilightColorTop => _lowerHilightColorTop;
   
    public static Color LowerHilightColorBottom => _lowerHilightColorBottom;
   
    /// <summary>
    /// Only the Green skin picks the green colour; any other skin value falls back to orange, and
    /// the other Selected getters below choose the same way.
    /// </summary>
    public static Color UpperHilightColorTopSelected
    {
        get
        {
            if (_skin == ListItemSkin.Green)
            {
                return _upperHilightColorTopSelected_Green;
            }
            return _upperHilightColorTopSelected_Orange;
        }
    }
   
    public static Color UpperHilightColorBottomSelected
    {
        get
        {
            if (_skin == ListItemSkin.Green)
            {
                return _upperHilightColorBottomSelected_Green;
            }
            return _upperHilightColorBottomSelected_Orange;
        }
    }
   
    public static Color LowerHilightColorTopSelected
    {
        get
        {
            if (_skin == ListItemSkin.Green)
            {
                return _lowerHilightColorTopSelected_Green;
            }
            return _lowerHilightColorTopSelected_Orange;
        }
    }
   
    public static Color LowerHilightColorBottomSelected
    {
        get
        {
            if (_skin == ListItemSkin.Green)
            {
                return _lowerHilightColorBottomSelected_Green;
            }
            return _lowerHilightColorBottomSelected_Orange;
        }
    }
   
    public static Color SelectedItemOutlineColor
    {
        get
        {
            if (_skin == ListItemSkin.Green)
            {
                return _selectedItemOutlineColor_Green;
            }
            return _selectedItemOutlineColor_Orange;
        }
    }

    public override void PaintBackground(ItemPaintInfo pi)
    {
        using Brush brush = new SolidBrush(Color.Blue);
        using Brush brush2 = new SolidBrush(Color.White);
        using Pen pen = new Pen(Color.Black, 1f);
        using Pen pen2 = new Pen(SelectedItemOutlineColor, 1f);
        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
        // One pixel narrower and shorter than the bounds because DrawRectangle covers width plus
        // one pixels, so the outline stays inside the entry.
        Rectangle rectangle = new Rectangle(pi.Bounds.X, pi.Bounds.Y, pi.Bounds.Width - 1, pi.Bounds.Height - 1);
        if (pi.Selected)
        {
            // For an entry 50 pixels tall, the upper band covers the first 15 rows and the lower
            // band starts 15 pixels down and is 35 pixels tall.
            Rectangle rect = new Rectangle(pi.Bounds.X, pi.Bounds.Y, pi.Bounds.Width, UpperHilightHeight);
            Rectangle rect2 = new Rectangle(pi.Bounds.X, pi.Bounds.Y + UpperHilightHeight, pi.Bounds.Width, pi.Bounds.Height - UpperHilightHeight);
            // An angle of 90 degrees runs each gradient from top to bottom; this branch runs only
            // for selected entries, so the Selected colours are the ones used.
            using var brush3 = new System.Drawing.Drawing2D.LinearGradientBrush(rect, pi.Selected ? UpperHilightColorTopSelected : UpperHilightColorTop, pi.Selected ? UpperHilightColorBottomSelected : UpperHilightColorBottom, 90f);
            using var brush4 = new System.Drawing.Drawing2D.LinearGradientBrush(rect2, pi.Selected ? LowerHilightColorTopSelected : LowerHilightColorTop, pi.Selected ? LowerHilightColorBottomSelected : LowerHilightColorBottom, 90f);
            pi.Graphics.FillRectangle(brush3, rect);
            pi.Graphics.FillRectangle(brush4, rect2);
        }
        else
        {
            // The fill is inset by one pixel at the top and bottom, which leaves those two pixel
            // rows unpainted.
            Rectangle rectangle5 = new Rectangle(pi.Bounds.Left, pi.Bounds.Top + 1, pi.Bounds.Width, pi.Bounds.Height - 2);
            // Read-only entries get grey (210, 210, 210); the others get a pale blue (241, 242,
            // 255).
            using Brush brush5 = new SolidBrush(Color.FromArgb(pi.ReadOnlyHint ? 210 : 241, pi.ReadOnlyHint ? 210 : 242, pi.ReadOnlyHint ? 210 : 255));
            pi.Graphics.FillRectangle(brush5, rectangle5);
            Rectangle rect3 = new Rectangle(pi.Bounds.X, pi.Bounds.Y, DecalWidth, pi.Bounds.Height);
            // An angle of 0 runs left to right, fading from opaque white to fully transparent
            // white across the first 180 pixels.
            using var brush6 = new System.Drawing.Drawing2D.LinearGradientBrush(rect3, Color.White, Color.FromArgb(0, 255, 255, 255), 0f);
            pi.Graphics.FillRectangle(brush6, rect3);
            // Mirror-image fade at the right end. For an entry at X 0 that is 400 wide, the brush
            // spans x 222 up to 403. The offset below then moves only the filled area, to x 223 up
            // to 404, without moving the gradient, and the fill reaches past the entry's right
            // edge.
            Rectangle rect4 = new Rectangle(pi.Bounds.X + pi.Bounds.Width - DecalWidth + 2, pi.Bounds.Y, DecalWidth + 1, pi.Bounds.Height);
            using var brush7 = new System.Drawing.Drawing2D.LinearGradientBrush(rect4, Color.FromArgb(0, 255, 255, 255), Color.White, 0f);
            rect4.Offset(1, 0);
            pi.Graphics.FillRectangle(brush7, rect4);
        }
        if (pi.Selected)
        {
            // Selection outline in the skin's outline colour.
            pi.Graphics.DrawRectangle(pen2, rectangle);
        }
        if (pi.Focused)
        {
            // Shrinking the rectangle by one pixel on each side puts the dotted focus rectangle
            // just inside the selection outline, so both stay visible on a selected, focused
            // entry.
            rectangle.Inflate(-1, -1);
            pi.Graphics.DrawRectangle(pen, rectangle);
        }
    }

    /// <summary>
    /// Chooses which colour set the Selected getters return.
    /// </summary>
    private static ListItemSkin _skin = ListItemSkin.Green;
    private static Color _upperHilightColorTop = Color.FromArgb(255, 255, 255);
    private static Color _upperHilightColorBottom = Color.FromArgb(255, 255, 255);
    private static Color _lowerHilightColorTop = Color.FromArgb(247, 248, 250);
    private static Color _lowerHilightColorBottom = Color.FromArgb(241, 242, 244);
    private static Color _upperHilightColorTopSelected_Green = Color.FromArgb(245, 247, 242);
    private static Color _upperHilightColorBottomSelected_Green = Color.FromArgb(158, 234, 131);
    private static Color _lowerHilightColorTopSelected_Green = Color.FromArgb(141, 224, 96);
    private static Color _lowerHilightColorBottomSelected_Green = Color.FromArgb(157, 232, 127);
    private static Color _selectedItemOutlineColor_Green = Color.FromArgb(112, 216, 43);
    private static Color _upperHilightColorTopSelected_Orange = Color.FromArgb(255, 253, 242);
    private static Color _upperHilightColorBottomSelected_Orange = Color.FromArgb(251, 222, 99);
    private static Color _lowerHilightColorTopSelected_Orange = Color.FromArgb(249, 207, 65);
    private static Color _lowerHilightColorBottomSelected_Orange = Color.FromArgb(251, 225, 118);
    private static Color _selectedItemOutlineColor_Orange = Color.FromArgb(231, 195, 114);
}
