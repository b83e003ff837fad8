/*
 * Pairs a tree node's tag object with its ApplicationNodeType and with an XML window that is
 * created on first show and reused afterwards.
 */
using System.Windows.Forms;
using System.Drawing;
using ValroTro.Aom ;

namespace ValroTro.Aom.UI.QuickUI
{
    public class TagRecord
    {
        public object Tag;
        public ApplicationNodeType ApplicationNodeType;
        public QuickXmlForm XMLForm;

        public TagRecord() 
        {
        }

        public TagRecord(object tag)
        {
            Tag = tag;
        }

        public TagRecord(object tag, ApplicationNodeType appNodeType)
        {
            Tag = tag;
            ApplicationNodeType = appNodeType;
        }

        public void ShowXmlWindow(bool bVisible, Point pos )
        {
            if (bVisible)
            {
                if (XMLForm == null)
                {
                    XMLForm = new QuickXmlForm();
                }

                // A tag that is not an AomObjectBase reaches Initialize as null, which leaves the
                // window unsubscribed.
                XMLForm.Initialize(Tag as AomObjectBase);
                XMLForm.Visible = true;
                XMLForm.Location = new Point(pos.X, pos.Y);
                return;
            }

            if (XMLForm != null)
            {
                // Hiding also unsubscribes from the transaction manager, so a hidden window stops
                // refreshing; the form is kept for the next show.
                XMLForm.Uninitialize();
                XMLForm.Visible = false;
            }
        }

        public bool IsXmlWindowVisible()
        {
            if (XMLForm == null)
            {
                return false;
            }
            return XMLForm.Visible;
        }
    }
}
