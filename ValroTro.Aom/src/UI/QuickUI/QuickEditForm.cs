/*
 * Loads the application class found by reflection in a supplied assembly and builds a tree of its
 * consumer and provider branches. The user edits the selected object through a property grid, an
 * element grid and a tab that invokes schema methods. The Load handler creates the application,
 * hooks the consumer transaction managers and builds the tree. Each tree node's Tag holds a
 * TagRecord that pairs the model object with its node type, and every handler reaches the model
 * through it. Tree selection decides which panel shows, which element columns are generated and
 * which methods are listed. Collection ListChanged events rebuild subtrees, while connect,
 * disconnect, download, upload and undo go through the live application and the transaction
 * managers.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ValroTro.Aom;
using ValroTro.Aom.BranchManagement;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;
using ValroTro.Aom.Tasks;
using ValroTro.Aom.Transactions;
using ValroTro.Aom.UI.Binding.Forms;
using ComboBox = System.Windows.Forms.ComboBox;

namespace ValroTro.Aom.UI.QuickUI
{
    /// <summary>
    /// Editor window for one application instance; all state lives in the public fields below and
    /// in the TagRecords attached to tree nodes, so the form can be driven or inspected from
    /// outside after construction.
    /// </summary>
    public class QuickEditForm : Form
    {
        /// <summary>
        /// Container for components that need explicit disposal; the consumer context menu is
        /// created with it, so Dispose releases the menu along with it.
        /// </summary>
        private IContainer components = null;

        #region Exposed Variables
        /// <summary>
        /// Set once in Load from SetupTreeViewForApplication; this is the instance whose Branches
        /// feed the tree and whose consumer transaction managers are hooked for business-logic and
        /// change events.
        /// </summary>
        public ValroTro.Aom.BranchManagement.Application ManagedApplication;
        /// <summary>
        /// Same object as ManagedApplication, reached through an 'as' cast; Load subscribes to its
        /// ConnectionStateChanged without a null check, and the connection page and Connect button
        /// read it for propagation support and connecting.
        /// </summary>
        public ValroTro.Aom.BranchManagement.LiveApplication LiveManagedApplication;
        public System.Reflection.Assembly AutomationAssembly;
        /// <summary>
        /// Changed only by the connection-state callback, never by the Connect or Disconnect
        /// buttons directly; the context menu, download, upload and RefreshConnectionPage all read
        /// it.
        /// </summary>
        public bool IsConnected = false;
        /// <summary>
        /// Holds the manager returned by Connect until Disconnect is clicked; download and upload
        /// return early while it is null.
        /// </summary>
        public ValroTro.Aom.BranchManagement.ILiveConnectionManager ConnectionManager = null;
        /// <summary>
        /// Created in the constructor so mgr_Changing always has a target to append to; the
        /// ToggleDebug button only flips its visibility.
        /// </summary>
        public QuickDebugForm DebugForm;
        #endregion


        #region Form Contents
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private SplitContainer splitContainer1;
        private TreeView DataStructureTreeView;
        private TabControl InstanceInformation;
        private TabPage tabPage1;
        private TabPage TabPageElements;
        private PropertyGrid PropertiesGridView;
        private SplitContainer splitContainer2;
        private DataGridView DataGridViewElements;
        private PropertyGrid PropertyGridElement;
        private TabControl ConnectionInformation;
        private TabPage ConnectionPage;
        private GroupBox ConnectionParametersBox;
        private Panel panel1;
        private TextBox textBoxMachineName;
        private RadioButton radioButtonConnectRemote;
        private RadioButton radioButtonWorkLocally;
        private ComboBox comboBoxSyncMode;
        private Label labelSynchronizationMode;
        private RadioButton radioButtonConnectLocal;
        private Button buttonDisconnect;
        private Button buttonConnect;
        private ToolStripContainer toolStripContainer1;
        private Label labelAddElement;
        private Button buttonAddElement;
        private Label labelPropagationMode;
        private ComboBox comboBoxPropagationMode;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripConnected;
        private ListBox listBoxBusinessRuleViolations;
        private ContextMenuStrip ConsumerContextMenu;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem importXmlToolStripMenuItem;
        private ToolStripMenuItem exportXmlToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem downloadToolStripMenuItem;
        private ToolStripMenuItem uploadToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem viewXmlWindowToolStripMenuItem;
        private System.Windows.Forms.Button buttonUndo;
        private System.Windows.Forms.Button buttonToggleDebug;
        private TabPage tabPageTasks;
        private ComboBox comboBoxMethods;
        private Label label1;
        private DataGridView dataGridViewParameters;
        private Label labelParameters;
        private Label labelCellEdit;
        private Button buttonInvoke;
        private Button buttonInvokeNoDialog;
        #endregion
        /// <summary>
        /// Disposes the component container only on an explicit dispose; child controls are
        /// released by the base Form implementation.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates every control, sets layout and wires most event handlers. Layout is suspended
        /// while children are added and resumed at the end, so positions are computed once. The
        /// three connection radio buttons share RefreshConnectionPage. The element grid's DataError
        /// and SelectionChanged handlers are not wired here but in QuickEditForm_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listBoxBusinessRuleViolations = new System.Windows.Forms.ListBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.DataStructureTreeView = new System.Windows.Forms.TreeView();
            this.ConsumerContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.importXmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportXmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.downloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.viewXmlWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ConnectionInformation = new System.Windows.Forms.TabControl();
            this.ConnectionPage = new System.Windows.Forms.TabPage();
            this.ConnectionParametersBox = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxPropagationMode = new System.Windows.Forms.ComboBox();
            this.labelPropagationMode = new System.Windows.Forms.Label();
            this.buttonDisconnect = new System.Windows.Forms.Button();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.labelSynchronizationMode = new System.Windows.Forms.Label();
            this.radioButtonConnectLocal = new System.Windows.Forms.RadioButton();
            this.comboBoxSyncMode = new System.Windows.Forms.ComboBox();
            this.textBoxMachineName = new System.Windows.Forms.TextBox();
            this.radioButtonConnectRemote = new System.Windows.Forms.RadioButton();
            this.radioButtonWorkLocally = new System.Windows.Forms.RadioButton();
            this.InstanceInformation = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.PropertiesGridView = new System.Windows.Forms.PropertyGrid();
            this.TabPageElements = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.labelAddElement = new System.Windows.Forms.Label();
            this.buttonAddElement = new System.Windows.Forms.Button();
            this.DataGridViewElements = new System.Windows.Forms.DataGridView();
            this.PropertyGridElement = new System.Windows.Forms.PropertyGrid();
            this.tabPageTasks = new System.Windows.Forms.TabPage();
            this.buttonInvokeNoDialog = new System.Windows.Forms.Button();
            this.buttonInvoke = new System.Windows.Forms.Button();
            this.labelCellEdit = new System.Windows.Forms.Label();
            this.dataGridViewParameters = new System.Windows.Forms.DataGridView();
            this.labelParameters = new System.Windows.Forms.Label();
            this.comboBoxMethods = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.buttonToggleDebug = new System.Windows.Forms.Button();
            this.buttonUndo = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripConnected = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.ConsumerContextMenu.SuspendLayout();
            this.ConnectionInformation.SuspendLayout();
            this.ConnectionPage.SuspendLayout();
            this.ConnectionParametersBox.SuspendLayout();
            this.panel1.SuspendLayout();
            this.InstanceInformation.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.TabPageElements.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewElements)).BeginInit();
            this.tabPageTasks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewParameters)).BeginInit();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right);
            this.groupBox1.Controls.Add(this.listBoxBusinessRuleViolations);
            this.groupBox1.Location = new System.Drawing.Point(9, 422);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(767, 75);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Business Rule Violations";
            // 
            // listBoxBusinessRuleViolations
            // 
            this.listBoxBusinessRuleViolations.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right);
            this.listBoxBusinessRuleViolations.FormattingEnabled = true;
            this.listBoxBusinessRuleViolations.Location = new System.Drawing.Point(13, 21);
            this.listBoxBusinessRuleViolations.Name = "listBoxBusinessRuleViolations";
            this.listBoxBusinessRuleViolations.Size = new System.Drawing.Size(740, 43);
            this.listBoxBusinessRuleViolations.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right);
            this.groupBox2.Controls.Add(this.splitContainer1);
            this.groupBox2.Location = new System.Drawing.Point(10, 28);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(766, 416);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Configuration";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 16);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.DataStructureTreeView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.ConnectionInformation);
            this.splitContainer1.Panel2.Controls.Add(this.InstanceInformation);
            this.splitContainer1.Size = new System.Drawing.Size(760, 397);
            this.splitContainer1.SplitterDistance = 251;
            this.splitContainer1.TabIndex = 0;
            // 
            // DataStructureTreeView
            // 
            this.DataStructureTreeView.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right);
            this.DataStructureTreeView.ContextMenuStrip = this.ConsumerContextMenu;
            this.DataStructureTreeView.Location = new System.Drawing.Point(5, 3);
            this.DataStructureTreeView.Name = "DataStructureTreeView";
            this.DataStructureTreeView.Size = new System.Drawing.Size(242, 391);
            this.DataStructureTreeView.TabIndex = 0;
            this.DataStructureTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.DataStructureTreeView_AfterSelect);
            this.DataStructureTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DataStructureTreeView_MouseDown);
            // 
            // ConsumerContextMenu
            // 
            this.ConsumerContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.copyToolStripMenuItem,
                    this.pasteToolStripMenuItem,
                    this.toolStripSeparator1,
                    this.importXmlToolStripMenuItem,
                    this.exportXmlToolStripMenuItem,
                    this.toolStripSeparator2,
                    this.downloadToolStripMenuItem,
                    this.uploadToolStripMenuItem,
                    this.toolStripSeparator3,
                    this.viewXmlWindowToolStripMenuItem});
            this.ConsumerContextMenu.Name = "ConsumerContextMenu";
            this.ConsumerContextMenu.Size = new System.Drawing.Size(203, 176);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(199, 6);
            // 
            // importXmlToolStripMenuItem
            // 
            this.importXmlToolStripMenuItem.Name = "importXmlToolStripMenuItem";
            this.importXmlToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.importXmlToolStripMenuItem.Text = "Import Xml...";
            this.importXmlToolStripMenuItem.Click += new System.EventHandler(this.importXmlToolStripMenuItem_Click);
            // 
            // exportXmlToolStripMenuItem
            // 
            this.exportXmlToolStripMenuItem.Name = "exportXmlToolStripMenuItem";
            this.exportXmlToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.exportXmlToolStripMenuItem.Text = "Export Xml...";
            this.exportXmlToolStripMenuItem.Click += new System.EventHandler(this.exportXmlToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(199, 6);
            // 
            // downloadToolStripMenuItem
            // 
            this.downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
            this.downloadToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.downloadToolStripMenuItem.Text = "Download";
            this.downloadToolStripMenuItem.Click += new System.EventHandler(this.downloadToolStripMenuItem_Click);
            // 
            // uploadToolStripMenuItem
            // 
            this.uploadToolStripMenuItem.Name = "uploadToolStripMenuItem";
            this.uploadToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.uploadToolStripMenuItem.Text = "Upload";
            this.uploadToolStripMenuItem.Click += new System.EventHandler(this.uploadToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(199, 6);
            // 
            // viewXmlWindowToolStripMenuItem
            // 
            this.viewXmlWindowToolStripMenuItem.Name = "viewXmlWindowToolStripMenuItem";
            this.viewXmlWindowToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.viewXmlWindowToolStripMenuItem.Text = "Toggle Xml Window View";
            this.viewXmlWindowToolStripMenuItem.Click += new System.EventHandler(this.viewXmlWindowToolStripMenuItem_Click);
            // 
            // ConnectionInformation
            // 
            this.ConnectionInformation.Controls.Add(this.ConnectionPage);
            this.ConnectionInformation.Dock = DockStyle.Fill;
            this.ConnectionInformation.Location = new System.Drawing.Point(0, 290);
            this.ConnectionInformation.Name = "ConnectionInformation";
            this.ConnectionInformation.SelectedIndex = 0;
            this.ConnectionInformation.Size = new System.Drawing.Size(505, 107);
            this.ConnectionInformation.TabIndex = 1;
            // 
            // ConnectionPage
            // 
            this.ConnectionPage.Controls.Add(this.ConnectionParametersBox);
            this.ConnectionPage.Location = new System.Drawing.Point(4, 22);
            this.ConnectionPage.Name = "ConnectionPage";
            this.ConnectionPage.Padding = new System.Windows.Forms.Padding(3);
            this.ConnectionPage.Size = new System.Drawing.Size(497, 81);
            this.ConnectionPage.TabIndex = 1;
            this.ConnectionPage.Text = "Connection";
            this.ConnectionPage.UseVisualStyleBackColor = true;
            // 
            // ConnectionParametersBox
            // 
            this.ConnectionParametersBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right);
            this.ConnectionParametersBox.Controls.Add(this.panel1);
            this.ConnectionParametersBox.Location = new System.Drawing.Point(3, 3);
            this.ConnectionParametersBox.Name = "ConnectionParametersBox";
            this.ConnectionParametersBox.Size = new System.Drawing.Size(493, 180);
            this.ConnectionParametersBox.TabIndex = 0;
            this.ConnectionParametersBox.TabStop = false;
            this.ConnectionParametersBox.Text = "Parameters";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBoxPropagationMode);
            this.panel1.Controls.Add(this.labelPropagationMode);
            this.panel1.Controls.Add(this.buttonDisconnect);
            this.panel1.Controls.Add(this.buttonConnect);
            this.panel1.Controls.Add(this.labelSynchronizationMode);
            this.panel1.Controls.Add(this.radioButtonConnectLocal);
            this.panel1.Controls.Add(this.comboBoxSyncMode);
            this.panel1.Controls.Add(this.textBoxMachineName);
            this.panel1.Controls.Add(this.radioButtonConnectRemote);
            this.panel1.Controls.Add(this.radioButtonWorkLocally);
            this.panel1.Location = new System.Drawing.Point(6, 19);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(481, 139);
            this.panel1.TabIndex = 0;
            // 
            // comboBoxPropagationMode
            // 
            this.comboBoxPropagationMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPropagationMode.FormattingEnabled = true;
            this.comboBoxPropagationMode.Items.AddRange(new object[] {
                    "Automatic",
                    "Manual"});
            this.comboBoxPropagationMode.Location = new System.Drawing.Point(151, 110);
            this.comboBoxPropagationMode.Name = "comboBoxPropagationMode";
            this.comboBoxPropagationMode.Size = new System.Drawing.Size(141, 21);
            this.comboBoxPropagationMode.TabIndex = 9;
            // 
            // labelPropagationMode
            // 
            this.labelPropagationMode.AutoSize = true;
            this.labelPropagationMode.Location = new System.Drawing.Point(30, 112);
            this.labelPropagationMode.Name = "labelPropagationMode";
            this.labelPropagationMode.Size = new System.Drawing.Size(97, 13);
            this.labelPropagationMode.TabIndex = 8;
            this.labelPropagationMode.Text = "Propagation Mode:";
            // 
            // buttonDisconnect
            // 
            this.buttonDisconnect.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonDisconnect.Location = new System.Drawing.Point(363, 53);
            this.buttonDisconnect.Name = "buttonDisconnect";
            this.buttonDisconnect.Size = new System.Drawing.Size(102, 37);
            this.buttonDisconnect.TabIndex = 7;
            this.buttonDisconnect.Text = "Disconnect";
            this.buttonDisconnect.UseVisualStyleBackColor = true;
            this.buttonDisconnect.Click += new System.EventHandler(this.buttonDisconnect_Click);
            // 
            // buttonConnect
            // 
            this.buttonConnect.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonConnect.Location = new System.Drawing.Point(363, 10);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(102, 37);
            this.buttonConnect.TabIndex = 6;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // labelSynchronizationMode
            // 
            this.labelSynchronizationMode.AutoSize = true;
            this.labelSynchronizationMode.Location = new System.Drawing.Point(28, 85);
            this.labelSynchronizationMode.Name = "labelSynchronizationMode";
            this.labelSynchronizationMode.Size = new System.Drawing.Size(115, 13);
            this.labelSynchronizationMode.TabIndex = 5;
            this.labelSynchronizationMode.Text = "Synchronization Mode:";
            // 
            // radioButtonConnectLocal
            // 
            this.radioButtonConnectLocal.AutoSize = true;
            this.radioButtonConnectLocal.Checked = true;
            this.radioButtonConnectLocal.Location = new System.Drawing.Point(14, 33);
            this.radioButtonConnectLocal.Name = "radioButtonConnectLocal";
            this.radioButtonConnectLocal.Size = new System.Drawing.Size(141, 17);
            this.radioButtonConnectLocal.TabIndex = 4;
            this.radioButtonConnectLocal.TabStop = true;
            this.radioButtonConnectLocal.Text = "Connect To Local Agent";
            this.radioButtonConnectLocal.UseVisualStyleBackColor = true;
            this.radioButtonConnectLocal.CheckedChanged += new System.EventHandler(this.RefreshConnectionPage);
            // 
            // comboBoxSyncMode
            // 
            this.comboBoxSyncMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSyncMode.FormattingEnabled = true;
            this.comboBoxSyncMode.Items.AddRange(new object[] {
                    "Download",
                    "Upload",
                    "None"});
            this.comboBoxSyncMode.Location = new System.Drawing.Point(149, 82);
            this.comboBoxSyncMode.Name = "comboBoxSyncMode";
            this.comboBoxSyncMode.Size = new System.Drawing.Size(144, 21);
            this.comboBoxSyncMode.TabIndex = 3;
            // 
            // textBoxMachineName
            // 
            this.textBoxMachineName.Location = new System.Drawing.Point(149, 56);
            this.textBoxMachineName.Name = "textBoxMachineName";
            this.textBoxMachineName.Size = new System.Drawing.Size(144, 20);
            this.textBoxMachineName.TabIndex = 2;
            // 
            // radioButtonConnectRemote
            // 
            this.radioButtonConnectRemote.AutoSize = true;
            this.radioButtonConnectRemote.Location = new System.Drawing.Point(14, 56);
            this.radioButtonConnectRemote.Name = "radioButtonConnectRemote";
            this.radioButtonConnectRemote.Size = new System.Drawing.Size(129, 17);
            this.radioButtonConnectRemote.TabIndex = 1;
            this.radioButtonConnectRemote.Text = "Connect To Agent On";
            this.radioButtonConnectRemote.UseVisualStyleBackColor = true;
            this.radioButtonConnectRemote.CheckedChanged += new System.EventHandler(this.RefreshConnectionPage);
            // 
            // radioButtonWorkLocally
            // 
            this.radioButtonWorkLocally.AutoSize = true;
            this.radioButtonWorkLocally.Location = new System.Drawing.Point(14, 10);
            this.radioButtonWorkLocally.Name = "radioButtonWorkLocally";
            this.radioButtonWorkLocally.Size = new System.Drawing.Size(87, 17);
            this.radioButtonWorkLocally.TabIndex = 0;
            this.radioButtonWorkLocally.Text = "Work Locally";
            this.radioButtonWorkLocally.UseVisualStyleBackColor = true;
            this.radioButtonWorkLocally.CheckedChanged += new System.EventHandler(this.RefreshConnectionPage);
            // 
            // InstanceInformation
            // 
            this.InstanceInformation.Controls.Add(this.tabPage1);
            this.InstanceInformation.Controls.Add(this.TabPageElements);
            this.InstanceInformation.Controls.Add(this.tabPageTasks);
            this.InstanceInformation.Dock = DockStyle.Top;
            this.InstanceInformation.Location = new System.Drawing.Point(0, 0);
            this.InstanceInformation.Name = "InstanceInformation";
            this.InstanceInformation.SelectedIndex = 0;
            this.InstanceInformation.Size = new System.Drawing.Size(505, 290);
            this.InstanceInformation.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.PropertiesGridView);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(497, 264);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Properties";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // PropertiesGridView
            // 
            this.PropertiesGridView.Dock = DockStyle.Fill;
            this.PropertiesGridView.Location = new System.Drawing.Point(3, 3);
            this.PropertiesGridView.Name = "PropertiesGridView";
            this.PropertiesGridView.Size = new System.Drawing.Size(491, 258);
            this.PropertiesGridView.TabIndex = 0;
            this.PropertiesGridView.ToolbarVisible = false;
            // 
            // TabPageElements
            // 
            this.TabPageElements.Controls.Add(this.splitContainer2);
            this.TabPageElements.Location = new System.Drawing.Point(4, 22);
            this.TabPageElements.Name = "TabPageElements";
            this.TabPageElements.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageElements.Size = new System.Drawing.Size(497, 264);
            this.TabPageElements.TabIndex = 1;
            this.TabPageElements.Text = "Elements";
            this.TabPageElements.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.labelAddElement);
            this.splitContainer2.Panel1.Controls.Add(this.buttonAddElement);
            this.splitContainer2.Panel1.Controls.Add(this.DataGridViewElements);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.PropertyGridElement);
            this.splitContainer2.Size = new System.Drawing.Size(491, 258);
            this.splitContainer2.SplitterDistance = 161;
            this.splitContainer2.TabIndex = 0;
            // 
            // labelAddElement
            // 
            this.labelAddElement.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right);
            this.labelAddElement.AutoSize = true;
            this.labelAddElement.Location = new System.Drawing.Point(123, 137);
            this.labelAddElement.Name = "labelAddElement";
            this.labelAddElement.Size = new System.Drawing.Size(31, 13);
            this.labelAddElement.TabIndex = 2;
            this.labelAddElement.Text = "(etc.)";
            // 
            // buttonAddElement
            // 
            this.buttonAddElement.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonAddElement.Location = new System.Drawing.Point(3, 135);
            this.buttonAddElement.Name = "buttonAddElement";
            this.buttonAddElement.Size = new System.Drawing.Size(114, 24);
            this.buttonAddElement.TabIndex = 1;
            this.buttonAddElement.Text = "Add";
            this.buttonAddElement.UseVisualStyleBackColor = true;
            this.buttonAddElement.Click += new System.EventHandler(this.buttonAddElement_Click);
            // 
            // DataGridViewElements
            // 
            this.DataGridViewElements.AllowUserToAddRows = false;
            this.DataGridViewElements.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.DataGridViewElements.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridViewElements.Location = new System.Drawing.Point(0, 0);
            this.DataGridViewElements.Name = "DataGridViewElements";
            this.DataGridViewElements.Size = new System.Drawing.Size(491, 129);
            this.DataGridViewElements.TabIndex = 0;
            // 
            // PropertyGridElement
            // 
            this.PropertyGridElement.Dock = DockStyle.Fill;
            this.PropertyGridElement.Location = new System.Drawing.Point(0, 0);
            this.PropertyGridElement.Name = "PropertyGridElement";
            this.PropertyGridElement.Size = new System.Drawing.Size(491, 93);
            this.PropertyGridElement.TabIndex = 0;
            this.PropertyGridElement.ToolbarVisible = false;
            // 
            // tabPageTasks
            // 
            this.tabPageTasks.Controls.Add(this.buttonInvokeNoDialog);
            this.tabPageTasks.Controls.Add(this.buttonInvoke);
            this.tabPageTasks.Controls.Add(this.labelCellEdit);
            this.tabPageTasks.Controls.Add(this.dataGridViewParameters);
            this.tabPageTasks.Controls.Add(this.labelParameters);
            this.tabPageTasks.Controls.Add(this.comboBoxMethods);
            this.tabPageTasks.Controls.Add(this.label1);
            this.tabPageTasks.Location = new System.Drawing.Point(4, 22);
            this.tabPageTasks.Name = "tabPageTasks";
            this.tabPageTasks.Size = new System.Drawing.Size(497, 264);
            this.tabPageTasks.TabIndex = 2;
            this.tabPageTasks.Text = "Methods";
            this.tabPageTasks.UseVisualStyleBackColor = true;
            // 
            // buttonInvokeNoDialog
            // 
            this.buttonInvokeNoDialog.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonInvokeNoDialog.Location = new System.Drawing.Point(178, 218);
            this.buttonInvokeNoDialog.Name = "buttonInvokeNoDialog";
            this.buttonInvokeNoDialog.Size = new System.Drawing.Size(163, 30);
            this.buttonInvokeNoDialog.TabIndex = 6;
            this.buttonInvokeNoDialog.Text = "Invoke (Without Dialog)";
            this.buttonInvokeNoDialog.UseVisualStyleBackColor = true;
            this.buttonInvokeNoDialog.Click += new System.EventHandler(this.buttonInvokeNoDialog_Click);
            // 
            // buttonInvoke
            // 
            this.buttonInvoke.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonInvoke.Location = new System.Drawing.Point(23, 216);
            this.buttonInvoke.Name = "buttonInvoke";
            this.buttonInvoke.Size = new System.Drawing.Size(141, 34);
            this.buttonInvoke.TabIndex = 5;
            this.buttonInvoke.Text = "Invoke (With Dialog)";
            this.buttonInvoke.UseVisualStyleBackColor = true;
            this.buttonInvoke.Click += new System.EventHandler(this.buttonInvoke_Click);
            // 
            // labelCellEdit
            // 
            this.labelCellEdit.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.labelCellEdit.AutoSize = true;
            this.labelCellEdit.Location = new System.Drawing.Point(20, 164);
            this.labelCellEdit.Name = "labelCellEdit";
            this.labelCellEdit.Size = new System.Drawing.Size(0, 13);
            this.labelCellEdit.TabIndex = 4;
            // 
            // dataGridViewParameters
            // 
            this.dataGridViewParameters.AllowUserToAddRows = false;
            this.dataGridViewParameters.AllowUserToDeleteRows = false;
            this.dataGridViewParameters.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.dataGridViewParameters.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewParameters.Location = new System.Drawing.Point(23, 76);
            this.dataGridViewParameters.Name = "dataGridViewParameters";
            this.dataGridViewParameters.Size = new System.Drawing.Size(451, 72);
            this.dataGridViewParameters.TabIndex = 3;
            this.dataGridViewParameters.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewParameters_CellBeginEdit);
            this.dataGridViewParameters.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.dataGridViewParameters_CellStateChanged);
            // 
            // labelParameters
            // 
            this.labelParameters.AutoSize = true;
            this.labelParameters.Location = new System.Drawing.Point(20, 57);
            this.labelParameters.Name = "labelParameters";
            this.labelParameters.Size = new System.Drawing.Size(63, 13);
            this.labelParameters.TabIndex = 2;
            this.labelParameters.Text = "Parameters:";
            // 
            // comboBoxMethods
            // 
            this.comboBoxMethods.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.comboBoxMethods.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMethods.FormattingEnabled = true;
            this.comboBoxMethods.Location = new System.Drawing.Point(103, 24);
            this.comboBoxMethods.Name = "comboBoxMethods";
            this.comboBoxMethods.Size = new System.Drawing.Size(168, 21);
            this.comboBoxMethods.TabIndex = 1;
            this.comboBoxMethods.SelectedValueChanged += new System.EventHandler(this.comboBoxMethods_SelectedValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Method Name:";
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.buttonToggleDebug);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.buttonUndo);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.statusStrip1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.groupBox1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(789, 526);
            this.toolStripContainer1.Dock = DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(789, 551);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // buttonToggleDebug
            // 
            this.buttonToggleDebug.Location = new System.Drawing.Point(72, 3);
            this.buttonToggleDebug.Name = "buttonToggleDebug";
            this.buttonToggleDebug.Size = new System.Drawing.Size(112, 24);
            this.buttonToggleDebug.TabIndex = 4;
            this.buttonToggleDebug.Text = "ToggleDebug";
            this.buttonToggleDebug.UseVisualStyleBackColor = true;
            this.buttonToggleDebug.Click += new System.EventHandler(this.buttonToggleDebug_Click);
            // 
            // buttonUndo
            // 
            this.buttonUndo.Location = new System.Drawing.Point(4, 3);
            this.buttonUndo.Name = "buttonUndo";
            this.buttonUndo.Size = new System.Drawing.Size(64, 25);
            this.buttonUndo.TabIndex = 3;
            this.buttonUndo.Text = "Undo";
            this.buttonUndo.UseVisualStyleBackColor = true;
            this.buttonUndo.Click += new System.EventHandler(this.buttonUndo_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.toolStripConnected});
            this.statusStrip1.Location = new System.Drawing.Point(0, 504);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(789, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripConnected
            // 
            this.toolStripConnected.AutoSize = false;
            this.toolStripConnected.Name = "toolStripConnected";
            this.toolStripConnected.Size = new System.Drawing.Size(400, 17);
            this.toolStripConnected.Text = "Yo";
            // 
            // QuickEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(789, 551);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "QuickEditForm";
            this.Text = "QuickEditForm";
            this.Load += new System.EventHandler(this.QuickEditForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ConsumerContextMenu.ResumeLayout(false);
            this.ConnectionInformation.ResumeLayout(false);
            this.ConnectionPage.ResumeLayout(false);
            this.ConnectionParametersBox.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.InstanceInformation.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.TabPageElements.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DataGridViewElements)).EndInit();
            this.tabPageTasks.ResumeLayout(false);
            this.tabPageTasks.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewParameters)).EndInit();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The assembly is only stored here; nothing is loaded from it until the Load event, when
        /// the tree and application are created.
        /// </summary>
        public QuickEditForm(System.Reflection.Assembly automationAssembly)
        {
            // Must run before any field access below, because every control and the component
            // container are created inside it.
            InitializeComponent();
            this.AutomationAssembly = automationAssembly;
            // Created before Load so that change events raised while the tree is built already
            // have a debug window to write into.
            DebugForm = new ValroTro.Aom.UI.QuickUI.QuickDebugForm();
        }

        /// <summary>
        /// Runs once when the form first shows. Control defaults are set first, then the grid
        /// handlers, then the application is built and its tree populated. Selecting the root node
        /// last raises AfterSelect, so the connection panel is the first thing the user sees.
        /// </summary>
        private void QuickEditForm_Load(object sender, EventArgs e)
        {
            // Checking Work Locally raises CheckedChanged, so RefreshConnectionPage runs and the
            // status bar reads "Working Locally" as the form opens.
            this.radioButtonWorkLocally.Checked = true;
            // Index 0 is "Download"; buttonConnect_Click maps indices 0, 1 and 2 to Download,
            // Upload and None in the same order as the items.
            this.comboBoxSyncMode.SelectedIndex = 0;
            // Index 1 is "Manual"; buttonConnect_Click maps index 0 to Automatic and 1 to Manual.
            this.comboBoxPropagationMode.SelectedIndex = 1;
            this.DataGridViewElements.DataError += new DataGridViewDataErrorEventHandler(DataGridViewElements_DataError);
            // Whole-row selection makes SelectedRows reflect the user's choice, which
            // DataGridViewElements_SelectionChanged relies on to show one element in the lower
            // property grid.
            this.DataGridViewElements.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.DataGridViewElements.SelectionChanged += new EventHandler(DataGridViewElements_SelectionChanged);
            // Builds the tree as a side effect; an ArgumentException is thrown when the assembly
            // has no Application subclass, and Load does not catch it.
            this.ManagedApplication = this.SetupTreeViewForApplication(this.DataStructureTreeView, AutomationAssembly);
            this.LiveManagedApplication = this.ManagedApplication as LiveApplication;
            // From here on, connection-state changes update the status bar text and IsConnected.
            this.LiveManagedApplication.ConnectionStateChanged
                += new onConnectionStateChangedDelegate(LiveManagedApplication_ConnectionStateChanged);
            // BuildTreeViewFromScratch always adds a root node first, so Nodes[0] exists; its
            // Application node type switches the right-hand panel to the connection page.
            this.DataStructureTreeView.SelectedNode = this.DataStructureTreeView.Nodes[0];
        }

        /// <summary>
        /// Translates the connection state into status text and the IsConnected flag. Connected
        /// sets the flag and Disconnected clears it. Error only changes the text and leaves
        /// IsConnected as it was, so menus keep their connected behaviour. The return value is
        /// always true.
        /// </summary>
        private bool LiveManagedApplication_ConnectionStateChanged(object sender, ILiveConnectionManager mgr,
            ConnectionManagerState state, ConnectionManagerWellKnownError wellKnownError, Exception e)
        {
            if (state == ConnectionManagerState.Connected)
            {
                toolStripConnected.Text = "Status: CONNECTED";
                IsConnected = true;
            }
            else if (state == ConnectionManagerState.Disconnected)
            {
                toolStripConnected.Text = "Status: DISCONNECTED";
                IsConnected = false;
            }
            else if (state == ConnectionManagerState.Error)
            {
                // The error text combines the well-known error value with the exception message,
                // so it reads the Message of the supplied exception.
                toolStripConnected.Text = "Status: CONNECTED, but Error. WellKnownError: ("
                    + wellKnownError + "), " + e.Message;
            }
            return true;
        }

        /// <summary>
        /// Locates the Application subclass, instantiates it with no constructor arguments and
        /// hooks the transaction manager of each consumer branch. It then rebuilds the form's tree.
        /// Provider branches get no business-logic or change hooks, so the violation list, the undo
        /// button and the debug paths react only to consumer edits.
        /// </summary>
        public ValroTro.Aom.BranchManagement.Application SetupTreeViewForApplication(
            System.Windows.Forms.TreeView tv, System.Reflection.Assembly automationAssembly)
        {
            ValroTro.Aom.BranchManagement.Application theApplication = null;
            // Returns the first type in the assembly whose base chain includes Application, or
            // null.
            Type typeInAssembly = FindApplicationInAssembly(automationAssembly);
            if (typeInAssembly != null)
            {
                // CreateInstance with a null argument array calls the type's parameterless
                // constructor.
                object applicationObject = typeInAssembly.InvokeMember(
                    "ValroTro.Aom.BranchManagement.Application",
                    BindingFlags.CreateInstance, null, typeInAssembly, null);
                theApplication = applicationObject as ValroTro.Aom.BranchManagement.Application;
            }
            // Reached when no matching type was found or the created object is not an Application,
            // as seen through the 'as' cast above.
            if (theApplication == null)
            {
                throw new ArgumentException("ERROR: The assembly does not contain a class that derives from ValroTro.Aom.BranchManagement.Application", "automationAssembly", null);
            }
            foreach (BranchRecord br in theApplication.Branches)
            {
                // Only consumer branches are hooked; PerformedBusinessLogic refreshes the
                // violation list and undo button, and Changing feeds the debug window.
                if (br.BranchType == BranchType.Consumer)
                {
                    ValroTro.Aom.Transactions.Manager mgr = br.BranchValue.TransactionManager;
                    mgr.PerformedBusinessLogic += new Manager.onPerformedBusinessLogicDelegate(mgr_PerformedBusinessLogic);
                    mgr.Changing += new AomObjectBase.onChangeDelegate(mgr_Changing);
                }
            }
            // Always fills DataStructureTreeView; the root node plus one node per branch is
            // rebuilt from nothing.
            BuildTreeViewFromScratch(this.DataStructureTreeView, theApplication);
            return theApplication;
        }
        /// <summary>
        /// Appends three lines to the debug window for each change: the raw path, its pattern form,
        /// and that pattern turned into an anchored regular expression. Only '(', ')' and '*' are
        /// escaped. For example, a pattern "Items(*)" becomes "Items\(\*\)", and the third line
        /// reads "^Items\(\*\)$".
        /// </summary>
        private void mgr_Changing(AomObjectBase sender, ValroTro.Aom.Events.AomEventArgsBase eventArgs)
        {
            // Working copy for the escaped regex line; the second debug line below converts the
            // path again and shows it unescaped.
            string match = AomPathParser.ConvertToPatternPath(eventArgs.Path);
            match = match.Replace("(", "\\(");
            match = match.Replace(")", "\\)");
            match = match.Replace("*", "\\*");
            this.DebugForm.rtbPathBox.Text = this.DebugForm.rtbPathBox.Text + "Path: " + eventArgs.Path + "\r\n";
            this.DebugForm.rtbPathBox.Text = this.DebugForm.rtbPathBox.Text + "Path Pattern: " + AomPathParser.ConvertToPatternPath(eventArgs.Path) + "\r\n";
            this.DebugForm.rtbPathBox.Text = this.DebugForm.rtbPathBox.Text + "RegHandler Pattern: ^" + match + "$" + "\r\n";
        }
        /// <summary>
        /// Runs after the transaction manager checks its business rules. The violation list is
        /// cleared first, so it always shows only the latest check. The undo button is then set
        /// from the selected node's transaction history, as in UpdateUndoButtonState, except that
        /// the button keeps its old state when the selected node is not a consumer object. The
        /// return value is always false.
        /// </summary>
        private bool mgr_PerformedBusinessLogic(object sender, BusinessRuleViolations violations)
        {
            this.listBoxBusinessRuleViolations.Items.Clear();
            foreach (BusinessRuleViolation bv in violations)
            {
                this.listBoxBusinessRuleViolations.Items.Add(bv.ToString());
            }
            // Undo state depends on the tree selection, not on which manager raised the event.
            TreeNode n = this.DataStructureTreeView.SelectedNode;
            if (n == null) return false;
            TagRecord tr = n.Tag as TagRecord;
            if (tr.ApplicationNodeType != ApplicationNodeType.Consumer) return false;
            AomObjectBase theObject = tr.Tag as AomObjectBase;
            if (theObject == null) return false;
            Manager mgr = theObject.TransactionManager;
            if (mgr == null) return false;
            // Undo is offered only while the manager still has recorded transactions to roll back.
            this.buttonUndo.Enabled = (mgr.TransactionHistory.Count > 0);
            return false;
        }
        /// <summary>
        /// Clears the tree and adds an "Application" root whose TagRecord carries a null object.
        /// Handlers that cast Tag to AomObjectBase therefore get null for the root. Each branch is
        /// then populated recursively as a new child of the root, named by its branch name.
        /// </summary>
        public void BuildTreeViewFromScratch(TreeView tv, ValroTro.Aom.BranchManagement.Application theApplication)
        {
            tv.Nodes.Clear();
            TreeNode root = new TreeNode();
            root.Text = "Application";
            // A null object with the Application node type is how every handler recognises the
            // root; LookupNodeFromTag skips it through its null check.
            root.Tag = new TagRecord(null, ApplicationNodeType.Application);
            tv.Nodes.Add(root);
            List<BranchRecord> branches = theApplication.Branches;
            foreach (BranchRecord br in branches)
            {
                this.PopulateTreeViewWithObject(tv, br.BranchValue, br.BranchName, root, br.BranchType, true);
            }
        }
        /// <summary>
        /// Scans the assembly's types in GetTypes order and returns the first one whose base chain
        /// reaches Application, so when several subclasses exist, that order decides which one is
        /// used. Returns null when none match.
        /// </summary>
        public Type FindApplicationInAssembly(Assembly automationAssembly)
        {
            Type[] typesInAssembly = automationAssembly.GetTypes();
            Type t = typeof(ValroTro.Aom.BranchManagement.Application);
            foreach (Type type in typesInAssembly)
            {
                if (this.IsTypeInInheritanceHierarchy(type, t))
                {
                    return type;
                }
            }
            return null;
        }
        /// <summary>
        /// Walks from t up through BaseType and compares each full name with the type to find, so t
        /// itself counts as a match. Matching is by name, not type identity, and interfaces are
        /// never examined. Example: for System.Object the loop moves to its null base type and the
        /// result is false.
        /// </summary>
        public bool IsTypeInInheritanceHierarchy(Type t, Type typeToFind)
        {
            Type type = t;
            // Stops either on a name match or after passing the top of the chain, where BaseType
            // is null.
            while (type != null && typeToFind.FullName.CompareTo(type.FullName) != 0)
            {
                type = type.BaseType;
            }
            if (type == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Shows the element behind the selected row in the lower property grid, so edits there go
        /// straight to the bound model object. Exactly one selected row is required; zero or
        /// several selected rows clear the grid.
        /// </summary>
        private void DataGridViewElements_SelectionChanged(object sender, EventArgs e)
        {
            DataGridView sendingView = sender as DataGridView;
            if (sendingView.SelectedRows.Count == 1)
            {
                this.PropertyGridElement.SelectedObject =
                    sendingView.Rows[sendingView.SelectedRows[0].Index].DataBoundItem;
            }
            else
            {
                this.PropertyGridElement.SelectedObject = null;
            }
        }
        /// <summary>
        /// Shows the full exception text for a failed cell conversion or commit. Cancel and
        /// ThrowException false stop the grid from raising its own default error dialog. Events
        /// without an exception are left to the grid's default handling.
        /// </summary>
        private void DataGridViewElements_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Exception != null)
            {
                MessageBox.Show(e.Exception.ToString());
                e.Cancel = true;
                e.ThrowException = false;
            }
        }

         
        /// <summary>
        /// Recursively mirrors one model object and everything below it into tree nodes. With
        /// bAddNode true a new node named rootObjectName is created under tn, or at the top level
        /// when tn is null. With bAddNode false the given node itself is reused, which is how
        /// paste, import and download refill a node after clearing its children. The node gets a
        /// fresh TagRecord in both cases.
        /// </summary>
        private void PopulateTreeViewWithObject(TreeView tv, AomObjectBase rootObject, string rootObjectName,
            TreeNode tn, BranchType branchType, bool bAddNode)
        {
            TreeNode child;
            if (bAddNode)
            {
                child = new TreeNode(rootObjectName);
                if (tn == null) tv.Nodes.Add(child);
                else tn.Nodes.Add(child);
            }
            else
            {
                child = tn;
            }

            // Branch types other than Consumer and Provider map to None, which AfterSelect and the
            // context menu treat as neither editable nor read-only.
            ApplicationNodeType ant = ApplicationNodeType.None;
            if (branchType == BranchType.Consumer) ant = ApplicationNodeType.Consumer;
            if (branchType == BranchType.Provider) ant = ApplicationNodeType.Provider;
            child.Tag = new TagRecord(rootObject, ant);

            // Maps and arrays have their binding list's ListChanged routed to
            // BoundTreeViewArray_ListChanged, so adding or removing elements in the element grid
            // updates the tree. For a map the event comes from its ArrayView, not from the map
            // itself.
            IAomMap asMap = rootObject as IAomMap;
            IAomArray asArray = rootObject as IAomArray;
            if (asMap != null)
            {
                IBindingList bl = asMap.ArrayView as IBindingList;
                bl.ListChanged -= BoundTreeViewArray_ListChanged;
                bl.ListChanged += BoundTreeViewArray_ListChanged;
            }
            if (asArray != null)
            {
                IBindingList bl = asArray as IBindingList;
                bl.ListChanged -= BoundTreeViewArray_ListChanged;
                bl.ListChanged += BoundTreeViewArray_ListChanged;
            }
            // Fixed child objects come from the class entry of the static schema; each one is
            // fetched by its key and gets a node named by that key.
            string rootObjectClass = rootObject.AomSchemaClassName;
            Definition d = rootObject.AomSchemaDefinition;
            foreach (KeyValuePair<string, ValroTro.Aom.Schema.Structures.AomObject> obj in d.GetStaticSchema().Classes[rootObjectClass].Objects)
            {
                this.PopulateTreeViewWithObject(tv, rootObject.QueryObject(obj.Key), obj.Key, child, branchType, true);
            }
            // Populate with keyed or unkeyed elements
            if (asMap != null)
            {
                // Elements are added after the fixed child objects, so a node's children list
                // named sub-objects first and collection items after them.
                this.PopulateTreeViewWithKeyedElements(tv, rootObject as IAomMap, child, branchType);
            }
            if (asArray != null)
            {
                this.PopulateTreeViewWithElements(tv, rootObject as IAomArray, child, branchType);
            }
        }
        /// <summary>
        /// Adds one node per map element, labelled with the element's key value. The map's Key is a
        /// property name, read from each item by reflection. Example: with Key "Name" and an
        /// element whose Name property is "Pump1", the node is labelled "Pump1".
        /// </summary>
        public void PopulateTreeViewWithKeyedElements(TreeView tv, IAomMap rootObjectCollection, TreeNode tn, BranchType branchType)
        {
            string rootObjectMapKey = rootObjectCollection.Key;
            IAomArray ar = rootObjectCollection.ArrayView as IAomArray;
            for (int i = 0; i < ar.Count; i++)
            {
                AomObjectBase itemAt = ar.GetAt(i) as AomObjectBase;
                // GetProperty reflection on the item's runtime type; ToString of the returned
                // value becomes the node text.
                object itemKeyValue = itemAt.GetType().InvokeMember(rootObjectMapKey, BindingFlags.GetProperty, null, itemAt, null);
                this.PopulateTreeViewWithObject(tv, itemAt, itemKeyValue.ToString(), tn, branchType, true);
            }
        }
        /// <summary>
        /// Adds one node per array element, labelled by position. Example: the third element, index
        /// 2, becomes "Item (2)".
        /// </summary>
        public void PopulateTreeViewWithElements(TreeView tv, IAomArray rootObjectCollection, TreeNode tn, BranchType branchType)
        {
            for (int i = 0; i < rootObjectCollection.Count; i++)
            {
                AomObjectBase itemAt = rootObjectCollection.GetAt(i) as AomObjectBase;
                string spawnNodeName = String.Format("Item ({0})", i.ToString());
                this.PopulateTreeViewWithObject(tv, itemAt, spawnNodeName, tn, branchType, true);
            }
        }
        /// <summary>
        /// Keeps the tree in step with a bound collection after the grid or code changes it. The
        /// sender is an IAomArray, either a map's ArrayView or an array itself. BoundMap tells the
        /// two apart: the node is looked up by the map when there is one, otherwise by the array
        /// object. A deletion removes the element node at the reported index, counted after the
        /// fixed child nodes; any other change clears the element nodes and repopulates them.
        /// </summary>
        private void BoundTreeViewArray_ListChanged(object sender, ListChangedEventArgs e)
        {
            IAomArray ar = sender as IAomArray;
            // Non-null only for an array view that belongs to a map; the rebuild below then uses
            // the keyed path so labels stay key values.
            IAomMap rootObjectCollection = ar.BoundMap;
            AomObjectBase rootObject = rootObjectCollection as AomObjectBase;
            if (rootObject == null) rootObject = sender as AomObjectBase;
            // Fixed child object nodes come first, so element nodes start after them.
            int fixedCount = 0;
            foreach (KeyValuePair<string, ValroTro.Aom.Schema.Structures.AomObject> fixedObject in rootObject.AomSchemaDefinition.GetStaticSchema().Classes[rootObject.AomSchemaClassName].Objects) fixedCount++;

            // A recursive search from the top of the tree, matching on the model object stored in
            // each TagRecord.
            TreeNode foundNode = this.LookupNodeFromTag(this.DataStructureTreeView.Nodes, rootObject, true);
            switch (e.ListChangedType)
            {
                case (ListChangedType.ItemDeleted):
                    // The index check keeps a deletion whose index is past the existing child
                    // nodes from throwing.
                    if (fixedCount + e.NewIndex < foundNode.Nodes.Count) foundNode.Nodes.RemoveAt(fixedCount + e.NewIndex);
                    break;
                default:
                    while (foundNode.Nodes.Count > fixedCount) foundNode.Nodes.RemoveAt(fixedCount);
                    TagRecord tag = (TagRecord)foundNode.Tag;
                    BranchType branchType = BranchType.None;
                    if (tag.ApplicationNodeType == ApplicationNodeType.Consumer) branchType = BranchType.Consumer;
                    // Maps are rebuilt with key labels, arrays with "Item (n)" labels.
                    if (rootObjectCollection != null)
                        this.PopulateTreeViewWithKeyedElements(foundNode.TreeView, rootObjectCollection, foundNode, branchType);
                    else
                        this.PopulateTreeViewWithElements(foundNode.TreeView, ar, foundNode, branchType);
                    break;
            }
        }

        /// <summary>
        /// Finds the node whose TagRecord holds the given object, compared with Equals. Every node
        /// at one level is checked before any of their children are searched, and children are then
        /// searched node by node in order. So a match nearer the top of a subtree wins, and the
        /// first matching subtree in order is returned. Returns null when nothing matches.
        /// </summary>
        public TreeNode LookupNodeFromTag(TreeNodeCollection nodes, object aomObjectToFind, bool bIsRecursive)
        {
            foreach (TreeNode tn in nodes)
            {
                // The root's TagRecord has a null object, which the null check skips.
                TagRecord tr = tn.Tag as TagRecord;
                if (tr.Tag != null && tr.Tag.Equals(aomObjectToFind)) return tn;
            }
            if (bIsRecursive)
            {
                foreach (TreeNode tn in nodes)
                {
                    TreeNode foundNode = this.LookupNodeFromTag(tn.Nodes, aomObjectToFind, bIsRecursive);
                    if (foundNode != null) return foundNode;
                }
            }
            return null;
        }
        /// <summary>
        /// Switches the right-hand side between the connection page and the object panels, and
        /// fills those panels for the selected node. The root shows the connection page and returns
        /// at once. Consumer nodes are editable. Provider nodes show the same panels with the
        /// property grid and add button disabled. Both then build element columns and the method
        /// list from the object's schema.
        /// </summary>
        private void DataStructureTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeView tv = (TreeView)sender;
            TagRecord trItem = (TagRecord)e.Node.Tag;
            // The root carries no model object, so nothing below applies to it.
            if (trItem.ApplicationNodeType == ApplicationNodeType.Application)
            {
                InstanceInformation.Visible = false;
                ConnectionInformation.Visible = true;
                ConnectionInformation.Dock = DockStyle.Fill;
                this.buttonUndo.Enabled = false;
                return;
            }
            if (trItem.ApplicationNodeType == ApplicationNodeType.Consumer)
            {
                ConnectionInformation.Visible = false;
                InstanceInformation.Visible = true;
                InstanceInformation.Dock = DockStyle.Fill;
                PropertiesGridView.Enabled = true;
                // Undo depends on the selected consumer's transaction history.
                this.UpdateUndoButtonState();
            }
            // Provider data is shown read-only; undo and element creation are turned off.
            if (trItem.ApplicationNodeType == ApplicationNodeType.Provider)
            {
                ConnectionInformation.Visible = false;
                InstanceInformation.Visible = true;
                InstanceInformation.Dock = DockStyle.Fill;
                buttonAddElement.Enabled = false;
                PropertiesGridView.Enabled = false;
                this.buttonUndo.Enabled = false;
            }
            // The property grid always shows the node's object; for providers it is visible but
            // disabled.
            AomObjectBase selectedObject = trItem.Tag as AomObjectBase;
            this.PropertiesGridView.SelectedObject = selectedObject;

            
            // Columns are rebuilt by hand on every selection from the element class in the schema,
            // so old columns are removed first.
            this.DataGridViewElements.Columns.Clear();
            IAomArray theArray = selectedObject as IAomArray;
            IAomMap theMap = selectedObject as IAomMap;
            if (theArray != null || theMap != null)
            {
                this.DataGridViewElements.AutoGenerateColumns = false;
                string itemClass = selectedObject.AomSchemaClassName;
                AomClass itemClassDescription = selectedObject.AomSchemaDefinition.GetStaticSchema().Classes[itemClass];
                // A collection class names its element class through ElemType; the columns
                // describe that element class, not the collection.
                AomClass elementDescription = selectedObject.AomSchemaDefinition.GetStaticSchema().Classes[itemClassDescription.ElemType];
                if (trItem.ApplicationNodeType == ApplicationNodeType.Consumer)
                {
                    bool areThereValidReferences;
                    // Element creation needs a target for every reference of the element class;
                    // when any reference has no candidate, the add button is disabled.
                    this.buttonAddElement.Enabled = this.AreThereValidReferencesFor(selectedObject.TransactionManager, elementDescription);
                    this.PropertiesGridView.Enabled = true;
                    areThereValidReferences = this.buttonAddElement.Enabled;
                    // For such a consumer node the element grid is unbound and the method list
                    // emptied, then the early return skips the rest below.
                    if (!areThereValidReferences)
                    {
                        this.DataGridViewElements.DataSource = null;
                        this.dataGridViewParameters.CurrentCell = null;
                        this.dataGridViewParameters.Columns.Clear();
                        this.comboBoxMethods.Items.Clear();
                        this.comboBoxMethods.Tag = selectedObject;
                        this.comboBoxMethods.Enabled = false;
                        buttonInvoke.Enabled = false;
                        buttonInvokeNoDialog.Enabled = false;
                        return;
                    }
                }
                // Build the columns
                foreach (KeyValuePair<string, AomAttribute> aomAttribute in elementDescription.Attributes)
                {
                    DataGridViewColumn c;
                    // Boolean attributes get check boxes bound directly to the attribute.
                    if (aomAttribute.Value.Type == "boolean")
                    {
                        c = new DataGridViewCheckBoxColumn();
                        c.DataPropertyName = aomAttribute.Value.Name;
                        c.Name = aomAttribute.Value.Name;
                    }
                    else if (aomAttribute.Value.Type == "time")
                    {
                        // Time values are edited as text through a companion property: attribute
                        // "Start" binds to "StartAsString" while the column keeps the name
                        // "Start".
                        c = new DataGridViewTextBoxColumn();
                        c.DataPropertyName = aomAttribute.Value.Name + "AsString";
                        c.Name = aomAttribute.Value.Name;
                    }
                    else if (aomAttribute.Value.Type == "datetime")
                    {
                        // Datetime uses the same companion "AsString" property binding as time.
                        c = new DataGridViewTextBoxColumn();
                        c.DataPropertyName = aomAttribute.Value.Name + "AsString";
                        c.Name = aomAttribute.Value.Name;
                    }
                    else if (aomAttribute.Value.Properties.ContainsKey("referencetype")
                        && aomAttribute.Value.Properties.ContainsKey("referencename")
                        && aomAttribute.Value.Properties.ContainsKey("referenceresolver"))
                    {
                        // The resolver named on the attribute returns the map of allowed targets,
                        // and its rows fill the drop-down.
                        IAomMap validReferenceMap = selectedObject.TransactionManager.GetResolveReferenceCollection(aomAttribute.Value.Properties["referenceresolver"]);
                        DataGridViewComboBoxColumn cb_c;
                        c = new DataGridViewComboBoxColumn();
                        cb_c = c as DataGridViewComboBoxColumn;
                        // Display and value are both the target map's key property, so the cell
                        // stores the target's key. The column is named after that key, not after
                        // the attribute it edits; the attribute name is used only as the
                        // DataPropertyName.
                        IAomArray arTemp = validReferenceMap.ArrayView as IAomArray;
                        cb_c.DisplayMember = validReferenceMap.Key;
                        cb_c.ValueMember = validReferenceMap.Key;
                        cb_c.DataSource = arTemp;
                        cb_c.Name = validReferenceMap.Key;
                        cb_c.DataPropertyName = aomAttribute.Value.Name;
                    }
                    else
                    {
                        // Other attributes are plain text columns bound by name, and the grid
                        // converts the text to and from the property type.
                        c = new DataGridViewTextBoxColumn();
                        c.DataPropertyName = aomAttribute.Value.Name;
                        c.Name = aomAttribute.Value.Name;
                    }
                    this.DataGridViewElements.Columns.Add(c);
                }
                // Enum members get drop-down columns. Integer enums need the CLR enum type, while
                // string enums are bound from schema data alone. Enum kinds other than these two
                // get no column.
                foreach (KeyValuePair<string, AomEnum> aomEnum in elementDescription.Enums)
                {
                    AomEnumeration enumDescription = selectedObject.AomSchemaDefinition.GetStaticSchema().Enumerations[aomEnum.Value.FullyQualifiedTypeName];
                    if (enumDescription.Type == AomEnumerationType.Integer)
                    {
                        DataGridViewComboBoxColumn cb_c;
                        cb_c = new DataGridViewComboBoxColumn();
                        // The CLR type name is the root namespace joined to the schema name; for
                        // example root "Plant" and enum "Modes.Run" give "Plant.Modes.Run".
                        string localName = selectedObject.AomSchemaDefinition.RootNamespaceName + "." + enumDescription.FullyQualifiedName;
                        // With an empty root namespace the schema's qualified name is used as it
                        // stands, without a leading dot.
                        if (selectedObject.AomSchemaDefinition.RootNamespaceName.Length == 0) localName = enumDescription.FullyQualifiedName;
                        Type enumType = this.AutomationAssembly.GetType(localName);
                        TreeViewColumnComboBox.BindDataSourceToIntegerEnumerationHelper(selectedObject.AomSchemaDefinition, enumDescription.FullyQualifiedName, enumType, cb_c);
                        cb_c.Name = aomEnum.Value.Name;
                        cb_c.DataPropertyName = aomEnum.Value.Name;
                        this.DataGridViewElements.Columns.Add(cb_c);
                    }
                    else if (enumDescription.Type == AomEnumerationType.String)
                    {
                        DataGridViewComboBoxColumn cb_c;
                        cb_c = new DataGridViewComboBoxColumn();
                        TreeViewColumnComboBox.BindDataSourceToStringEnumerationHelper(selectedObject.AomSchemaDefinition, aomEnum.Value.FullyQualifiedTypeName, cb_c);
                        cb_c.Name = aomEnum.Value.Name;
                        cb_c.DataPropertyName = aomEnum.Value.Name;
                        this.DataGridViewElements.Columns.Add(cb_c);
                    }
                }
                // Binding to the same list whose ListChanged is hooked in
                // PopulateTreeViewWithObject is what lets grid edits reach the tree.
                if (theMap != null)
                {
                    this.DataGridViewElements.DataSource = theMap.ArrayView;
                }
                else
                {
                    this.DataGridViewElements.DataSource = theArray;
                }
                

            }
            else
            {
                // Non-collection nodes show an empty element grid.
                this.DataGridViewElements.DataSource = null;
            }

            // Do Task Lists
            // The current cell is let go while its column still stands, as its deselection reads it.
            this.dataGridViewParameters.CurrentCell = null;
            this.dataGridViewParameters.Columns.Clear();
            // The method list is rebuilt for every selection from the methods of the object's
            // schema class.
            this.comboBoxMethods.Items.Clear();
            // Carries the selected object to comboBoxMethods_SelectedValueChanged and
            // InvokeAomMethod, which read it back from the combo's Tag.
            comboBoxMethods.Tag = selectedObject;     // For later reference for invoking
            foreach (KeyValuePair<string, AomMethod> aomMethod in selectedObject.AomSchemaDefinition.GetStaticSchema().Classes[selectedObject.AomSchemaClassName].Methods)
            {
                comboBoxMethods.Items.Add(aomMethod.Value.Name);
            }
            if (comboBoxMethods.Items.Count > 0)
            {
                comboBoxMethods.Enabled = true;
                // The list was just cleared, so selecting index 0 is a real change;
                // SelectedValueChanged fires and builds the parameter grid for the first method.
                comboBoxMethods.SelectedIndex = 0;
            }
            else
            {
                comboBoxMethods.Enabled = false;
            }
            // Both invoke buttons are usable exactly when there is at least one method to pick.
            buttonInvoke.Enabled = comboBoxMethods.Enabled;
            buttonInvokeNoDialog.Enabled = comboBoxMethods.Enabled;
        }

        /// <summary>
        /// Returns true only when every reference of the class has at least one valid target
        /// through its resolver. A class with no references returns true. Example: with two
        /// references where the second resolver finds nothing, the loop stops on it and returns
        /// false.
        /// </summary>
        public bool AreThereValidReferencesFor(ValroTro.Aom.Transactions.Manager mgr, AomClass classDefinition)
        {
            // We need to iterate through all references and find out if there is a valid reference.
            foreach (KeyValuePair<string, AomReference> reference in classDefinition.References)
            {
                string referenceResolver = reference.Value.ReferenceResolver;
                AomObjectBase anyReferenceObject = mgr.GetAnyValidReferenceFor(reference.Value.ReferenceResolver);
                if (anyReferenceObject == null) return false;
            }
            return true;
        }
        /// <summary>
        /// Prepares a new element so that each of its references points at some valid target before
        /// it is added. For each reference, any valid object is taken from the resolver. That
        /// object's key value is read through the Key of its owning map and written into the
        /// element's reference attribute. Example: target key "Name" with value "P1" sets that
        /// attribute to "P1". The method returns false on the first reference without a target, and
        /// earlier references stay filled.
        /// </summary>
        public bool BuildValidObject(ValroTro.Aom.Transactions.Manager mgr, AomObjectBase theObject)
        {
            foreach (KeyValuePair<string, AomReference> reference in theObject.AomSchemaDefinition.GetStaticSchema().Classes[theObject.AomSchemaClassName].References)
            {
                string referenceResolver = reference.Value.ReferenceResolver;
                AomObjectBase anyReferenceObject = mgr.GetAnyValidReferenceFor(reference.Value.ReferenceResolver);
                if (anyReferenceObject == null) return false;
                // Targets are assumed to live in a keyed map; the map's Key names the attribute
                // that identifies them.
                IAomMap anyReferenceMap = anyReferenceObject.Owner as IAomMap;
                object localKeyValue = anyReferenceObject.QueryAttribute(anyReferenceMap.Key);
                theObject.SetAttributeQuickly(reference.Value.AttributeName, localKeyValue);
            }
            return true;
        }
        /// <summary>
        /// Recomputes the connection page from the radio buttons and IsConnected. While connected,
        /// the mode cannot be switched. Sync mode, propagation mode and Connect need one of the
        /// connect options, and the machine name is needed only for the remote option. Propagation
        /// mode also needs the application to support automatic propagation.
        /// </summary>
        private void RefreshConnectionPage(object sender, EventArgs e)
        {
            this.radioButtonConnectLocal.Enabled = !this.IsConnected;
            this.radioButtonConnectRemote.Enabled = !this.IsConnected;
            this.radioButtonWorkLocally.Enabled = !this.IsConnected;
            this.labelSynchronizationMode.Enabled = (this.radioButtonConnectRemote.Checked || this.radioButtonConnectLocal.Checked);
            this.comboBoxSyncMode.Enabled = (this.radioButtonConnectRemote.Checked || this.radioButtonConnectLocal.Checked);
            this.textBoxMachineName.Enabled = (this.radioButtonConnectRemote.Checked);
            // The && short-circuits, so the application's propagation support is read only when a
            // connect option is checked.
            this.comboBoxPropagationMode.Enabled = (this.radioButtonConnectRemote.Checked || this.radioButtonConnectLocal.Checked)
                && this.LiveManagedApplication.SupportsAutomaticPropagation;
            this.labelPropagationMode.Enabled = (this.radioButtonConnectRemote.Checked || this.radioButtonConnectLocal.Checked)
                && this.LiveManagedApplication.SupportsAutomaticPropagation;
            this.buttonConnect.Enabled = (this.radioButtonConnectLocal.Checked || this.radioButtonConnectRemote.Checked);
            // Disconnect follows the callback-maintained IsConnected flag, not ConnectionManager.
            this.buttonDisconnect.Enabled = this.IsConnected;
            // Status text is written only for local work; connected states get their text from the
            // connection-state callback.
            if (this.radioButtonWorkLocally.Checked)
            {
                this.toolStripConnected.Text = "Status: Working Locally";
            }
        }

        /// <summary>
        /// Adds one element to the collection shown in the element grid. The grid's DataSource is
        /// either an array or a map's ArrayView; a non-null BoundMap marks the map case. The new
        /// element first gets its references filled by BuildValidObject, and nothing is added if
        /// that fails. Adding raises ListChanged, which also rebuilds the matching tree node's
        /// children.
        /// </summary>
        private void buttonAddElement_Click(object sender, EventArgs e)
        {
            // Non-collection nodes have a null DataSource, so the button does nothing for them.
            IAomArray ar = this.DataGridViewElements.DataSource as IAomArray;
            if (ar == null) return;
            
            IAomMap bmap = ar.BoundMap;
            if (bmap == null)
            {
                // The array is also the model object whose transaction manager resolves the
                // references.
                AomObjectBase obj = ar as AomObjectBase;
                AomObjectBase childObject = ar.New() as AomObjectBase;

                bool bIsSuccess = this.BuildValidObject(obj.TransactionManager, childObject);
                if (!bIsSuccess) return;
                
                ar.Add(childObject);
                // When the list goes from empty to one element, the DataSource is cleared and set
                // again so the grid re-reads the list and shows the first row.
                if (ar.Count == 1)
                {
                    this.DataGridViewElements.DataSource = null;
                    this.DataGridViewElements.DataSource = ar;
                }
            }
            else
            {
                AomObjectBase obj = bmap as AomObjectBase;
                // Map elements are created by the map, not by its array view, and are added
                // through the map so keying applies.
                AomObjectBase childObject = bmap.New(false);

                bool bIsSuccess = this.BuildValidObject(obj.TransactionManager, childObject);
                if (!bIsSuccess) return;

                // The same rebinding step follows for a map whose count reaches one, using its
                // array view again.
                bmap.Add(childObject);
                if (bmap.Count == 1)
                {
                    this.DataGridViewElements.DataSource = null;
                    this.DataGridViewElements.DataSource = bmap.ArrayView;
                }
            }
            
        }

        /// <summary>
        /// Prepares the context menu on a right-click for the node that is currently selected.
        /// Right-clicking does not select a node in TreeView, so the menu acts on that node and not
        /// on the one under the cursor. The strip is set before the control opens it, so this click
        /// already shows the choice.
        /// </summary>
        private void DataStructureTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            TreeView tv = (TreeView)sender;
            if (e.Button != MouseButtons.Right) return;

            TreeNode tn = tv.SelectedNode;
            if (tn == null) return;

            TagRecord tr = tn.Tag as TagRecord;
            if (tr == null) return;

            // Download and upload start disabled; only the branches below turn them back on.
            uploadToolStripMenuItem.Enabled = false;
            downloadToolStripMenuItem.Enabled = false;
            switch (tr.ApplicationNodeType)
            {
                case (ApplicationNodeType.Application):
                {
                    // The root gets no context menu at all.
                    tv.ContextMenuStrip = null;
                    return;
                }
                case (ApplicationNodeType.Consumer):
                {
                    // Copy is never disabled anywhere, so it stays available on consumer and
                    // provider nodes.
                    tv.ContextMenuStrip = ConsumerContextMenu;
                    importXmlToolStripMenuItem.Enabled = true;
                    exportXmlToolStripMenuItem.Enabled = true;
                    // Paste needs Unicode text on the clipboard; whether it is valid XML is only
                    // found out by ParseXml in the paste handler.
                    this.pasteToolStripMenuItem.Enabled =
                        System.Windows.Forms.Clipboard.ContainsText(System.Windows.Forms.TextDataFormat.UnicodeText);
                    // Download and upload are offered only for top-level branch nodes, whose text
                    // is the branch name that the connection manager works with.
                    if (IsConnected)
                    {
                        TreeNode parent = tn.Parent;
                        TagRecord trParent = parent.Tag as TagRecord;
                        if (trParent.ApplicationNodeType == ApplicationNodeType.Application)
                        {
                            this.downloadToolStripMenuItem.Enabled = true;
                            AomObjectBase consumerTag = tr.Tag as AomObjectBase;
                            if (consumerTag.TransactionManager != null)
                            {
                                BusinessRuleViolations bvs = new BusinessRuleViolations();
                                // A fresh check of the branch's rules; upload is allowed only when
                                // it reports no violations, for example 0 gives an enabled Upload
                                // and 1 a disabled one.
                                consumerTag.TransactionManager.PerformBusinessLogicChecks(tn.Text, bvs);
                                if (bvs.Count == 0) this.uploadToolStripMenuItem.Enabled = true;
                            }
                        }
                    }
                    break;
                }
                case (ApplicationNodeType.Provider):
                {
                    // Provider nodes reuse the consumer menu but only allow copy, export and,
                    // while connected, download on top-level branch nodes.
                    tv.ContextMenuStrip = ConsumerContextMenu;
                    pasteToolStripMenuItem.Enabled = false;
                    
                    downloadToolStripMenuItem.Enabled = IsConnected && tn.Parent != null
                        && ((TagRecord)tn.Parent.Tag).ApplicationNodeType == ApplicationNodeType.Application;
                    uploadToolStripMenuItem.Enabled = false;

                    importXmlToolStripMenuItem.Enabled = false;
                    exportXmlToolStripMenuItem.Enabled = true;
                    return;
                }
                default:
                {
                    // Nodes of type None get no menu.
                    tv.ContextMenuStrip = null;
                    break;
                }
            }
        }
        
        /// <summary>
        /// Puts the selected object's Xml on the clipboard as text; the root and nodes without an
        /// object return early.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeView tv = this.DataStructureTreeView;
            TreeNode tn = tv.SelectedNode;
            if (tn == null) return;

            TagRecord tr = tn.Tag as TagRecord;
            if (tr == null) return;

            AomObjectBase tag = tr.Tag as AomObjectBase;
            if (tag == null) return;

            System.Windows.Forms.Clipboard.SetText(tag.Xml);
        }
        /// <summary>
        /// Replaces the selected object's content with the clipboard XML, then rebuilds that node's
        /// children in place. Paste is enabled only on consumer nodes, which matches the Consumer
        /// branch type passed here. If parsing throws, the message is shown and the tree is left as
        /// it was.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeView tv = this.DataStructureTreeView;
            TreeNode tn = tv.SelectedNode;
            if (tn == null) return;

            TagRecord tr = tn.Tag as TagRecord;
            if (tr == null) return;

            AomObjectBase tag = tr.Tag as AomObjectBase;
            if (tag == null) return;

            try
            {
                tag.ParseXml(System.Windows.Forms.Clipboard.GetText());
                // Old children are cleared before repopulating because bAddNode false reuses this
                // node rather than adding a new one; the empty name is then ignored.
                tn.Nodes.Clear();
                this.PopulateTreeViewWithObject(tv, tag, "", tn, BranchType.Consumer, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Asks for a file first and only then looks up the selected node, so cancelling the dialog
        /// changes nothing. The object is reloaded from the file path and its node rebuilt in
        /// place, as with paste.
        /// </summary>
        private void importXmlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.AddExtension = true;
            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            ofd.DefaultExt = ".xml";
            ofd.Title = "Select Xml file to import";
            ofd.Multiselect = false;
            ofd.Filter = "Xml Files (*.xml)|*.xml|All Files (*.*)|*.*";
            DialogResult dr = ofd.ShowDialog();
            if (dr != DialogResult.OK) return;

            TreeView tv = this.DataStructureTreeView;
            TreeNode tn = tv.SelectedNode;
            if (tn == null) return;

            TagRecord tr = tn.Tag as TagRecord;
            if (tr == null) return;

            AomObjectBase tag = tr.Tag as AomObjectBase;
            if (tag == null) return;

            try
            {
                // The chosen file path is passed as the URL to parse.
                tag.ParseXmlFromUrl(ofd.FileName);
                tn.Nodes.Clear();
                this.PopulateTreeViewWithObject(tv, tag, "", tn, BranchType.Consumer, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
        /// <summary>
        /// Writes the selected object's Xml to a chosen file. Any existing file at that path is
        /// deleted before the new one is created and written. Exceptions from deleting, creating or
        /// writing are shown in a message box.
        /// </summary>
        private void exportXmlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.AddExtension = true;
            sfd.CheckPathExists = true;
            sfd.DefaultExt = ".xml";
            sfd.Title = "Select Xml file to import";
            sfd.Filter = "Xml Files (*.xml)|*.xml|All Files (*.*)|*.*";
            DialogResult dr = sfd.ShowDialog();
            if (dr != DialogResult.OK) return;

            try
            {
                if (System.IO.File.Exists(sfd.FileName)) System.IO.File.Delete(sfd.FileName);
                StreamWriter sw = System.IO.File.CreateText(sfd.FileName);
                TreeView tv = this.DataStructureTreeView;
                TreeNode tn = tv.SelectedNode;
                if (tn == null) return;

                TagRecord tr = tn.Tag as TagRecord;
                if (tr == null) return;

                AomObjectBase tag = tr.Tag as AomObjectBase;
                if (tag == null) return;

                // The writer is closed only after a successful write, which flushes the text to
                // disk.
                sw.Write(tag.Xml);
                sw.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Connects the live application with the chosen synchronization and propagation modes.
        /// Example: "Upload" at index 1 and "Automatic" at index 0 give Upload with Automatic
        /// updates, and an unselected combo leaves None. After a download the whole tree is rebuilt
        /// so it shows the downloaded content. IsConnected is not set here; it changes when the
        /// connection-state callback reports Connected.
        /// </summary>
        private void buttonConnect_Click(object sender, EventArgs e)
        {
            if (this.LiveManagedApplication == null) return;
            InitialSynchronizationMode ism = InitialSynchronizationMode.None;
            if (this.comboBoxSyncMode.SelectedIndex == 0) ism = InitialSynchronizationMode.Download;
            if (this.comboBoxSyncMode.SelectedIndex == 1) ism = InitialSynchronizationMode.Upload;
            if (this.comboBoxSyncMode.SelectedIndex == 2) ism = InitialSynchronizationMode.None;

            ConnectionUpdateMode cum = ConnectionUpdateMode.None;
            if (this.comboBoxPropagationMode.SelectedIndex == 0) cum = ConnectionUpdateMode.Automatic;
            if (this.comboBoxPropagationMode.SelectedIndex == 1) cum = ConnectionUpdateMode.Manual;

            // The returned manager is kept for Disconnect, Download and Upload.
            this.ConnectionManager = this.LiveManagedApplication.Connect(ism, cum);
            if (ism == InitialSynchronizationMode.Download)
            {
                this.BuildTreeViewFromScratch(this.DataStructureTreeView, this.LiveManagedApplication);
            }

            // The mode controls are locked for the life of the connection, and only Disconnect
            // re-enables them.
            this.radioButtonConnectLocal.Enabled = false;
            this.radioButtonConnectRemote.Enabled = false;
            this.radioButtonWorkLocally.Enabled = false;
            this.labelSynchronizationMode.Enabled = false;
            this.labelPropagationMode.Enabled = false;
            this.comboBoxSyncMode.Enabled = false;
            this.buttonConnect.Enabled = false;
            this.buttonDisconnect.Enabled = true;
            this.comboBoxPropagationMode.Enabled = false;

        }
        /// <summary>
        /// Restores the mode controls and disconnects, then drops the manager so download and
        /// upload return early. Propagation mode stays disabled when the application cannot
        /// propagate automatically, matching RefreshConnectionPage.
        /// </summary>
        private void buttonDisconnect_Click(object sender, EventArgs e)
        {
            if (this.ConnectionManager == null) return;
            this.radioButtonConnectLocal.Enabled = true;
            this.radioButtonConnectRemote.Enabled = true;
            this.radioButtonWorkLocally.Enabled = true;
            this.labelSynchronizationMode.Enabled = true;
            this.labelPropagationMode.Enabled = this.LiveManagedApplication.SupportsAutomaticPropagation;
            this.comboBoxSyncMode.Enabled = true;
            this.buttonConnect.Enabled = true;
            this.buttonDisconnect.Enabled = false;
            this.comboBoxPropagationMode.Enabled = this.LiveManagedApplication.SupportsAutomaticPropagation;
            // The status text and IsConnected follow later through the connection-state callback.
            this.ConnectionManager.Disconnect();
            this.ConnectionManager = null;
        }
        /// <summary>
        /// Downloads the branch named by the selected node's text, then rebuilds that node's
        /// children from the refreshed object. The node's own type sets the branch type of the new
        /// children. Both consumer and provider nodes offer this only on top-level nodes while
        /// connected.
        /// </summary>
        private void downloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsConnected) return;
            if (this.ConnectionManager == null) return;
            TreeNode tn = this.DataStructureTreeView.SelectedNode;
            if (tn == null) return;
            TagRecord tnTag = tn.Tag as TagRecord;

            this.ConnectionManager.Download(tn.Text);
            // Old children must go first, because the rebuild reuses this node and appends the new
            // children to it.
            tn.Nodes.Clear();
            BranchType bt = BranchType.None;
            if (tnTag.ApplicationNodeType == ApplicationNodeType.Consumer)
            {
                bt = BranchType.Consumer;
            }
            if (tnTag.ApplicationNodeType == ApplicationNodeType.Provider)
            {
                bt = BranchType.Provider;
            }
            PopulateTreeViewWithObject(this.DataStructureTreeView, tnTag.Tag as AomObjectBase,
                "", tn, bt, false);
        }
        private void uploadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsConnected) return;
            if (this.ConnectionManager == null) return;
            TreeNode tn = this.DataStructureTreeView.SelectedNode;
            if (tn == null) return;

            object tag = tn.Tag;
            // Uploads the branch named by the node text; the tree is not rebuilt, since local data
            // is what was sent.
            this.ConnectionManager.Upload(tn.Text);
        }

        /// <summary>
        /// Shows or hides the XML window of the selected node's TagRecord, placed just right of
        /// this form. Example: a form at Left 100 with Width 789 opens the window at x 889, level
        /// with the form's top.
        /// </summary>
        private void viewXmlWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode tn = this.DataStructureTreeView.SelectedNode;
            if (tn == null) return;

            TagRecord tr = tn.Tag as TagRecord;
            tr.ShowXmlWindow(!tr.IsXmlWindowVisible(), new Point(this.Left + this.Width, this.Top));
        }
        /// <summary>
        /// Starts with undo disabled, then enables it only for a selected consumer node whose
        /// object has a transaction manager with recorded history.
        /// </summary>
        public void UpdateUndoButtonState()
        {
            this.buttonUndo.Enabled = false;
            TreeNode n = this.DataStructureTreeView.SelectedNode;
            if (n == null) return;
            TagRecord tr = n.Tag as TagRecord;
            if (tr.ApplicationNodeType != ApplicationNodeType.Consumer) return;
            AomObjectBase theObject = tr.Tag as AomObjectBase;
            if (theObject == null) return;
            ValroTro.Aom.Transactions.Manager mgr = theObject.TransactionManager;
            if (mgr == null) return;
            this.buttonUndo.Enabled = (mgr.TransactionHistory.Count > 0);
        }
        /// <summary>
        /// Undo: rolls back on the transaction manager of the selected consumer object, then
        /// re-evaluates the button so it disables once the history is empty.
        /// </summary>
        private void buttonUndo_Click(object sender, EventArgs e)
        {
            TreeNode n = this.DataStructureTreeView.SelectedNode;
            if (n == null) return;
            TagRecord tr = n.Tag as TagRecord;
            if (tr.ApplicationNodeType != ApplicationNodeType.Consumer) return;
            AomObjectBase theObject = tr.Tag as AomObjectBase;
            if (theObject == null) return;
            ValroTro.Aom.Transactions.Manager mgr = theObject.TransactionManager;
            if (mgr == null) return;

            mgr.Rollback();
            this.UpdateUndoButtonState();
        }
        /// <summary>
        /// Shows or hides the debug window; its contents keep building while it is hidden.
        /// </summary>
        private void buttonToggleDebug_Click(object sender, EventArgs e)
        {
            this.DebugForm.Visible = !this.DebugForm.Visible;
        }
        #region Methods
        /// <summary>
        /// Rebuilds the parameter grid for the chosen method of the object stored in the combo's
        /// Tag. There is one column per parameter, in ParameterList order, and each column's Tag
        /// holds its AomParameter. The Tag is how validation, the type label and InvokeAomMethod
        /// find the parameter type. A single row then gets a typed default value for every
        /// parameter.
        /// </summary>
        private void comboBoxMethods_SelectedValueChanged(object sender, EventArgs e)
        {
            AomObjectBase tag = this.comboBoxMethods.Tag as AomObjectBase;
            this.dataGridViewParameters.CurrentCell = null;
            this.dataGridViewParameters.Columns.Clear();
            this.dataGridViewParameters.CellValidating -= new DataGridViewCellValidatingEventHandler(dataGridViewParameters_CellValidating);
            this.dataGridViewParameters.CellValidating += new DataGridViewCellValidatingEventHandler(dataGridViewParameters_CellValidating);
            // The method is looked up in the schema by the displayed text, which is the method
            // Name added to the combo in AfterSelect.
            foreach(string parameter in tag.AomSchemaDefinition.GetStaticSchema().Classes[tag.AomSchemaClassName].Methods[comboBoxMethods.Text].ParameterList)
            {
                AomParameter parameterFromMethod = tag.AomSchemaDefinition.GetStaticSchema().Classes[tag.AomSchemaClassName].Methods[comboBoxMethods.Text].Parameters[parameter];
                // Starts as a check box column; enum kinds other than integer and string keep it.
                DataGridViewColumn c = new DataGridViewCheckBoxColumn();
                switch (parameterFromMethod.AomType)
                {
                    case ("boolean"):
                    {
                        c = new DataGridViewCheckBoxColumn();
                        break;
                    }
                    default:
                    {
                        // Enum parameters are recognised by their .NET type, and their AomType is
                        // also used as the CLR and schema name of the enum.
                        if (parameterFromMethod.DotNetType == "System.Enum")
                        {
                            Type enumType = this.AutomationAssembly.GetType(parameterFromMethod.AomType);
                            AomEnumeration enumDescription = tag.AomSchemaDefinition.GetStaticSchema().Enumerations[parameterFromMethod.AomType];
                            // Integer enums bind the drop-down through the CLR enum type loaded
                            // above.
                            if (enumDescription.Type == AomEnumerationType.Integer)
                            {
                                c = new DataGridViewComboBoxColumn();
                                TreeViewColumnComboBox.BindDataSourceToIntegerEnumerationHelper(tag.AomSchemaDefinition, enumDescription.FullyQualifiedName, enumType, c as DataGridViewComboBoxColumn);
                            }
                            else if (enumDescription.Type == AomEnumerationType.String)
                            {
                                // String enums bind the drop-down from schema data only.
                                c = new DataGridViewComboBoxColumn();
                                TreeViewColumnComboBox.BindDataSourceToStringEnumerationHelper(tag.AomSchemaDefinition, parameterFromMethod.AomType, c as DataGridViewComboBoxColumn);
                            }
                            break;
                        }
                        else
                        {
                            // Everything else is edited as text and checked by
                            // dataGridViewParameters_CellValidating.
                            c = new DataGridViewTextBoxColumn();
                            break;
                        }
                    }
                }
                // The header shows the schema parameter name, and the Tag keeps the full parameter
                // for later lookups.
                c.HeaderText = parameterFromMethod.Name;
                c.Tag = parameterFromMethod;
                this.dataGridViewParameters.Columns.Add(c);
            }
            // Methods without parameters hide the grid and its label.
            if (this.dataGridViewParameters.Columns.Count > 0)
            {
                this.dataGridViewParameters.Visible = true;
                this.labelParameters.Visible = true;
            }
            else
            {
                this.dataGridViewParameters.Visible = false;
                this.labelParameters.Visible = false;
            }
            // PArameters:
            if (this.dataGridViewParameters.Columns.Count > 0)
            {
                // A single row holds the argument values; invoking reads row 0 only.
                this.dataGridViewParameters.Rows.Add();
                foreach (DataGridViewCell cell in this.dataGridViewParameters.Rows[0].Cells)
                {
                    // Each cell's type comes from the AomParameter stored on its column.
                    AomParameter parameterFromMethod = this.dataGridViewParameters.Columns[cell.ColumnIndex].Tag as AomParameter;
                    switch (parameterFromMethod.AomType)
                    {
                        case ("guid"):
                            {
                                cell.Value = "*";
                                break;
                            }
                        case ("string"):
                            {
                                cell.Value = "";
                                break;
                            }
                        case ("real32"):
                            {
                                cell.Value = Convert.ToSingle("0.0");
                                break;
                            }
                        case ("real64"):
                            {
                                cell.Value = Convert.ToDouble("0.0");
                                break;
                            }
                        case ("boolean"):
                            {
                                // Booleans default to checked.
                                cell.Value = Convert.ToBoolean("True");
                                break;
                            }
                        default:
                            {
                                if (parameterFromMethod.DotNetType == "System.Enum")
                                {
                                    Type enumType = this.AutomationAssembly.GetType(parameterFromMethod.AomType);
                                    // Enum.GetValues returns values sorted by their underlying
                                    // number, so the default is the lowest one.
                                    Array enumValues = Enum.GetValues(enumType);
                                    cell.Value = enumValues.GetValue(0);
                                }
                                else if (parameterFromMethod.AomType == "integer8")
                                {
                                    cell.Value = Convert.ToSByte("0");
                                    break;
                                }
                                else if (parameterFromMethod.AomType == "uinteger8")
                                {
                                    cell.Value = Convert.ToByte("0");
                                    break;
                                }
                                else if (parameterFromMethod.AomType == "integer16")
                                {
                                    cell.Value = Convert.ToInt16("0");
                                    break;
                                }
                                else if (parameterFromMethod.AomType == "uinteger16")
                                {
                                    cell.Value = Convert.ToUInt16("0");
                                    break;
                                }
                                else if (parameterFromMethod.AomType == "integer32")
                                {
                                    cell.Value = Convert.ToInt32("0");
                                    break;
                                }
                                else if (parameterFromMethod.AomType == "uinteger32")
                                {
                                    cell.Value = Convert.ToUInt32("0");
                                    break;
                                }
                                else if (parameterFromMethod.AomType == "integer64")
                                {
                                    cell.Value = Convert.ToInt64("0");
                                    break;
                                }
                                else if (parameterFromMethod.AomType == "uinteger64")
                                {
                                    cell.Value = Convert.ToUInt64("0");
                                    break;
                                }
                                else
                                {
                                    // Types without a case get the string "0".
                                    cell.Value = "0";
                                }
                                break; 
                            }
                    }
                }
            }
        }
        /// <summary>
        /// Rejects a typed value that does not parse as the parameter's type. The text is run
        /// through the Convert method or GUID helper for that type, and only the exception matters.
        /// Any failure sets Cancel, which keeps the user in the cell, and puts a message on the
        /// row. Example: "200" in an integer8 cell overflows SByte's range of -128 to 127 and is
        /// rejected. Types with no case, such as string, always pass.
        /// </summary>
        private void dataGridViewParameters_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Columns without an AomParameter Tag are not checked.
            AomParameter parameter = this.dataGridViewParameters.Columns[e.ColumnIndex].Tag as AomParameter;
            if (parameter == null) return;
            try
            {
                
                    if (parameter.AomType == "integer8")
                    {
                        Convert.ToSByte(e.FormattedValue.ToString());
                    }
                    else if (parameter.AomType == "uinteger8")
                    {
                        Convert.ToByte(e.FormattedValue.ToString());
                    }
                    else if (parameter.AomType == "integer16")
                    {
                        Convert.ToInt16(e.FormattedValue.ToString());
                    }
                    else if (parameter.AomType == "uinteger16")
                    {
                        Convert.ToUInt16(e.FormattedValue.ToString());
                    }
                    else if (parameter.AomType == "integer32")
                    {
                        Convert.ToInt32(e.FormattedValue.ToString());
                    }
                    else if (parameter.AomType == "uinteger32")
                    {
                        Convert.ToUInt32(e.FormattedValue.ToString());
                    }
                    else if (parameter.AomType == "integer64")
                    {
                        Convert.ToInt64(e.FormattedValue.ToString());
                    }
                    else if (parameter.AomType == "uinteger64")
                    {
                        Convert.ToUInt64(e.FormattedValue.ToString());
                    }
                    else if (parameter.AomType == "guid")
                    {
                        string tempvalue;
                        // The converted GUID string is discarded; the call only serves to throw on
                        // input it cannot convert.
                        ValroTro.Aom.Schema.GUID.CreateGUIDStringFromString(e.FormattedValue.ToString(), out tempvalue);
                    }
                    else if (parameter.AomType == "real32")
                    {
                        Convert.ToSingle(e.FormattedValue.ToString());
                    }
                    else if (parameter.AomType == "real64")
                    {
                        Convert.ToDouble(e.FormattedValue.ToString());
                    }
                    else if (parameter.AomType == "boolean")
                    {
                        Convert.ToBoolean(e.FormattedValue.ToString());
                    }
                    // A successful parse clears the row's error marker and the type hint label.
                    this.dataGridViewParameters.Rows[e.RowIndex].ErrorText = "";
                    this.labelCellEdit.Text = "";
            }
            catch (Exception)
            {
                // Cancelling keeps the edit open, so the bad value is never committed to the cell.
                e.Cancel = true;
                this.dataGridViewParameters.Rows[e.RowIndex].ErrorText = "ERROR: The value is out of range. The type of this cell is " + parameter.AomType;
            
            }
        }
        private void dataGridViewParameters_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {

            AomParameter parameter = this.dataGridViewParameters.Columns[e.ColumnIndex].Tag as AomParameter;
            if (parameter == null)
            {
                return;
            }
        }
        /// <summary>
        /// Shows the parameter's schema type under the grid. StateChanged names the state that
        /// flipped, not its new value, so a cell losing selection also writes its type and the last
        /// cell to change wins.
        /// </summary>
        private void dataGridViewParameters_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            AomParameter parameter = this.dataGridViewParameters.Columns[e.Cell.ColumnIndex].Tag as AomParameter;
            if (parameter == null) return;
            if (e.StateChanged == DataGridViewElementStates.Selected)
            {
                this.labelCellEdit.Text = "Aom Parameter Type: " + parameter.AomType;
            }
        }
        /// <summary>
        /// Invokes the selected method and shows its task monitor in a modal dialog.
        /// </summary>
        private void buttonInvoke_Click(object sender, EventArgs e)
        {
            InvokeAomMethod(sender, e, true);
        }
        /// <summary>
        /// Calls the model's "Begin" method for the chosen method name by reflection, with
        /// arguments taken from row 0 of the parameter grid. Each cell is converted to the
        /// parameter's .NET type by its schema type. With DisplayDialog the returned TaskMonitor is
        /// shown modally, and a null result is reported as an error. Exceptions are shown in a
        /// message box, preferring the inner one.
        /// </summary>
        private void InvokeAomMethod(object sender, EventArgs e, bool DisplayDialog)
        {
            AomObjectBase tag = this.comboBoxMethods.Tag as AomObjectBase;
            string StringToInvoke = this.comboBoxMethods.Text;
            // The array is sized from the schema's parameter count and filled by cell position,
            // which follows the ParameterList order the columns were built in.
            object[] parameters = new object[tag.AomSchemaDefinition.GetStaticSchema().Classes[tag.AomSchemaClassName].Methods[StringToInvoke].Parameters.Count];
            if (parameters.Length > 0)
            {
                for (int i = 0; i < this.dataGridViewParameters.Rows[0].Cells.Count; i++)
                {
                    // Each cell's column Tag gives its parameter type, set when the columns were
                    // built.
                    AomParameter parameterFromMethod = this.dataGridViewParameters.Columns[this.dataGridViewParameters.Rows[0].Cells[i].ColumnIndex].Tag as AomParameter;
                    object initialValue = 0;
                    object cellVal = this.dataGridViewParameters.Rows[0].Cells[i].Value;
                    switch (parameterFromMethod.AomType)
                    {
                        case ("guid"):
                            {
                                initialValue = cellVal;
                                break;
                            }
                        case ("string"):
                            {
                                initialValue = cellVal;
                                break;
                            }
                        case ("real32"):
                            {
                                initialValue = Convert.ToSingle(cellVal);
                                break;
                            }
                        case ("real64"):
                            {
                                initialValue = Convert.ToDouble(cellVal);
                                break;
                            }
                        case ("boolean"):
                            {
                                initialValue = Convert.ToBoolean(cellVal);
                                break;
                            }
                        default:
                            {
                                if (parameterFromMethod.DotNetType == "System.Enum")
                                {
                                    Type enumType = this.AutomationAssembly.GetType(parameterFromMethod.AomType);
                                    initialValue = Enum.Parse(enumType, cellVal.ToString());
                                }
                                else if (parameterFromMethod.AomType == "integer8")
                                {
                                    initialValue = Convert.ToSByte(cellVal);
                                    break;
                                }
                                else if (parameterFromMethod.AomType == "uinteger8")
                                {
                                    initialValue = Convert.ToByte(cellVal);
                                    break;
                                }
                                else if (parameterFromMethod.AomType == "integer16")
                                {
                                    initialValue = Convert.ToInt16(cellVal);
                                    break;
                                }
                                else if (parameterFromMethod.AomType == "uinteger16")
                                {
                                    initialValue = Convert.ToUInt16(cellVal);
                                    break;
                                }
                                else if (parameterFromMethod.AomType == "integer32")
                                {
                                    initialValue = Convert.ToInt32(cellVal);
                                    break;
                                }
                                else if (parameterFromMethod.AomType == "uinteger32")
                                {
                                    initialValue = Convert.ToUInt32(cellVal);
                                    break;
                                }
                                else if (parameterFromMethod.AomType == "integer64")
                                {
                                    initialValue = Convert.ToInt64(cellVal);
                                    break;
                                }
                                else if (parameterFromMethod.AomType == "uinteger64")
                                {
                                    initialValue = Convert.ToUInt64(cellVal);
                                    break;
                                }
                                break; 
                            }
                    }

                    // Arguments are passed positionally, so argument i must match the i-th
                    // parameter of the Begin method.
                    parameters[i] = initialValue;
                }
            }
            try
            {
                // Example: method "Start" calls "BeginStart" on the object's runtime type with the
                // converted arguments.
                object returnValue = tag.GetType().InvokeMember("Begin" + StringToInvoke, BindingFlags.InvokeMethod, null, tag, parameters);
                // Without a dialog the returned value is ignored and the method returns at once.
                if (!DisplayDialog) return;
                if (returnValue == null) throw new Exception("ERROR: Unable to invoke method. Is the connection still valid?");
                // The task monitor runs modally, so the editor waits until it is closed.
                ValroTro.Aom.UI.QuickUI.QuickTaskMonitorForm qForm = new ValroTro.Aom.UI.QuickUI.QuickTaskMonitorForm();
                qForm.Initialize(returnValue as ValroTro.Aom.Tasks.TaskMonitor);
                qForm.ShowDialog();
            }
            catch (Exception ex)
            {
                // Reflection wraps exceptions thrown by the invoked method in
                // TargetInvocationException, so the inner message is the model's own error.
                if (ex.InnerException != null)
                { 
                    MessageBox.Show(ex.InnerException.Message);
                }
                else
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        /// <summary>
        /// Handler of the "Invoke (Without Dialog)" button; starts the method and does not wait for
        /// or show its task monitor.
        /// </summary>
        private void buttonInvokeNoDialog_Click(object sender, EventArgs e)
        {
            InvokeAomMethod(sender, e, false);
        }
        #endregion
    }
}
