using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Exchange = Microsoft.Exchange.WebServices.Data;
using System.Net.Http;
using Microsoft.Win32;
using Microsoft.Exchange.WebServices.Data;
using Aspose.Email.Mapi;

namespace EWS2EWSMigrations
{
    public partial class Form1 : Form
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.folderListView = new Paravit.FastObjectListView();
            this.sourceColumn = new Paravit.OLVColumn();
            this.infoColumn = new Paravit.OLVColumn();
            this.destinationColumn = new Paravit.OLVColumn();
            this.stateColumn = new Paravit.OLVColumn();
            this.resultColumn = new Paravit.OLVColumn();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.statusLabel = new System.Windows.Forms.Label();
            this.startButton = new System.Windows.Forms.Button();
            this.exitButton = new System.Windows.Forms.Button();
            this.optionsGroup = new System.Windows.Forms.GroupBox();
            this.IncludeNotesCheck = new System.Windows.Forms.CheckBox();
            this.IncludeTasksCheck = new System.Windows.Forms.CheckBox();
            this.IncludeCalendarCheck = new System.Windows.Forms.CheckBox();
            this.IncludeContactsCheck = new System.Windows.Forms.CheckBox();
            this.IncludeMailCheck = new System.Windows.Forms.CheckBox();
            this.MigrateAllCheck = new System.Windows.Forms.CheckBox();
            this.detailLabel = new System.Windows.Forms.Label();
            this.headerPicture = new System.Windows.Forms.PictureBox();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.SourceMenuButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.sourceExchangeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sourceImapMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.DestinationMenuButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.destExchangeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.destImapMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.StartMigrationToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ResetListToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ActivateToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.ExitProgramToolButton = new System.Windows.Forms.ToolStripButton();
            this.noteLabel = new System.Windows.Forms.Label();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.logListView = new Paravit.FastObjectListView();
            this.logColumn = new Paravit.OLVColumn();
            this.headerPanel = new System.Windows.Forms.Panel();
            this.logoPicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.folderListView)).BeginInit();
            this.optionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.headerPicture)).BeginInit();
            this.mainToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logListView)).BeginInit();
            this.headerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // folderListView
            // 
            this.folderListView.AllColumns.Add(this.sourceColumn);
            this.folderListView.AllColumns.Add(this.infoColumn);
            this.folderListView.AllColumns.Add(this.destinationColumn);
            this.folderListView.AllColumns.Add(this.stateColumn);
            this.folderListView.AllColumns.Add(this.resultColumn);
            this.folderListView.AllowColumnReorder = true;
            this.folderListView.AllowDrop = true;
            this.folderListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.folderListView.CellEditUseWholeCell = false;
            this.folderListView.CheckBoxes = true;
            this.folderListView.CheckedAspectName = Resources2.StringResources.GetString(13410);
            this.folderListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.sourceColumn,
            this.infoColumn,
            this.destinationColumn,
            this.stateColumn,
            this.resultColumn});
            this.folderListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.folderListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folderListView.FullRowSelect = true;
            this.folderListView.GridLines = true;
            this.folderListView.HeaderUsesThemes = true;
            this.folderListView.HeaderWordWrap = true;
            this.folderListView.HideSelection = false;
            this.folderListView.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.folderListView.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.folderListView.IncludeColumnHeadersInCopy = true;
            this.folderListView.Location = new System.Drawing.Point(0, 0);
            this.folderListView.Name = Resources2.StringResources.GetString(13444);
            this.folderListView.RowHeight = 20;
            this.folderListView.SelectColumnsOnRightClickBehaviour = Paravit.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.folderListView.ShowGroups = false;
            this.folderListView.ShowImagesOnSubItems = true;
            this.folderListView.Size = new System.Drawing.Size(837, 190);
            this.folderListView.TabIndex = 5;
            this.folderListView.UseCompatibleStateImageBehavior = false;
            this.folderListView.UseSubItemCheckBoxes = true;
            this.folderListView.View = System.Windows.Forms.View.Details;
            this.folderListView.VirtualMode = true;
            this.folderListView.SelectedIndexChanged += new System.EventHandler(this.OnMappingSelectionChanged);
            this.folderListView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnMappingKeyPress);
            // 
            // sourceColumn
            // 
            this.sourceColumn.AspectName = Resources2.StringResources.GetString(13478);
            this.sourceColumn.Text = Resources2.StringResources.GetString(13508);
            this.sourceColumn.Width = 213;
            // 
            // infoColumn
            // 
            this.infoColumn.AspectName = Resources2.StringResources.GetString(13524);
            this.infoColumn.Text = Resources2.StringResources.GetString(13548);
            this.infoColumn.Width = 133;
            // 
            // destinationColumn
            // 
            this.destinationColumn.AspectName = Resources2.StringResources.GetString(13574);
            this.destinationColumn.Text = Resources2.StringResources.GetString(13614);
            this.destinationColumn.Width = 187;
            // 
            // stateColumn
            // 
            this.stateColumn.AspectName = Resources2.StringResources.GetString(13640);
            this.stateColumn.Text = Resources2.StringResources.GetString(13674);
            this.stateColumn.Width = 121;
            // 
            // resultColumn
            // 
            this.resultColumn.AspectName = Resources2.StringResources.GetString(13710);
            this.resultColumn.Text = Resources2.StringResources.GetString(13746);
            this.resultColumn.Width = 130;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(8, 601);
            this.progressBar.Name = Resources2.StringResources.GetString(13782);
            this.progressBar.Size = new System.Drawing.Size(837, 13);
            this.progressBar.TabIndex = 8;
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(10, 619);
            this.statusLabel.Name = Resources2.StringResources.GetString(13810);
            this.statusLabel.Size = new System.Drawing.Size(58, 13);
            this.statusLabel.TabIndex = 9;
            this.statusLabel.Text = Resources2.StringResources.GetString(13830);
            // 
            // startButton
            // 
            this.startButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.startButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.startButton.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringResources.GetString(13868))));
            this.startButton.Location = new System.Drawing.Point(295, 647);
            this.startButton.Name = Resources2.StringResources.GetString(13914);
            this.startButton.Size = new System.Drawing.Size(138, 32);
            this.startButton.TabIndex = 10;
            this.startButton.Text = Resources2.StringResources.GetString(13948);
            this.startButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.StartMigration);
            // 
            // exitButton
            // 
            this.exitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.exitButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.exitButton.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringResources.GetString(13982))));
            this.exitButton.Location = new System.Drawing.Point(439, 647);
            this.exitButton.Name = Resources2.StringResources.GetString(2418);
            this.exitButton.Size = new System.Drawing.Size(102, 32);
            this.exitButton.TabIndex = 11;
            this.exitButton.Text = Resources2.StringResources.GetString(14012);
            this.exitButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.exitButton.UseVisualStyleBackColor = true;
            this.exitButton.Click += new System.EventHandler(this.OnExitClick);
            // 
            // optionsGroup
            // 
            this.optionsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.optionsGroup.Controls.Add(this.IncludeNotesCheck);
            this.optionsGroup.Controls.Add(this.IncludeTasksCheck);
            this.optionsGroup.Controls.Add(this.IncludeCalendarCheck);
            this.optionsGroup.Controls.Add(this.IncludeContactsCheck);
            this.optionsGroup.Controls.Add(this.IncludeMailCheck);
            this.optionsGroup.Location = new System.Drawing.Point(6, 519);
            this.optionsGroup.Name = Resources2.StringResources.GetString(2326);
            this.optionsGroup.Size = new System.Drawing.Size(839, 54);
            this.optionsGroup.TabIndex = 12;
            this.optionsGroup.TabStop = false;
            // 
            // IncludeNotesCheck
            // 
            this.IncludeNotesCheck.AutoSize = true;
            this.IncludeNotesCheck.Location = new System.Drawing.Point(433, 23);
            this.IncludeNotesCheck.Name = Resources2.StringResources.GetString(14028);
            this.IncludeNotesCheck.Size = new System.Drawing.Size(86, 17);
            this.IncludeNotesCheck.TabIndex = 5;
            this.IncludeNotesCheck.Text = Resources2.StringResources.GetString(14050);
            this.IncludeNotesCheck.UseVisualStyleBackColor = true;
            this.IncludeNotesCheck.CheckedChanged += new System.EventHandler(this.OnNotesOptionChanged);
            // 
            // IncludeTasksCheck
            // 
            this.IncludeTasksCheck.AutoSize = true;
            this.IncludeTasksCheck.Location = new System.Drawing.Point(341, 23);
            this.IncludeTasksCheck.Name = Resources2.StringResources.GetString(14078);
            this.IncludeTasksCheck.Size = new System.Drawing.Size(55, 17);
            this.IncludeTasksCheck.TabIndex = 4;
            this.IncludeTasksCheck.Text = Resources2.StringResources.GetString(14100);
            this.IncludeTasksCheck.UseVisualStyleBackColor = true;
            this.IncludeTasksCheck.CheckedChanged += new System.EventHandler(this.OnTasksOptionChanged);
            // 
            // IncludeCalendarCheck
            // 
            this.IncludeCalendarCheck.AutoSize = true;
            this.IncludeCalendarCheck.Location = new System.Drawing.Point(249, 23);
            this.IncludeCalendarCheck.Name = Resources2.StringResources.GetString(14114);
            this.IncludeCalendarCheck.Size = new System.Drawing.Size(68, 17);
            this.IncludeCalendarCheck.TabIndex = 3;
            this.IncludeCalendarCheck.Text = Resources2.StringResources.GetString(14136);
            this.IncludeCalendarCheck.UseVisualStyleBackColor = true;
            this.IncludeCalendarCheck.CheckedChanged += new System.EventHandler(this.OnCalendarOptionChanged);
            // 
            // IncludeContactsCheck
            // 
            this.IncludeContactsCheck.AutoSize = true;
            this.IncludeContactsCheck.Location = new System.Drawing.Point(151, 23);
            this.IncludeContactsCheck.Name = Resources2.StringResources.GetString(14156);
            this.IncludeContactsCheck.Size = new System.Drawing.Size(63, 17);
            this.IncludeContactsCheck.TabIndex = 2;
            this.IncludeContactsCheck.Text = Resources2.StringResources.GetString(14178);
            this.IncludeContactsCheck.UseVisualStyleBackColor = true;
            this.IncludeContactsCheck.CheckedChanged += new System.EventHandler(this.OnContactsOptionChanged);
            // 
            // IncludeMailCheck
            // 
            this.IncludeMailCheck.AutoSize = true;
            this.IncludeMailCheck.Location = new System.Drawing.Point(63, 23);
            this.IncludeMailCheck.Name = Resources2.StringResources.GetString(14196);
            this.IncludeMailCheck.Size = new System.Drawing.Size(50, 17);
            this.IncludeMailCheck.TabIndex = 1;
            this.IncludeMailCheck.Text = Resources2.StringResources.GetString(14218);
            this.IncludeMailCheck.UseVisualStyleBackColor = true;
            this.IncludeMailCheck.CheckedChanged += new System.EventHandler(this.OnMailOptionChanged);
            // 
            // MigrateAllCheck
            // 
            this.MigrateAllCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.MigrateAllCheck.AutoSize = true;
            this.MigrateAllCheck.Location = new System.Drawing.Point(8, 501);
            this.MigrateAllCheck.Name = Resources2.StringResources.GetString(14232);
            this.MigrateAllCheck.Size = new System.Drawing.Size(138, 17);
            this.MigrateAllCheck.TabIndex = 0;
            this.MigrateAllCheck.Text = Resources2.StringResources.GetString(14254);
            this.MigrateAllCheck.UseVisualStyleBackColor = true;
            this.MigrateAllCheck.CheckedChanged += new System.EventHandler(this.OnSelectAllChanged);
            // 
            // detailLabel
            // 
            this.detailLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.detailLabel.AutoSize = true;
            this.detailLabel.Location = new System.Drawing.Point(7, 578);
            this.detailLabel.Name = Resources2.StringResources.GetString(14308);
            this.detailLabel.Size = new System.Drawing.Size(34, 13);
            this.detailLabel.TabIndex = 13;
            this.detailLabel.Text = Resources2.StringResources.GetString(14342);
            // 
            // headerPicture
            // 
            this.headerPicture.Dock = System.Windows.Forms.DockStyle.Left;
            this.headerPicture.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringResources.GetString(360))));
            this.headerPicture.Location = new System.Drawing.Point(0, 0);
            this.headerPicture.Name = Resources2.StringResources.GetString(398);
            this.headerPicture.Size = new System.Drawing.Size(342, 75);
            this.headerPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.headerPicture.TabIndex = 14;
            this.headerPicture.TabStop = false;
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.AutoSize = false;
            this.mainToolStrip.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SourceMenuButton,
            this.toolSeparator1,
            this.DestinationMenuButton,
            this.toolSeparator2,
            this.StartMigrationToolButton,
            this.toolSeparator3,
            this.ResetListToolButton,
            this.toolSeparator4,
            this.ActivateToolButton,
            this.toolSeparator5,
            this.ExitProgramToolButton});
            this.mainToolStrip.Location = new System.Drawing.Point(0, 75);
            this.mainToolStrip.Name = Resources2.StringResources.GetString(14364);
            this.mainToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.mainToolStrip.Size = new System.Drawing.Size(857, 47);
            this.mainToolStrip.TabIndex = 15;
            this.mainToolStrip.Text = Resources2.StringResources.GetString(14364);
            // 
            // SourceMenuButton
            // 
            this.SourceMenuButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sourceExchangeMenuItem,
            this.sourceImapMenuItem});
            this.SourceMenuButton.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringResources.GetString(14388))));
            this.SourceMenuButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SourceMenuButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SourceMenuButton.Name = Resources2.StringResources.GetString(14436);
            this.SourceMenuButton.Size = new System.Drawing.Size(88, 44);
            this.SourceMenuButton.Text = Resources2.StringResources.GetString(13508);
            this.SourceMenuButton.Click += new System.EventHandler(this.OnSourceMenuClick);
            // 
            // sourceExchangeMenuItem
            // 
            this.sourceExchangeMenuItem.Name = Resources2.StringResources.GetString(14472);
            this.sourceExchangeMenuItem.Size = new System.Drawing.Size(151, 22);
            this.sourceExchangeMenuItem.Text = Resources2.StringResources.GetString(10754);
            this.sourceExchangeMenuItem.Click += new System.EventHandler(this.OnSourceExchangeSelected);
            // 
            // sourceImapMenuItem
            // 
            this.sourceImapMenuItem.Name = Resources2.StringResources.GetString(14528);
            this.sourceImapMenuItem.Size = new System.Drawing.Size(151, 22);
            this.sourceImapMenuItem.Text = Resources2.StringResources.GetString(14588);
            this.sourceImapMenuItem.Click += new System.EventHandler(this.OnSourceImapSelected);
            // 
            // toolSeparator1
            // 
            this.toolSeparator1.Name = Resources2.StringResources.GetString(14616);
            this.toolSeparator1.Size = new System.Drawing.Size(6, 47);
            // 
            // DestinationMenuButton
            // 
            this.DestinationMenuButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.destExchangeMenuItem,
            this.destImapMenuItem});
            this.DestinationMenuButton.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringResources.GetString(14658))));
            this.DestinationMenuButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DestinationMenuButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DestinationMenuButton.Name = Resources2.StringResources.GetString(14706);
            this.DestinationMenuButton.Size = new System.Drawing.Size(112, 44);
            this.DestinationMenuButton.Text = Resources2.StringResources.GetString(13614);
            this.DestinationMenuButton.Click += new System.EventHandler(this.OnDestinationMenuClick);
            // 
            // destExchangeMenuItem
            // 
            this.destExchangeMenuItem.Name = Resources2.StringResources.GetString(14742);
            this.destExchangeMenuItem.Size = new System.Drawing.Size(130, 22);
            this.destExchangeMenuItem.Text = Resources2.StringResources.GetString(2724);
            this.destExchangeMenuItem.Click += new System.EventHandler(this.OnDestExchangeSelected);
            // 
            // destImapMenuItem
            // 
            this.destImapMenuItem.Name = Resources2.StringResources.GetString(14800);
            this.destImapMenuItem.Size = new System.Drawing.Size(130, 22);
            this.destImapMenuItem.Text = Resources2.StringResources.GetString(11008);
            this.destImapMenuItem.Click += new System.EventHandler(this.OnDestImapSelected);
            // 
            // toolSeparator2
            // 
            this.toolSeparator2.Name = Resources2.StringResources.GetString(14846);
            this.toolSeparator2.Size = new System.Drawing.Size(6, 47);
            // 
            // StartMigrationToolButton
            // 
            this.StartMigrationToolButton.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringResources.GetString(14888))));
            this.StartMigrationToolButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.StartMigrationToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.StartMigrationToolButton.Name = Resources2.StringResources.GetString(14936);
            this.StartMigrationToolButton.Size = new System.Drawing.Size(122, 44);
            this.StartMigrationToolButton.Text = Resources2.StringResources.GetString(13948);
            this.StartMigrationToolButton.Click += new System.EventHandler(this.OnStartMenuClick);
            // 
            // toolSeparator3
            // 
            this.toolSeparator3.Name = Resources2.StringResources.GetString(14972);
            this.toolSeparator3.Size = new System.Drawing.Size(6, 47);
            // 
            // ResetListToolButton
            // 
            this.ResetListToolButton.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringResources.GetString(15014))));
            this.ResetListToolButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ResetListToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ResetListToolButton.Name = Resources2.StringResources.GetString(15062);
            this.ResetListToolButton.Size = new System.Drawing.Size(86, 44);
            this.ResetListToolButton.Text = Resources2.StringResources.GetString(15098);
            this.ResetListToolButton.Click += new System.EventHandler(this.OnResetClick);
            // 
            // toolSeparator4
            // 
            this.toolSeparator4.Name = Resources2.StringResources.GetString(15122);
            this.toolSeparator4.Size = new System.Drawing.Size(6, 47);
            // 
            // ActivateToolButton
            // 
            this.ActivateToolButton.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringResources.GetString(15164))));
            this.ActivateToolButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ActivateToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ActivateToolButton.Name = Resources2.StringResources.GetString(15212);
            this.ActivateToolButton.Size = new System.Drawing.Size(103, 44);
            this.ActivateToolButton.Text = Resources2.StringResources.GetString(15248);
            this.ActivateToolButton.Click += new System.EventHandler(this.OnActivateClick);
            // 
            // toolSeparator5
            // 
            this.toolSeparator5.Name = Resources2.StringResources.GetString(15280);
            this.toolSeparator5.Size = new System.Drawing.Size(6, 47);
            // 
            // ExitProgramToolButton
            // 
            this.ExitProgramToolButton.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringResources.GetString(15322))));
            this.ExitProgramToolButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ExitProgramToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExitProgramToolButton.Name = Resources2.StringResources.GetString(15370);
            this.ExitProgramToolButton.Size = new System.Drawing.Size(86, 44);
            this.ExitProgramToolButton.Text = Resources2.StringResources.GetString(15406);
            this.ExitProgramToolButton.Click += new System.EventHandler(this.OnExitProgramClick);
            // 
            // noteLabel
            // 
            this.noteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.noteLabel.AutoSize = true;
            this.noteLabel.ForeColor = System.Drawing.Color.Coral;
            this.noteLabel.Location = new System.Drawing.Point(7, 479);
            this.noteLabel.Name = Resources2.StringResources.GetString(924);
            this.noteLabel.Size = new System.Drawing.Size(317, 13);
            this.noteLabel.TabIndex = 16;
            this.noteLabel.Text = Resources2.StringResources.GetString(15434);
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Location = new System.Drawing.Point(6, 124);
            this.splitContainer.Name = Resources2.StringResources.GetString(15566);
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.folderListView);
            this.splitContainer.Panel2.Controls.Add(this.logListView);
            this.splitContainer.Size = new System.Drawing.Size(839, 352);
            this.splitContainer.SplitterDistance = 192;
            this.splitContainer.TabIndex = 17;
            // 
            // logListView
            // 
            this.logListView.AllColumns.Add(this.logColumn);
            this.logListView.AllowColumnReorder = true;
            this.logListView.AllowDrop = true;
            this.logListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.logListView.CellEditUseWholeCell = false;
            this.logListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.logColumn});
            this.logListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.logListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logListView.FullRowSelect = true;
            this.logListView.GridLines = true;
            this.logListView.HeaderUsesThemes = true;
            this.logListView.HeaderWordWrap = true;
            this.logListView.HideSelection = false;
            this.logListView.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.logListView.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.logListView.IncludeColumnHeadersInCopy = true;
            this.logListView.Location = new System.Drawing.Point(0, 0);
            this.logListView.Name = Resources2.StringResources.GetString(15600);
            this.logListView.RowHeight = 20;
            this.logListView.SelectColumnsOnRightClickBehaviour = Paravit.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.logListView.ShowGroups = false;
            this.logListView.ShowImagesOnSubItems = true;
            this.logListView.Size = new System.Drawing.Size(837, 154);
            this.logListView.TabIndex = 6;
            this.logListView.UseCompatibleStateImageBehavior = false;
            this.logListView.UseSubItemCheckBoxes = true;
            this.logListView.View = System.Windows.Forms.View.Details;
            this.logListView.VirtualMode = true;
            // 
            // logColumn
            // 
            this.logColumn.AspectName = Resources2.StringResources.GetString(15642);
            this.logColumn.FillsFreeSpace = true;
            this.logColumn.Text = Resources2.StringResources.GetString(15666);
            this.logColumn.Width = 213;
            // 
            // headerPanel
            // 
            this.headerPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(122)))), ((int)(((byte)(130)))));
            this.headerPanel.Controls.Add(this.logoPicture);
            this.headerPanel.Controls.Add(this.headerPicture);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Name = Resources2.StringResources.GetString(15684);
            this.headerPanel.Size = new System.Drawing.Size(857, 75);
            this.headerPanel.TabIndex = 18;
            // 
            // logoPicture
            // 
            this.logoPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.logoPicture.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.StringResources.GetString(15700))));
            this.logoPicture.Location = new System.Drawing.Point(341, -2);
            this.logoPicture.Name = Resources2.StringResources.GetString(15738);
            this.logoPicture.Size = new System.Drawing.Size(516, 78);
            this.logoPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.logoPicture.TabIndex = 20;
            this.logoPicture.TabStop = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(857, 691);
            this.Controls.Add(this.mainToolStrip);
            this.Controls.Add(this.headerPanel);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.noteLabel);
            this.Controls.Add(this.detailLabel);
            this.Controls.Add(this.optionsGroup);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.MigrateAllCheck);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(Resources2.StringResources.GetString(982))));
            this.Name = Resources2.StringResources.GetString(15764);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Resources2.StringResources.GetString(2658);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.folderListView)).EndInit();
            this.optionsGroup.ResumeLayout(false);
            this.optionsGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.headerPicture)).EndInit();
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logListView)).EndInit();
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private Paravit.FastObjectListView folderListView;
        private Paravit.OLVColumn sourceColumn;
        private Paravit.OLVColumn infoColumn;
        private Paravit.OLVColumn destinationColumn;
        private Paravit.OLVColumn stateColumn;
        private Paravit.OLVColumn resultColumn;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.Button exitButton;
        private System.Windows.Forms.GroupBox optionsGroup;
        private System.Windows.Forms.CheckBox IncludeNotesCheck;
        private System.Windows.Forms.CheckBox IncludeTasksCheck;
        private System.Windows.Forms.CheckBox IncludeCalendarCheck;
        private System.Windows.Forms.CheckBox IncludeContactsCheck;
        private System.Windows.Forms.CheckBox IncludeMailCheck;
        private System.Windows.Forms.CheckBox MigrateAllCheck;
        private System.Windows.Forms.Label detailLabel;
        private System.Windows.Forms.PictureBox headerPicture;
        private System.Windows.Forms.ToolStrip mainToolStrip;
        private System.Windows.Forms.ToolStripDropDownButton SourceMenuButton;
        private System.Windows.Forms.ToolStripMenuItem sourceExchangeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sourceImapMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton DestinationMenuButton;
        private System.Windows.Forms.ToolStripMenuItem destExchangeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem destImapMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolSeparator2;
        private System.Windows.Forms.ToolStripButton StartMigrationToolButton;
        private System.Windows.Forms.ToolStripSeparator toolSeparator3;
        private System.Windows.Forms.ToolStripButton ResetListToolButton;
        private System.Windows.Forms.ToolStripSeparator toolSeparator4;
        private System.Windows.Forms.ToolStripButton ActivateToolButton;
        private System.Windows.Forms.ToolStripSeparator toolSeparator5;
        private System.Windows.Forms.ToolStripButton ExitProgramToolButton;
        private System.Windows.Forms.Label noteLabel;
        private System.Windows.Forms.SplitContainer splitContainer;
        private Paravit.FastObjectListView logListView;
        private Paravit.OLVColumn logColumn;
        private System.Windows.Forms.Panel headerPanel;
        private System.Windows.Forms.PictureBox logoPicture;
    }
}
