/*
 * The introduction's pages, which IntroForm shows one at a time in its 600x379 panel: each shows
 * its pictures from the _intro_* resources side by side, in the order of their names.
 */
using System.Drawing;
using System.Windows.Forms;
using ElteTro.Frontend.Properties;

namespace ElteTro.Frontend.Intro
{
    public class IntroPage : UserControl
    {
        /// <summary>
        /// Protected, so pages are built only through the subclasses below; with no pictures the
        /// loop adds nothing and the page stays plain white.
        /// </summary>
        protected IntroPage(params Image[] pictures)
        {
            // Set before the loop because each picture's bounds are computed from Width and
            // Height.
            Size = new Size(600, 379);
            BackColor = Color.White;
            for (int i = 0; i < pictures.Length; i++)
            {
                PictureBox picture = new PictureBox();
                // Each picture gets an equal full-height column: two pictures start at x 0 and x
                // 300, each 300 wide; with seven, integer division gives 85 each and leaves the
                // last 5 pixels uncovered.
                picture.Bounds = new Rectangle(i * Width / pictures.Length, 0, Width / pictures.Length, Height);
                // Zoom fits the picture inside its column and keeps its proportions.
                picture.SizeMode = PictureBoxSizeMode.Zoom;
                picture.Image = pictures[i];
                Controls.Add(picture);
            }
        }
    }

    public class IntroPage1 : IntroPage
    {
        public IntroPage1() : base(Resources._intro_gui) { }
    }

    public class IntroPage1a : IntroPage
    {
        public IntroPage1a() : base(Resources.intro_safe_enable) { }
    }

    public class IntroPage2 : IntroPage
    {
        /// <summary>
        /// Pictures run left to right in argument order, so the first argument fills the left half.
        /// </summary>
        public IntroPage2() : base(Resources._intro_app_button, Resources._intro_launch_opt) { }
    }

    public class IntroPage3 : IntroPage
    {
        public IntroPage3() : base(Resources._intro_tracked_1, Resources._intro_tracked_2) { }
    }

    public class IntroPage4 : IntroPage
    {
        public IntroPage4() : base(Resources._intro_notify, Resources._intro_notify2) { }
    }

    public class IntroPage5 : IntroPage
    {
        public IntroPage5() : base(Resources._intro_all_tabs, Resources._introl_virtOptions) { }
    }

    public class IntroPage6 : IntroPage
    {
        public IntroPage6() : base(Resources._intro_restore) { }
    }

    public class IntroPage7 : IntroPage
    {
        public IntroPage7() : base(Resources._intro_purge_logoff) { }
    }
}
