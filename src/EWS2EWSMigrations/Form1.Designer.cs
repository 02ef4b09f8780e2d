namespace EWS2EWSMigrations
{
    public partial class Form1
    {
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
        private System.Windows.Forms.CheckBox IncludeTasksCheck;
        private System.Windows.Forms.CheckBox IncludeNotesCheck;
        private System.Windows.Forms.CheckBox IncludeCalendarCheck;
        private System.Windows.Forms.CheckBox IncludeContactsCheck;
        private System.Windows.Forms.CheckBox IncludeMailCheck;
        private System.Windows.Forms.CheckBox IncludeArchiveCheck;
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
        private System.Windows.Forms.ToolStripButton LoadToolButton;
        private System.Windows.Forms.ToolStripSeparator toolSeparator3;
        private System.Windows.Forms.ToolStripButton StartToolButton;
        private System.Windows.Forms.ToolStripSeparator toolSeparator4;
        private System.Windows.Forms.ToolStripButton ActivateToolButton;
        private System.Windows.Forms.ToolStripSeparator toolSeparator5;
        private System.Windows.Forms.ToolStripButton LoadMailboxesToolButton;
        private System.Windows.Forms.Label noteLabel;
        private System.Windows.Forms.SplitContainer splitContainer;
        private Paravit.FastObjectListView logListView;
        private Paravit.OLVColumn logColumn;
        private System.Windows.Forms.Panel headerPanel;
        private System.Windows.Forms.PictureBox logoPicture;
    }
}
