/*
 * A plain form whose designer part holds one public rich text box.
 */
using System.Windows.Forms;

namespace ValroTro.Aom.UI.QuickUI
{
	public partial class QuickDebugForm : Form
	{
		public QuickDebugForm()
		{
			InitializeComponent();
		}
	}
}
