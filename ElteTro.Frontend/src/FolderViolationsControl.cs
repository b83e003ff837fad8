/*
 * Shows business-rule violations in an image list box and draws each private/shared folder
 * conflict as a three-line entry. Loading creates a folder-path helper and hooks the owner-draw
 * handler. For each item, the handler paints the shared background first, then the conflicting
 * folder, a fixed caption and the source folder. Each folder path is followed by its access label.
 */
using ElteTro.Utility;
using System;
using ValroTro.Aom;
using ValroTro.Aom.Transactions;
using System.IO;
using ElteTro.ConfigGenerator;
using System.Windows.Forms;
using System.Drawing;

using DevExpress.XtraEditors;

namespace ElteTro.Frontend
{
    /// <summary>
    /// Selects which colour set ListItemPainter uses for selected entries.
    /// </summary>
    public enum ListItemSkin
    {
        Orange,
        Green
    }

    public class FolderViolationsListControl : ImageListBoxControl
    {
        SpecialFolderHelper _sfHelper;
        static Font _detailFont = new Font("Trebuchet MS", 8);
        /// <summary>
        /// Drawing depends on this method having run, because the handler uses _sfHelper, which is
        /// created only here.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();

            _sfHelper = new SpecialFolderHelper();

            base.DrawItem += new ListBoxDrawItemEventHandler(FolderViolationsListControl_DrawItem);
        }

        /// <summary>
        /// Returns a bracketed label for the folder's access level, or an empty string for any
        /// level not listed.
        /// </summary>
        static string GetFolderAppendString(PrivateFolder theFolder)
        {
            string append = string.Empty;
            switch (theFolder.Access)
            {
                case PrivateFolderAccess.Full:
                    append = "(Full control)";
                    break;
                case PrivateFolderAccess.None:
                    append = "(Private)";
                    break;
                case PrivateFolderAccess.ReadOnly:
                    append = "(Read only)";
                    break;
                case PrivateFolderAccess.Virtual:
                    append = "(Virtual)";
                    break;
            }
            return append;
        }

        void FolderViolationsListControl_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            int margin = 24;
            FolderViolationsListControl list = sender as FolderViolationsListControl;
            BusinessRuleViolation violation = list.GetItem(e.Index) as BusinessRuleViolation;
            // Items that are not violations return before Handled is set, so they keep the
            // control's default drawing.
            if (violation == null) return;

            string value = list.GetItemText(e.Index);
            // r1 is the top line: 24 pixels in from each side, two pixels below the top and half
            // the entry tall. For a 60-pixel entry it starts at top+2, r2 starts at top+18, and r1
            // later moved down by 30 starts at top+32.
            Rectangle r1 = new Rectangle(e.Bounds.Left + margin,
                e.Bounds.Top + 2,
                e.Bounds.Width - margin * 2,
                e.Bounds.Height / 2);

            Rectangle r2 = new Rectangle(e.Bounds.Left + margin,
                e.Bounds.Top + e.Bounds.Height / 3 - 2,
                e.Bounds.Width - margin * 2,
                e.Bounds.Height / 2);

            Rectangle r3 = new Rectangle(e.Bounds.Left + e.Bounds.Width, e.Bounds.Top + 2, margin, e.Bounds.Height - 4);
            Rectangle r4 = new Rectangle(e.Bounds.Left, e.Bounds.Top + 1, e.Bounds.Width, e.Bounds.Height - 2);

            ListItemPainter p = new ListItemPainter();
            // The background is painted first so the text lands on top of it.
            p.PaintBackground(new ItemPaintInfo(e.State, e.Graphics, e.Bounds));
            int x = e.Bounds.X;
            int y = e.Bounds.Y;
            string folder1Text = string.Empty;
            string folder2Text = string.Empty;

            ElteTroBusinessRuleViolation elteTroViolation = violation as ElteTroBusinessRuleViolation;

            if(elteTroViolation != null)
            {

                // Only private/shared conflicts fill the two texts; any other kind draws empty
                // strings around the caption.
                switch (elteTroViolation.Kind)
                {
                    case RuleViolationKind.PrivateFoldersConflict:
                        // Both properties must hold PrivateFolder values; the as-casts give null
                        // otherwise, and reading Path then throws.
                        PrivateFolder folder1 = elteTroViolation.Properties["ConflictFolder"] as PrivateFolder;
                        PrivateFolder folder2 = elteTroViolation.Properties["SourceFolder"] as PrivateFolder;

                        string path1 = _sfHelper.ConvertNormalizedToPath(folder1.Path);
                        string path2 = _sfHelper.ConvertNormalizedToPath(folder2.Path);
                        folder1Text = path1 + " " + GetFolderAppendString(folder1);
                        folder2Text = path2 + " " + GetFolderAppendString(folder2);
                        break;
                }
            }

            StringFormat sf = new StringFormat(e.Appearance.GetStringFormat());
            SolidBrush textBrush = new SolidBrush(Color.Black);
            // EllipsisPath shortens a long path in the middle, keeping its start and its final
            // segment.
            sf.Trimming = StringTrimming.EllipsisPath;
            // The first folder is drawn one point larger than the list font.
            using (Font font1 = new Font(e.Appearance.Font.Name, e.Appearance.Font.Size + 1, FontStyle.Regular))
                e.Cache.DrawString(folder1Text, font1, textBrush, r1, sf);
            
            
            using (Font captionFont = new Font(e.Appearance.Font, FontStyle.Italic))
                e.Cache.DrawString("Conflicts with the folder:", captionFont, textBrush, r2, e.Appearance.GetStringFormat());

            r1.Offset(0, e.Bounds.Height / 2);
            using (Font font2 = new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, FontStyle.Regular))
                e.Cache.DrawString(folder2Text, font2, textBrush, r1, sf);
            textBrush.Dispose();
            sf.Dispose();

            // Marks the item as drawn so the control skips its own rendering.
            e.Handled = true;
        }
    }

    

    
}
