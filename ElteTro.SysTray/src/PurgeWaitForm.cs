/*
 * Shows a modal wait dialog while every sandbox is reset on a background worker, then reports
 * whether the reset worked. The constructor wires up the worker and disables OK. The Load handler
 * sets the wait cursor and starts the worker, passing the form itself as the argument. DoWork runs
 * off the UI thread and records a failed reset in ConnectionError. RunWorkerCompleted runs once
 * DoWork has returned, swaps the marquee bar for a full bar, enables OK and picks its text from
 * that flag; pressing OK sets DialogResult.OK, which closes the dialog for the caller.
 */
using System;
using System.Windows.Forms;
using ValroTro.Aom;

namespace ElteTro.SysTray
{
	/// <summary>
	/// A wait form displaying purge progress while performing the purge asynchronously.
	/// </summary>
	public partial class PurgeWaitForm : Form
	{
        private Application _application;
        private System.ComponentModel.BackgroundWorker _backgroundWorker;

        /// <summary>
        /// Written only by the worker and read only after the worker has finished, so the
        /// completion handler sees the final value.
        /// </summary>
        private bool connectionError;

        /// <summary>
        /// Initializes a new instance of the <see cref="PurgeWaitForm"/> class.
        /// </summary>
        /// <param name="application">The Aom.Application instance.</param>
		public PurgeWaitForm(Application application)
		{
            _application = application;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            InitializeBackgroundWorker();

            // OK stays disabled until the worker completes, and the designer hides the control
            // box, so the dialog cannot be dismissed while the purge runs.
            this.bnOk.Enabled = false;
            this.Text = Properties.Resources.ApplicationTitleFull;
		}

        #region Properties

        /// <summary>
        /// Gets a value indicating whether connection error occurred.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if connection error; otherwise, <c>false</c>.
        /// </value>
        public bool ConnectionError
        {
            get { return connectionError; }
            set { connectionError = value; }
        }

        #endregion

        private void InitializeBackgroundWorker()
        {
            _backgroundWorker = new System.ComponentModel.BackgroundWorker();
            _backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._backgroundWorker_RunWorkerCompleted);
            _backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this._backgroundWorker_DoWork);
        }

        private void _backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            PurgeWaitForm pwf = e.Argument as PurgeWaitForm;
            try
            {
                // A null result from the reset is handled the same way as a thrown connection
                // exception: both end with ConnectionError set.
                if (_application.Runtime.ResetAllSandboxes() == null)
                {
                    throw new AomApplicationException();
                }
            }
			// indicates an error with the connection
            catch (AomApplicationException)
            {
                pwf.ConnectionError = true;
            }
        }

        private void _backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.Cursor = Cursors.Default;
            this.bnOk.Enabled = true;
            // The full bar has the same position and size as the marquee bar, so swapping their
            // visibility shows a finished bar in its place.
            pbFull.Visible = true;
            pbProgress.Visible = false;

            if (ConnectionError || e.Error != null)
            {
                this.lblHeading.Text = "Purge failed";
                this.lblDescription.Text = "An error occurred, ElteTro was not purged.";
                return;
            }

            this.lblHeading.Text = "Purge completed";
            this.lblDescription.Text = "Your ElteTro has been purged, the environment is clean.";
        }

        private void PurgeWaitForm_Load(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            _backgroundWorker.RunWorkerAsync(this);
        }

        private void bnOk_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }
    }
}
