/*
 * Shows an AOM object's XML in a rich text box and reloads it whenever the object's transaction
 * manager raises InternalValidating. Initialize attaches the form to one manager and Uninitialize
 * detaches it.
 */
using System.Windows.Forms;
using ValroTro.Aom.Transactions;
using ValroTro.Aom.Events;

namespace ValroTro.Aom.UI.QuickUI
{
    public partial class QuickXmlForm : Form
    {

        public Manager Manager;
		public AomObjectBase AomObject;

        public QuickXmlForm()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Shows the XML of the given object and refreshes it whenever its transaction manager validates a change.
		/// </summary>
		/// <param name="theObject"></param>
        public void Initialize(AomObjectBase theObject)
        {
            // Detaching first stops the form from staying subscribed to the previous object's
            // manager when it is pointed at a new object.
            Uninitialize();

            AomObject = theObject;

            if (theObject == null)
            {
                return;
            }
            
            Manager = theObject.TransactionManager;

            // With no manager, no handler is attached and the text box keeps whatever it showed
            // before.
            if (Manager == null)
            {
				return;
            }

            Manager.InternalValidating += new AomObjectBase.onChangeDelegate(Manager_InternalValidating);
			xmlRichTextBox.Text = AomObject.Xml;
		}

		private void Manager_InternalValidating(AomObjectBase sender, AomEventArgsBase eventArgs)
		{
			// Runs on each InternalValidating event and reloads the whole XML text from the
			// object.
			xmlRichTextBox.Text = AomObject.Xml;
		}

        public void Uninitialize()
        {
            if (Manager != null)
            {
                // A new delegate built from the same instance and method compares equal, so this
                // removes the handler added in Initialize.
                Manager.InternalValidating -= new AomObjectBase.onChangeDelegate(Manager_InternalValidating);
            }
            Manager = null;
        }

		private void xmlRichTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// This will block any key depressions.
			e.SuppressKeyPress = true;
		}
    }
}
