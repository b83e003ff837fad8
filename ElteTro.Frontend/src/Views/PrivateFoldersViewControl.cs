/*
 * Shows the configuration's private folders in an owner-drawn list and lets the user add folders
 * by dropping them onto it. On Load the view takes the Configuration from its Host and sorts the
 * folders by path in a transaction that is kept off the undo list. It then binds the list,
 * subscribes to configuration and transaction events, and runs a first business-rule check.
 * Violation handlers collect conflicting paths in _invalidFolders, which DrawItem reads to darken
 * those rows. Dropped folders are added in one transaction that is rolled back as a whole if any
 * of them would replace a locked folder. Detach removes the event subscriptions that Load adds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

using ElteTro.Utility;
using ElteTro.Frontend.Common;

using ValroTro.Aom;
using ValroTro.Aom.Transactions;
using ValroTro.Aom.Generic;
using DevExpress.XtraEditors;
using ValroTro.Aom.Events;

namespace ElteTro.Frontend.Views
{
    /// <summary>
    /// View showing a list of private folders that ElteTro Privacy uses.
    /// </summary>
    public class PrivateFoldersViewControl : UserControl, IConsoleViewControl 
	{
		/// <summary>
		/// Null until Load runs; it is set from Host.Configuration and used by every event handler
		/// and by Detach.
		/// </summary>
		private Configuration _theConfiguration;
		/// <summary>
		/// One helper shared by all DrawItem calls to turn stored normalised paths back into
		/// display paths.
		/// </summary>
		private SpecialFolderHelper _specialFolderHelper;
        /// <summary>
        /// Paths of folders named as the conflict in private-folder rule violations.
        /// HandlePrivateFoldersViolation fills it, the Validated and PerformedBusinessLogic
        /// handlers clear it, and FolderInvalid reads it while painting. It is null until Load.
        /// </summary>
        private List<string> _invalidFolders;
        private IConsoleHost _host = null;

        // Icons
        private static Font _detailFont = new Font("Trebuchet MS", 8.0f);
        /// <summary>
        /// Static images are loaded once from the assembly's embedded resources and shared by every
        /// instance of the view.
        /// </summary>
        private static Image _imgFolderVirtual = ResourceHelper.GetManifestImage("ElteTro.Frontend.artwork.virtualize_32.png");
        private static Image _imgFolderNoAccess = ResourceHelper.GetManifestImage("ElteTro.Frontend.artwork.no_access_32.png");
        private static Image _imgFolderReadOnly = ResourceHelper.GetManifestImage("ElteTro.Frontend.artwork.read_only_32.png");
        private static Image _imgFolderFullControl = ResourceHelper.GetManifestImage("ElteTro.Frontend.artwork.full_control_32.png");
        private static Image _imgPadlock = ResourceHelper.GetManifestImage("ElteTro.Frontend.artwork.Padlock_32.png");

        /// <summary>
        /// Raised when the selection in the folder list changes.
        /// </summary>
        public event EventHandler<EventArgs> SelectionChanged;

		/// <summary>
		/// Constructor
		/// </summary>
		public PrivateFoldersViewControl() 
			: base() 
		{
			_theConfiguration = null;
			InitializeComponent();
			_specialFolderHelper = new SpecialFolderHelper();

		}

        /// <summary>
        /// Extended property for IConsoleViewControl
        /// </summary>
        public IConsoleHost Host 
		{
            get { return _host; }
            set { _host = value; }
        }

        /// <summary>
        /// Returns a single bound item even though the list allows extended multi-selection; use
        /// SelectedItems for the full set.
        /// </summary>
        public object SelectedItem 
		{
			get 
			{ 
				return this.ilbFolderList.SelectedItem; 
			}
		}
		
 
        /// <summary>
        /// Runs lazily as an iterator, so SelectedIndices is read on the first MoveNext and not
        /// when this method is called.
        /// </summary>
        public IEnumerable<object> SelectedItems()
        {
            // The indices are first copied into an array, so later yields return that snapshot
            // even if the selection changes during enumeration.
            ArrayList SelectedItemsArray = new ArrayList();
            foreach (int i in ilbFolderList.SelectedIndices)
            {
                SelectedItemsArray.Add(ilbFolderList.GetItem(i));
            }
            foreach (object oItem in SelectedItemsArray)
            {
                yield return oItem;
            }
        }

        /// <summary>
        /// PrivateFoldersViewControl Load:  Control Initialization
        /// </summary>
        private void PrivateFoldersViewControl_Load(object sender, System.EventArgs e) 
		{
			// Host must be assigned before the control loads, because the configuration and undo
			// status come from it.
			if (Host == null)
			{
				throw new NullReferenceException("View not initialized correctly, Host is null");
			}

            _theConfiguration = Host.Configuration as Configuration;

            if (_theConfiguration == null)
            {
                throw new NullReferenceException("Could not obtain Configuration");
            }

            // Rule: Ensure that the folders are sorted by path; the user isn't
            // going to be happy with a jumbled list.
            this.SortFolders(_theConfiguration);

			// Holds a list of invalid folders (i.e. that already exist in the list)
            _invalidFolders = new List<string>();

            // AOM event subscription
            _theConfiguration.PrivateFolders.PropertyChanged
                += this.PrivateFolders_PropertyChanged;
            _theConfiguration.PrivateFolders.InternalValidating 
                += this.PrivateFolders_InternalValidating;
            _theConfiguration.TransactionManager.PerformedBusinessLogic 
                += this.TransactionManager_PerformedBusinessLogic;
            _theConfiguration.TransactionManager.Validated 
				+= this.TransactionManager_Validated;

            // Set up the list box
            this.ilbFolderList.DataSource = _theConfiguration.PrivateFolders.ArrayView;

            this.ilbFolderList.DisplayMember = "Path";
            // The handler is subscribed before index 0 is set, so the direct call below makes sure
            // listeners get an initial SelectionChanged even if setting the index raised none.
            this.ilbFolderList.SelectedIndexChanged += new System.EventHandler(this.ilbFolderList_SelectedIndexChanged);
            this.ilbFolderList.SelectedIndex = 0;

            this.ilbFolderList_SelectedIndexChanged(
                this.ilbFolderList, System.EventArgs.Empty);
			
            // Do a first validation check to get all invalid folders, if there
			// are any existing problems
            BusinessRuleViolations violations = new BusinessRuleViolations();

            // Data validation & colouring
            this._theConfiguration.TransactionManager.PerformBusinessLogicChecks(
                "Configuration.PrivateFolders", violations);

            // Passes the collected violations straight to the handler so that rows with existing
            // conflicts are darkened and reported as soon as the view opens.
            this.TransactionManager_PerformedBusinessLogic(
                this._theConfiguration, violations);
        }

        /// <summary>
        /// Sorts the private folders by normalised path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="This is fine as it is.")]
        private void SortFolders(Configuration theConfiguration) 
		{
			// Reordering is done by clearing and re-adding inside a new transaction, which must
			// not run in the middle of a rollback.
			if (theConfiguration.TransactionManager.IsInRollback)
				return; // Don't reorder anything while a rollback is in progress

			// With zero or one folder there is nothing to order, so no transaction or history
			// entry is created.
			if (theConfiguration.PrivateFolders.Count <= 1)
				return;

			SpecialFolderHelper specialFolders = new SpecialFolderHelper();
			ArrayList folders = new ArrayList();

			// Items are copied out first because the collection is cleared before they are added
			// back in order.

			// Transaction for folder sort
			theConfiguration.TransactionManager.BeginTransaction();

			// Place folders in a list
			foreach (object obj in theConfiguration.PrivateFolders.ArrayView)
			{
				folders.Add(obj);
			}

			// Clear the private folders
			theConfiguration.PrivateFolders.Clear();

			// Sort using a bubble sort
			bool sorted = false;
			
			// Passes repeat until one pass makes no swap. Example: b, a, c swaps once on the first
			// pass to give a, b, c; the second pass swaps nothing and ends the loop.
			while (!sorted)
			{
				bool swappedAny = false;

				// Loop through all folders
				for (int i = 0; i < folders.Count - 1; i++)
				{
					PrivateFolder d1 = (PrivateFolder)folders[i];
					PrivateFolder d2 = (PrivateFolder)folders[i + 1];

					// The sort key is the de-normalised path, compared with culture-sensitive
					// String.CompareTo; environment variables are not expanded here, unlike in
					// DrawItem.
					string d1Path = specialFolders.ConvertNormalizedToPath(d1.Path);
					string d2Path = specialFolders.ConvertNormalizedToPath(d2.Path);

					if (d2Path.CompareTo(d1Path) < 0)
					{
						folders[i] = d2;
						folders[i + 1] = d1;
						swappedAny = true;
					}
				}

				if (swappedAny == false)
				{
					sorted = true;
				}
			}

			// Add in the private folders in sorted order
			for (int i = 0; i < folders.Count; i++)
			{
				PrivateFolder p = (PrivateFolder)folders[i];
				theConfiguration.PrivateFolders.ArrayView.Add (p);
			}

			// Commit the updated transaction
			theConfiguration.TransactionManager.Commit();

			// Stop it from appearing on the undo list
            theConfiguration.TransactionManager.TransactionHistory.RemoveAt(
				theConfiguration.TransactionManager.TransactionHistory.Count - 1);

			// Reset the undo state of the console
			Host.UpdateUndoStatus();
		}

		/// <summary>
		/// Event handler to update the folder name box when AddFolder() spawns a new item.
		/// </summary>
		private void PrivateFolders_InternalValidating( AomObjectBase sender, AomEventArgsBase eventArgs)
		{
			// Only inserts are handled; other change types are ignored.
			InsertArgs args = eventArgs as InsertArgs;
			
			if (args != null)
			{
				// Moves the selection to the newly inserted folder and then notifies
				// SelectionChanged listeners directly.
				this.ilbFolderList.SelectedIndex = 
				  this._theConfiguration.PrivateFolders.ArrayView.IndexOf((PrivateFolder)args.NewData);

                // something has triggered the validation, the best way to check is to call the
                // SelectedIndexChanged routine to catch everything
                this.ilbFolderList_SelectedIndexChanged(
                    this.ilbFolderList, System.EventArgs.Empty);
			}
		}

        /// <summary>
        /// Event handler to update the form when the configuration has been validated.
        /// </summary>
        private void TransactionManager_Validated(
            Manager transactionManager, 
            string path, 
            string originalPath,
            Record transaction)
		{
            // Once the configuration has been validated, the conflict marks are cleared and the
            // list is repainted without overlays.
            this._invalidFolders.Clear();
            this.ilbFolderList.Invalidate();
		}

        /// <summary>
        /// Event handler to update the form when the configuration has had Business Logic checks performed on it.
        /// </summary>
        private bool TransactionManager_PerformedBusinessLogic(
            object sender, BusinessRuleViolations violations)
        {
            // Only paint the invalid private folder entries.
            this._invalidFolders.Clear();
			
			// All violations are shown in the dialog, but only PrivateFoldersConflict entries
			// add a path to _invalidFolders. The handler returns true when there were violations
			// and false otherwise.
			if (violations.Count > 0)
			{
                // Paint the invalids that we find
                foreach (BusinessRuleViolation ruleViolation in violations)
				{
					ElteTroBusinessRuleViolation elteTroViolation = ruleViolation as ElteTroBusinessRuleViolation;
					
					if (elteTroViolation != null)
					{
						switch (elteTroViolation.Kind)
						{
							case RuleViolationKind.PrivateFoldersConflict :
								HandlePrivateFoldersViolation(elteTroViolation);
								break;
						}
					}
				}
			
                // Report the violations to the user.
                FolderViolationsForm fvf = new FolderViolationsForm(this.Host, violations);
                fvf.StartPosition = FormStartPosition.CenterParent;
                // Modal, so the handler does not return until the user closes the violations
                // dialog.
                fvf.ShowDialog(this);
                fvf.Dispose();
                return true;
			}
			
			return false;
		}

        /// <summary>
        /// Prepares to invalidate Private Folder cells in the grid.
        /// </summary>
        private void HandlePrivateFoldersViolation(ElteTroBusinessRuleViolation violation) 
		{
			// The conflicting folder is read from the violation's "ConflictFolder" property, and
			// its stored path is recorded for FolderInvalid to match.
			PrivateFolder conflict = violation.Properties["ConflictFolder"] as PrivateFolder;

            this._invalidFolders.Add(conflict.Path);
			this.ilbFolderList.Invalidate();
		}

        /// <summary>
        /// Invalidate the grid when a property is changed.
        /// </summary>
        private void PrivateFolders_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) 
		{
            // Any property change on the collection triggers a full repaint so icons, padlocks and
            // descriptions stay current.
            this.ilbFolderList.Invalidate();
		}

        /// <summary>
        /// Private folder list box selected index changed.
        /// </summary>
        private void ilbFolderList_SelectedIndexChanged(object sender, System.EventArgs e) 
		{
            this.FireSelectionChanged();
        }

        ///<summary>
        /// Raises the SelectionChanged event
        ///</summary>
        private void FireSelectionChanged()
        {
            // The delegate is copied to a local before the null check, so a handler removed
            // between the check and the call is still invoked safely.
            EventHandler<EventArgs> handler = SelectionChanged;
            if (handler != null)
                handler(this, new EventArgs());
        }



		/// <summary>
		/// Checks whether a folder is invalid: Is it in our invalid folders list?
		/// </summary>
		private bool FolderInvalid (string path)
		{
			foreach (string invalidPath in this._invalidFolders)
			{
				// Matching ignores case, so "c:\data" is treated as the same folder as "C:\Data".
				// The list is searched linearly on every row paint.
				if (String.Compare(path, invalidPath, true) == 0)
				{
					return true;
				}
			}

			return false;
		}

        /// <summary>
        /// Renders an item in the folder list.
        /// </summary>
        private void ilbFolderList_DrawItem(
            object sender, ListBoxDrawItemEventArgs e)
        {
            // Width reserved for the icon column; the first text line gives up two of these widths
            // on its right side.
            int pictureWidth = 40;
            // Set before the null check, so the default drawing is suppressed even for rows that
            // return early.
            e.Handled = true;

            PrivateFolder privateFolder =
                (PrivateFolder)this.ilbFolderList.GetItem(e.Index);

            if (privateFolder == null)
            {
                return;
            }

            PrivateFolderAccess folderAccess = privateFolder.Access;
            string folderName = Environment.ExpandEnvironmentVariables(
                _specialFolderHelper.ConvertNormalizedToPath(privateFolder.Path));
            // Locked folders reserve 32 pixels on the right for the padlock icon. Example: with a
            // 600-pixel row and a locked folder, lineOne is 600 - 80 - 32 = 488 wide and lineTwo
            // is 600 - 32 = 568 wide.
            int padlockOffset = privateFolder.ReadOnly ? 32 : 0;

            // Rectangles for drawing folder paths, accesses, etc.
            Rectangle lineOne = new Rectangle(
                e.Bounds.Left + 38,
                e.Bounds.Top + 2,
                e.Bounds.Width - (pictureWidth * 2) - padlockOffset,
                e.Bounds.Height / 2);

            // With the 36-pixel ItemHeight, lineOne starts 2 pixels below the row top and lineTwo
            // 16 pixels below it, and each is 18 pixels high.
            Rectangle lineTwo = new Rectangle(
                e.Bounds.Left + 38,
                e.Bounds.Top + (e.Bounds.Height / 2) - 2,
                e.Bounds.Width - padlockOffset,
                e.Bounds.Height / 2);

            Rectangle listItemPainterBounds = new Rectangle(
                e.Bounds.Left,
                e.Bounds.Top + 1,
                e.Bounds.Width,
                e.Bounds.Height - 2);

            // General item background
            ListItemPainter itemPainter = new ListItemPainter();
            // The ReadOnly flag is passed to the painter together with the selection state, so
            // locked rows can get a distinct background.
            itemPainter.PaintBackground(new ItemPaintInfo(
                e.State, e.Graphics, e.Bounds, privateFolder.ReadOnly));

            // Top left corner of the main image (which includes the shadow)
            int outerImageLeft = e.Bounds.X + 2;
            int outerImageTop = e.Bounds.Y + 2;

            // Draw an icon of the access level for this folder
            Image folderAccessIcon = null;

            // An access value with no case here leaves the icon null, so no icon is drawn; the
            // description switch below leaves the text empty in the same case.
            switch (folderAccess)
            {
                case PrivateFolderAccess.Full:
                    folderAccessIcon = _imgFolderFullControl;
                    break;

                case PrivateFolderAccess.None:
                    folderAccessIcon = _imgFolderNoAccess;
                    break;

                case PrivateFolderAccess.ReadOnly:
                    folderAccessIcon = _imgFolderReadOnly;
                    break;

                case PrivateFolderAccess.Virtual:
                    folderAccessIcon = _imgFolderVirtual;
                    break;
            }

            if (folderAccessIcon != null)
            {
                e.Graphics.DrawImage(
                    folderAccessIcon, outerImageLeft, outerImageTop);
            }


            StringFormat headerStringFormat = 
                new StringFormat(e.Appearance.GetStringFormat());
            // EllipsisPath trims the middle of a long path, so the drive and the last folder name
            // stay visible.
            headerStringFormat.Trimming = StringTrimming.EllipsisPath;

            using (Font headerFont = new Font(
                    e.Appearance.Font.Name,
                    e.Appearance.Font.Size,
                    FontStyle.Regular))
            using (SolidBrush headerBrush = new SolidBrush(Color.Black))
            {
                e.Cache.DrawString(folderName, 
                    headerFont,
                    headerBrush, lineOne, headerStringFormat);
            }
            headerStringFormat.Dispose();

            // Padlock
            if (privateFolder.ReadOnly)
            {
                // The padlock is placed 32 pixels from the row's right edge, inside the space
                // reserved by padlockOffset.
                e.Graphics.DrawImage(
                    _imgPadlock, (e.Bounds.Width - 32), outerImageTop);
            }

            // Description text
            string desc = string.Empty;

            switch (privateFolder.Access)
            {
                case PrivateFolderAccess.Full:
                    desc = "Full Control";
                    break;

                case PrivateFolderAccess.None:
                    desc = "Private";
                    break;

                case PrivateFolderAccess.ReadOnly:
                    desc = "Read Only";
                    break;

                case PrivateFolderAccess.Virtual:
                    desc = "Virtual";
                    break;
            }

            if (privateFolder.ReadOnly)
            {
                // For locked folders the lock notice is appended to the access text, for example
                // "Read Only & Locked - you may not edit or delete this folder".
                desc += " & Locked - you may not edit or delete this folder";
            }

            using (SolidBrush descBrush = new SolidBrush(Color.Black))
            {
                e.Cache.DrawString(desc, _detailFont, descBrush,
                    lineTwo, e.Appearance.GetStringFormat());
            }

            // Is the folder invalid?
            if (FolderInvalid(privateFolder.Path))
            {
                // Add a darkness overlay to the entire control.
                using (Brush overlay =
                    new SolidBrush(Color.FromArgb(80, 0, 0, 0)))
                {
                    // A black fill at alpha 80 of 255 darkens the whole row, covering the icon and
                    // text drawn earlier.
                    e.Cache.FillRectangle(overlay, listItemPainterBounds);
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Drag-and-drop support
        /// </summary>
        private void ilbFolderList_DragOver(object sender, DragEventArgs e)
        {
            // Only file-drop data is accepted; any other payload shows the no-drop cursor.
            DataFormats.Format fmt = DataFormats.GetFormat(DataFormats.FileDrop);
            
            if (!e.Data.GetDataPresent(fmt.Name))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
           
            // Ctrl+Alt requests a link
            if (((e.KeyState & (8 + 32)) == (8 + 32)) && ((e.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link))
            {
                e.Effect = DragDropEffects.Link;
            }
            // now alt on its own
            else if (((e.KeyState & 32) == 32) && ((e.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link))
            {
                e.Effect = DragDropEffects.Link;
            }
            else if (((e.KeyState & 4) == 4) && ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move))
            {
                e.Effect = DragDropEffects.Move;
            }
            else if (((e.KeyState & 8) == 8) && ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy))
            {
                e.Effect = DragDropEffects.Copy;
            }
            // Some default value handling
            else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
           
        }

        private void ilbFolderList_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }

        private void ilbFolderList_DragDrop(object sender, DragEventArgs e)
        {
            DataFormats.Format fmt = DataFormats.GetFormat(DataFormats.FileDrop);
            SpecialFolderHelper hlp = new SpecialFolderHelper();

            if (e.Data.GetDataPresent(fmt.Name))
            {
                // The effect chosen in DragOver is not read here; every drop adds folders the same
                // way.
                string[] filenames = (string[])e.Data.GetData(fmt.Name);
                Configuration cfg;

                // An empty drop array leaves the configuration untouched and starts no
                // transaction.
                if (filenames.Length > 0)
                {
                    cfg = (Configuration)this.Host.Configuration;
                    
                    try
                    {
                        // All dropped folders share one transaction, so either all of them are
                        // added or none are.
                        cfg.TransactionManager.BeginTransaction();

                        foreach (string path in filenames)
                        {
                            // Dropped files, and paths that are not existing directories, are
                            // skipped without any message.
                            if (System.IO.Directory.Exists(path))
                            {
                                PrivateFolder pf = PrivateFolder.ManufactureInstance();
                                // The path is normalised before the Exists lookup, so an existing
                                // entry is found by its stored form.
                                pf.Path = hlp.ConvertPathToNormalized(path);

                                bool dragDropError = false;

                                // Perform +/- checks on the item here to avoid classing the whole transaction as invalid
                                if (cfg.PrivateFolders.Exists(pf.Path))
                                {
                                    // Only a locked existing folder blocks the drop; an unlocked
                                    // one with the same path goes on to be added through
                                    // PrivateFolders.Add.
                                    PrivateFolder existingFolder = cfg.PrivateFolders.Item(pf.Path);
                                    if (existingFolder.ReadOnly == true)
                                    {
                                        string title = Properties.Resources.ApplicationTitleFull;
                                        TaskDialogWrapper.Show(null, "You can not replace this folder: " + path, "Folder is locked", title, TaskDialogWrapper.TaskDialogButtons.OK);
                                        dragDropError = true;
                                    }
                                }

                                // This is required since you can't break out of a "try" block.
                                if (dragDropError == true)
                                {
                                    // Throwing sends control to the catch block, which rolls back
                                    // the whole transaction, including folders already added from
                                    // earlier entries in the same drop.
                                    throw new Exception();
                                }

                                cfg.PrivateFolders.Add(pf);

                            }
                        }

                        cfg.TransactionManager.Commit();
                        // UpdateConfiguration runs only after a successful commit; a rollback
                        // skips it.
                        this.Host.UpdateConfiguration();
                    }
                    catch (Exception)
                    {
                        // Abort this transaction
                        cfg.TransactionManager.Rollback();
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes the four handlers that Load added. New delegate instances still remove them
        /// because delegates compare equal by target and method. If Load never ran, the
        /// configuration is null and nothing is done.
        /// </summary>
        public void Detach()
        {
			if (_theConfiguration != null)
			{
				_theConfiguration.PrivateFolders.PropertyChanged -= new PropertyChangedEventHandler(this.PrivateFolders_PropertyChanged);
                // Until this runs, the configuration's events keep a reference to this view, which
                // keeps it reachable.
                _theConfiguration.PrivateFolders.InternalValidating -= new AomObjectBase.onChangeDelegate(PrivateFolders_InternalValidating);

                _theConfiguration.TransactionManager.PerformedBusinessLogic -= new Manager.onPerformedBusinessLogicDelegate(TransactionManager_PerformedBusinessLogic);
				_theConfiguration.TransactionManager.Validated -= new Manager.onValidatedDelegate(TransactionManager_Validated);
			}
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on an explicit Dispose, not during
			// finalisation.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

        /// <summary>
        /// Designer-managed container; stays null unless the designer adds components to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Owner-drawn list with extended multi-selection and drop support; the drag, drop and
        /// DrawItem handlers are attached in InitializeComponent.
        /// </summary>
        private DevExpress.XtraEditors.ImageListBoxControl ilbFolderList;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ilbFolderList = new DevExpress.XtraEditors.ImageListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.ilbFolderList)).BeginInit();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoEllipsis = true;
            this.label4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(11, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(599, 41);
            this.label4.TabIndex = 16;
            this.label4.Text = "The folder list below defines the level of protection enforced on ElteTro appli" +
                "cations for the files in a folder. Subfolders are automatically included. By de" +
                "fault, all other folders are Private.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.label1.Location = new System.Drawing.Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(135, 21);
            this.label1.TabIndex = 15;
            this.label1.Text = "ElteTro Privacy";
            // 
            // ilbFolderList
            // 
            this.ilbFolderList.AllowDrop = true;
            this.ilbFolderList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ilbFolderList.Appearance.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ilbFolderList.Appearance.Options.UseFont = true;
            this.ilbFolderList.ItemHeight = 36;
            this.ilbFolderList.Location = new System.Drawing.Point(14, 75);
            this.ilbFolderList.Name = "ilbFolderList";
            this.ilbFolderList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.ilbFolderList.Size = new System.Drawing.Size(606, 259);
            this.ilbFolderList.TabIndex = 14;
            this.ilbFolderList.DragOver += new System.Windows.Forms.DragEventHandler(this.ilbFolderList_DragOver);
            this.ilbFolderList.DragDrop += new System.Windows.Forms.DragEventHandler(this.ilbFolderList_DragDrop);
            this.ilbFolderList.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.ilbFolderList_DrawItem);
            this.ilbFolderList.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.ilbFolderList_GiveFeedback);
            // 
            // PrivateFoldersViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ilbFolderList);
            this.Name = "PrivateFoldersViewControl";
            this.Size = new System.Drawing.Size(632, 347);
            this.Load += new System.EventHandler(this.PrivateFoldersViewControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ilbFolderList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

    }
}
