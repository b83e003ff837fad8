/*
 * Shows the host's application settings in an owner-drawn DevExpress list and lets the user launch
 * or add applications. The Host property must be assigned before the Load event: the setter
 * subscribes to the icon cache, and Load reads the Configuration, sorts its settings, binds the
 * list and subscribes to setting changes. Drawing reads each setting's name, ElteTroEnabled and
 * LowPriviledge flags on every paint, so change events only need to invalidate the list. Dropped
 * executables are added inside one transaction, and Detach removes the event subscriptions made by
 * the Host setter and Load.
 */
#region Using directives

using System;
using System.Drawing;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

using ValroTro.Aom;
using ValroTro.Aom.Events;
using ValroTro.Aom.Generic;
using TransactionManager = ValroTro.Aom.Transactions.Manager;

using ElteTro.Utility;
using ElteTro.Frontend.Common;
#endregion

namespace ElteTro.Frontend.Views
{
    public class ApplicationsViewControl : UserControl, IConsoleViewControl
    {
        /// <summary>
        /// Static images are loaded once per process from embedded resources; this one is drawn in
        /// place of an application icon when the icon cache has none.
        /// </summary>
        private static System.Drawing.Image _dummyAppImage = ResourceHelper.GetManifestImage("ElteTro.Frontend.res.app.png");
        /// <summary>
        /// Badge overlaid on the icon of settings marked LowPriviledge.
        /// </summary>
        private static System.Drawing.Image _lowImage = ResourceHelper.GetManifestImage("ElteTro.Frontend.res.low.png");
        private static System.Drawing.Image _blankImage = ResourceHelper.GetManifestImage("ElteTro.Frontend.res.blank.png");
        /// <summary>
        /// Assigned in Load and null until then, which is why Detach checks it before
        /// unsubscribing.
        /// </summary>
        private Configuration _theConfiguration;
        private IConsoleHost _host;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.ImageListBoxControl ilbApplicationsList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;

        /// <summary>
        /// Parameterless delegate used to post UpdateApplications to the list's UI thread with
        /// BeginInvoke.
        /// </summary>
        public delegate void InvokeDelegate();

        /// <summary>
        /// As an iterator, nothing runs until enumeration starts; the selected items are then
        /// copied into a list in SelectedIndices order before the first one is yielded, so
        /// selection changes made during enumeration do not alter what is returned.
        /// </summary>
        public IEnumerable<object> SelectedItems()
        {
            ArrayList itemsToGet = new ArrayList();
            foreach (int index in ilbApplicationsList.SelectedIndices)
            {
                itemsToGet.Add(ilbApplicationsList.GetItem(index));
            }

            for (int i = 0; i < itemsToGet.Count; i++)
            {
                yield return itemsToGet[i];
            }
        }

        /// <summary>
        /// Host is still null here and must be set before Load, which throws otherwise.
        /// </summary>
        public ApplicationsViewControl()
        {
            _theConfiguration = null;
            _host = null;

            InitializeComponent();
        }

        #region IconLoaded

        /// <summary>
        /// IconLoaded can arrive off the UI thread, so the repaint is then posted asynchronously
        /// with BeginInvoke and the raising thread does not wait for it.
        /// </summary>
        private void IconCache_IconLoaded(object sender, IconLoadedEventArgs e)
        {
            if (ilbApplicationsList.InvokeRequired)
            {
                Thread.Sleep(10);    
                ilbApplicationsList.BeginInvoke(new InvokeDelegate(this.UpdateApplications));
            }
            else
            {
                UpdateApplications();
            }
            
        }

        /// <summary>
        /// Refresh repaints at once and Invalidate queues another paint; each paint runs DrawItem,
        /// which asks the icon cache again and so picks up newly loaded icons.
        /// </summary>
        public void UpdateApplications()
        {
            ilbApplicationsList.Refresh();
            ilbApplicationsList.Invalidate();  
        }
        #endregion

        
        /// <summary>
        /// Order matters: settings are sorted before being bound, so the list shows the sorted
        /// ArrayView, and handlers are attached before the first selection is made. A Host without
        /// a Configuration of this type throws.
        /// </summary>
        private void ApplicationsViewControl_Load(object sender, EventArgs e)
        {
            if (Host == null)
            {
                throw new System.NullReferenceException("View not initialized correctly, Host is null");
            }

            _theConfiguration = Host.Configuration as Configuration;

            if (null == _theConfiguration)
            {
                throw new System.NullReferenceException("Could not obtain Configuration");
            }

            SortApplications(_theConfiguration);

            _theConfiguration.ApplicationSettings.PropertyChanged +=
                new PropertyChangedEventHandler(ApplicationSettings_PropertyChanged);

            _theConfiguration.ApplicationSettings.InternalValidating +=
                new AomObjectBase.onChangeDelegate(ApplicationSettings_InternalValidating);

            // Items are cleared before DataSource is assigned.
            ilbApplicationsList.Items.Clear();
            ilbApplicationsList.DataSource =
                _theConfiguration.ApplicationSettings.ArrayView;
            // DisplayMember names the bound property, although the visible text is painted by
            // DrawItem.
            ilbApplicationsList.DisplayMember = "Name";

            ilbApplicationsList.SelectedIndexChanged += new EventHandler(ilbApplicationsList_SelectedIndexChanged);
            ilbApplicationsList.SelectedIndex = 0;
            // The explicit call guarantees listeners get one SelectionChanged even if setting
            // index 0 raised no change event.
            ilbApplicationsList_SelectedIndexChanged(ilbApplicationsList, EventArgs.Empty);
        }

        /// <summary>
        /// Only insertions are handled: the new setting is looked up in ArrayView and selected, and
        /// listeners are notified.
        /// </summary>
        private void ApplicationSettings_InternalValidating(AomObjectBase sender, AomEventArgsBase eventArgs)
        {
            InsertArgs args = eventArgs as InsertArgs;
            if (args != null)
            {
                ilbApplicationsList.SelectedIndex =
                    _theConfiguration.ApplicationSettings.ArrayView.IndexOf((ApplicationSettings)args.NewData);
                ilbApplicationsList_SelectedIndexChanged(ilbApplicationsList, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reorders the settings collection by Name in place. It does nothing during a rollback or
        /// when there are fewer than two settings. Example with Word, Excel, Paint: the first pass
        /// swaps Excel before Word, then Paint before Word, giving Excel, Paint, Word; the second
        /// pass swaps nothing and the loop ends.
        /// </summary>
        private void SortApplications(Configuration theConfiguration)
        {
            if (theConfiguration.TransactionManager.IsInRollback)
                return;

            if (theConfiguration.ApplicationSettings.Count <= 1)
                return;

            ArrayList appSettings = new ArrayList();

            // The Clear and the re-adds form one transaction.
            theConfiguration.TransactionManager.BeginTransaction();

            // The settings are copied first because Clear empties the collection being read.
            foreach (AomObjectBase appSetting in theConfiguration.ApplicationSettings.ArrayView)
            {
                appSettings.Add(appSetting);
            }

            theConfiguration.ApplicationSettings.Clear();
           
            bool done = false;
            bool swapped = false;

            while (!done)
            {
                swapped = false;
                for (int i = 0; i < appSettings.Count - 1; i++)
                {
                    ApplicationSettings setting = (ApplicationSettings)appSettings[i];
                    ApplicationSettings next = (ApplicationSettings)appSettings[i + 1];

                    // Only a strictly smaller name causes a swap, so equal names keep their
                    // relative order.
                    if (next.Name.CompareTo(setting.Name) < 0)
                    {
                        appSettings[i] = next;
                        appSettings[i+1] = setting;
                        swapped = true;
                    }
                }

                if (!swapped)
                {
                    done = true;
                }
            }

            for (int i = 0; i < appSettings.Count; i++)
            {
                ApplicationSettings setting = (ApplicationSettings)(appSettings[i]);
                // Settings are re-added through ArrayView.Add in sorted order.
                theConfiguration.ApplicationSettings.ArrayView.Add(setting);
            }

            theConfiguration.TransactionManager.Commit();
            // Drops the history entry just committed so the sort is not offered as an undo step,
            // then lets the host refresh its undo state.
            theConfiguration.TransactionManager.TransactionHistory.RemoveAt(theConfiguration.TransactionManager.TransactionHistory.Count - 1);
            Host.UpdateUndoStatus();
        }

        /// <summary>
        /// Any property change just repaints, since DrawItem reads the current values each time.
        /// </summary>
        private void ApplicationSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ilbApplicationsList.Invalidate();            
        }

        private void ilbApplicationsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            FireSelectionChanged();
        }

        /// <summary>
        /// With no subscribers the event is null and nothing is raised.
        /// </summary>
        private void FireSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Launches the first known file of the selected setting. Enabled settings go through
        /// Host.Application.Runtime.LaunchProcess with the LowPriviledge flag, and a null result is
        /// turned into AomApplicationException and reported as a connection error; disabled
        /// settings are started directly with Process.Start. Other exceptions are not caught here.
        /// </summary>
        private void ilbApplicationsList_DoubleClick(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            ApplicationSettings appSetting = (ApplicationSettings)ilbApplicationsList.SelectedItem;

            try
            {
                if (appSetting != null)
                {
                    Application theApplication = Host.Application;
                    if (theApplication != null)
                    {
                        // Requires the setting to have at least one known file.
                        FileIdentity Identity = (FileIdentity)appSetting.Identity.KnownFiles[0];
                        if (appSetting.ElteTroEnabled)
                        {
                            if (null == theApplication.Runtime.LaunchProcess(Identity.Path, appSetting.LowPriviledge))
                            {
                                throw new AomApplicationException();
                            }
                        }
                        else
                        {
                            System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(Identity.Path);
                            using (System.Diagnostics.Process.Start(info)) { }
                        }
                    }
                }
            }
            catch (AomApplicationException )
            {
                Host.DisplayNoConnectionError();
            }


            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Item layout: the icon is drawn 2 px in from the corner, the name starts 38 px from the
        /// left edge (36 plus Padding), and the low-privilege badge sits 18 px right and down.
        /// Items of disabled settings get greyscale images and grey text instead of black.
        /// </summary>
        private void ilbApplicationsList_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
        {
            const int Padding = 2;

            // Marks the item handled so the list's default drawing is skipped.
            e.Handled = true;

            ApplicationSettings setting = (ApplicationSettings)ilbApplicationsList.GetItem(e.Index);
            // A missing item returns before anything, background included, is painted.
            if (setting == null)
                return;

            string name = setting.Name;
            bool appInElteTro = setting.ElteTroEnabled;

            Rectangle namerect = new Rectangle(e.Bounds.Left + 36 + Padding, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
            Rectangle rectangle = new Rectangle(e.Bounds.Left, e.Bounds.Top + 1, e.Bounds.Width, e.Bounds.Height - 2);
            
            ListItemPainter painter = new ListItemPainter();
            ItemPaintInfo info = new ItemPaintInfo(e.State, e.Graphics, e.Bounds);

            painter.PaintBackground(info);

            FileIdentity fileId = (FileIdentity)setting.Identity.KnownFiles[0];
            // When the cache has no icon yet the placeholder image is drawn; the list is repainted
            // once the cache raises IconLoaded.
            Icon icon = Host.IconCache.GetIcon(fileId.Path);

            int imageX = e.Bounds.X + Padding;
            int imageY = e.Bounds.Y + Padding;
            
            if (icon != null)
            {
                // The bitmap is created on every paint and disposed right after drawing.
                using (Bitmap bm = icon.ToBitmap())
                {
                    if (!appInElteTro)
                    {
                        GraphicsHelpers.DrawGrayscaledImage(e.Graphics, bm, imageX, imageY);
                    }
                    else
                    {
                        e.Graphics.DrawImage(bm, imageX, imageY);
                    }
                }
            }
            else
            {
                if (!appInElteTro)
                {
                    GraphicsHelpers.DrawGrayscaledImage(e.Graphics, _dummyAppImage, imageX, imageY);
                }
                else
                {
                    e.Graphics.DrawImage(_dummyAppImage, imageX, imageY);
                }
            }

            // The name uses the appearance font's family and size in regular style.
            using (Font nameFont = new Font(e.Appearance.Font.Name, e.Appearance.Font.Size, FontStyle.Regular))
            using (SolidBrush nameBrush = new SolidBrush(appInElteTro ? Color.Black : Color.FromArgb(120,120,120)))
            {
                e.Cache.DrawString(name,
                    nameFont,
                    nameBrush,
                    namerect,
                    e.Appearance.GetStringFormat());
            }
            
            // The badge is drawn after the icon so it overlays it.
            if (setting.LowPriviledge)
            {
                if (!appInElteTro)
                {
                    GraphicsHelpers.DrawGrayscaledImage(e.Graphics, _lowImage, (e.Bounds.X + Padding + 16), (e.Bounds.Y + Padding + 16));
                }
                else
                {
                    e.Graphics.DrawImage(_lowImage, (e.Bounds.X + Padding + 16), (e.Bounds.Y + Padding + 16));
                }
            }

            e.Handled = true;
        }
        
        /// <summary>
        /// The Host object provided by the Configuration/Management Console
        /// </summary>
        public IConsoleHost Host
        {
            get
            {
                return _host;
            }

            // The assigned host must have a non-null IconCache, which is subscribed to here on
            // every assignment; Detach removes it.
            set
            {
                _host = value;
                Host.IconCache.IconLoaded +=
                    new EventHandler<IconLoadedEventArgs>(this.IconCache_IconLoaded);
            }
        }

        public object SelectedItem
        {
            get 
            {
                return ilbApplicationsList.SelectedItem;
            }
        }
        
        #region Event IConsoleViewControl.SelectionChanged

        /// <summary>
        /// Raised on list selection changes, on insertions and once at Load.
        /// </summary>
        public event System.EventHandler<System.EventArgs> SelectionChanged;

        #endregion               
                

        /// <summary>
        /// Accepts only file-drop data. A path counts as an executable when its lowercased form
        /// contains ".exe" anywhere, not just at the end. Each file becomes a setting named by its
        /// version FileDescription, or by its path when that is null or empty.
        /// </summary>
        private void ilbApplicationsList_DragDrop(object sender, DragEventArgs e)
        {
            DataFormats.Format Format = DataFormats.GetFormat(DataFormats.FileDrop);
            if (e.Data.GetDataPresent(Format.Name))
            {
                string[] sFileList = (string[])e.Data.GetData(Format.Name);
                
                if (sFileList.Length > 0)
                {
                    Configuration theConfiguration = (Configuration)Host.Configuration;
                    try
                    {
                        // All files form one transaction, so the drop is a single undo step; any
                        // exception, such as version lookup on an unreadable file, rolls back
                        // every file of the drop and returns silently.
                        theConfiguration.TransactionManager.BeginTransaction();

                        foreach (string sFile in sFileList)
                        {
                            string lowerFile = sFile.ToLower();
                            if (lowerFile.Contains(".exe"))
                            {
                                ApplicationSettings newSetting = ApplicationSettings.ManufactureInstance();
                                newSetting.Name = sFile;

                                FileIdentity fi = FileIdentity.ManufactureInstance();
                                fi.Path = sFile;

                                newSetting.Identity.KnownFiles.Add(fi);

                                System.Diagnostics.FileVersionInfo fileInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(fi.Path);
                                if (fileInfo.FileDescription == null
                                    || fileInfo.FileDescription == string.Empty)
                                {
                                    newSetting.Name = fi.Path;
                                }
                                else
                                {
                                    newSetting.Name = fileInfo.FileDescription;
                                }

                                theConfiguration.ApplicationSettings.Add(newSetting);
                            }
                        }

                        theConfiguration.TransactionManager.Commit();

                        // The host is told about the change only after a successful commit.
                        Host.UpdateConfiguration();
                    }
                    catch (Exception)
                    {
                        theConfiguration.TransactionManager.Rollback();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the cursor effect from the modifier keys (4 Shift, 8 Ctrl, 32 Alt) and the
        /// effects the source allows, checked in order: Ctrl+Alt or Alt with Link allowed gives
        /// Link, Shift gives Move, Ctrl gives Copy, otherwise Move if allowed, else None. The drop
        /// handler adds files whatever effect is chosen.
        /// </summary>
        private void ilbApplicationsList_DragOver(object sender, DragEventArgs e)
        {
            DataFormats.Format Format = DataFormats.GetFormat(DataFormats.FileDrop);

            if (!e.Data.GetDataPresent(Format.Name))
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                // Control and Alt keys and AllowLink has been specified. Set to link.
                if ((e.KeyState & (8 + 32)) == (8 + 32) &&
                    (e.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)
                {
                    e.Effect = DragDropEffects.Link;
                }
                // Alt key and AllowLink has been specified. Set to link.
                else if ((e.KeyState & 32) == 32 &&
                    (e.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)
                {
                    e.Effect = DragDropEffects.Link;
                }
                // Shift key and AllowMove has been specified. Set to move.
                else if ((e.KeyState & 4) == 4 &&
                    (e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                {
                    e.Effect = DragDropEffects.Move;
                }
                // Control key and AllowCopy has been specified. Set to copy.
                else if ((e.KeyState & 8) == 8 &&
                    (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                {
                    e.Effect = DragDropEffects.Copy;
                }
                // Default: If move is specified, default to that.
                else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }


        /// <summary>
        /// Removes the handlers subscribed in the Host setter and Load; fresh delegates work for
        /// removal because delegates are equal when target and method match. The configuration
        /// handlers are skipped if Load never ran.
        /// </summary>
        public void Detach()
        {
            if (Host != null && Host.IconCache != null)
            {
                Host.IconCache.IconLoaded -=
                    new EventHandler<IconLoadedEventArgs>(this.IconCache_IconLoaded);
            }
            
            if (null != _theConfiguration)
            {
                _theConfiguration.ApplicationSettings.PropertyChanged -=
                    new PropertyChangedEventHandler(ApplicationSettings_PropertyChanged);

                _theConfiguration.ApplicationSettings.InternalValidating -=
                    new AomObjectBase.onChangeDelegate(ApplicationSettings_InternalValidating);
            }   
        }

        /// <summary>
        /// Disposes only designer components; event subscriptions are removed only by Detach.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The 36 px ItemHeight matches the layout in DrawItem, AllowDrop enables the drag
        /// handlers, and MultiExtended selection is what SelectedItems reads.
        /// </summary>
        private void InitializeComponent()
        {
            this.ilbApplicationsList = new DevExpress.XtraEditors.ImageListBoxControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ilbApplicationsList)).BeginInit();
            this.SuspendLayout();
            // 
            // ilbApplicationsList
            // 
            this.ilbApplicationsList.AllowDrop = true;
            this.ilbApplicationsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ilbApplicationsList.Appearance.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ilbApplicationsList.Appearance.Options.UseFont = true;
            this.ilbApplicationsList.ItemHeight = 36;
            this.ilbApplicationsList.Location = new System.Drawing.Point(13, 75);
            this.ilbApplicationsList.Name = "ilbApplicationsList";
            this.ilbApplicationsList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.ilbApplicationsList.Size = new System.Drawing.Size(606, 259);
            this.ilbApplicationsList.TabIndex = 0;
            this.ilbApplicationsList.DoubleClick += new System.EventHandler(this.ilbApplicationsList_DoubleClick);
            this.ilbApplicationsList.DragOver += new System.Windows.Forms.DragEventHandler(this.ilbApplicationsList_DragOver);
            this.ilbApplicationsList.DragDrop += new System.Windows.Forms.DragEventHandler(this.ilbApplicationsList_DragDrop);
            this.ilbApplicationsList.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.ilbApplicationsList_DrawItem);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.label1.Location = new System.Drawing.Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(170, 21);
            this.label1.TabIndex = 2;
            this.label1.Text = "ElteTro Applications";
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
            this.label4.TabIndex = 13;
            this.label4.Text = "The list below defines which applications will automatically run in ElteTro. To add new applications click Add.";
            // 
            // ApplicationsViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ilbApplicationsList);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "ApplicationsViewControl";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(632, 347);
            this.Load += new System.EventHandler(this.ApplicationsViewControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ilbApplicationsList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
   }
}
