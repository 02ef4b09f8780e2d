/*
 * Windows Forms window that gathers source and destination mail connections through modal login
 * dialogs and builds the list of mailboxes to migrate. A connected source Exchange login fills the
 * shared mailboxMigrationList, shows it, and only then enables the destination button. Destination
 * logins, whether Exchange or IMAP, keep their client and hand the dialog to SetDestination, which
 * stores the user details and starts automatic mapping once connected. The logging helpers all
 * feed AddLog, which moves the work onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Clients.Imap;
using LicenseServer;
using Microsoft.Exchange.WebServices.Data;

namespace EWS2EWSMigrations
{
    public partial class Form1 : Form
    {
        private bool isBusy;
        private bool mStop;
        private BackgroundWorker migrationWorker;
        private List<MigrationMailbox> mailboxMigrationList = new List<MigrationMailbox>();
        private Mapping mappingForm;
        private string currentStatusText;
        private bool needsRootPrefix;
        /// <summary>
        /// A subfolder of the user's temp directory; it is created on demand by GetTempFilePath,
        /// not here.
        /// </summary>
        private string exportDirectory = Path.Combine(Path.GetTempPath(), "EWS2EWSMigrations");

        private string sourceType;
        private string source_usertype;
        private string source_defaultusername;
        private bool source_connecting_thread;
        private List<string> source_MailBoxList;
        private ExchangeService source_exchange_client;
        private ImapClient source_imap_client;

        private string DestinationType;
        private string dest_usertype;
        private string dest_defaultusername;
        private bool dest_connecting_thread;
        private List<string> dest_MailBoxList;
        private ExchangeService dest_exchange_client;
        private ImapClient dest_imap_client;

        private string messageLimitMode;
        private string _titleName;
        private string product_serial;
        private Product prd;
        private Lisense License;

        public Form1()
        {
            // Must run before the next line so that Text already holds the designer-set title
            // copied into prd and License.
            InitializeComponent();
            prd = new Product { pd_title = Text };
            License = new Lisense { Product = prd.pd_title, machine_id = Environment.MachineName };
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            SoftwareActivation();
        }

        private bool software_activation()
        {
            // Asks the activation server using the product title and machine name set in the
            // constructor.
            return ActivationServer.IsActivated(License.Product, License.machine_id);
        }

        private void AddLog(string message)
        {
            // Calls from another thread, such as migrationWorker, re-enter through a synchronous
            // Invoke and then return, so each message is added exactly once, on the UI thread.
            if (logListView.InvokeRequired)
            {
                logListView.Invoke(new MethodInvoker(delegate { AddLog(message); }));
                return;
            }
            logListView.AddObjects(new[] { new MessageInfo { MessageStr = message } });
            // EnsureVisible needs a window handle; with 5 entries this scrolls to index 4, the
            // newest one.
            if (logListView.IsHandleCreated)
            {
                logListView.EnsureVisible(logListView.VirtualListSize - 1);
            }
        }

        /// <summary>
        /// These wrappers all log to the same list view.
        /// </summary>
        private void WriteLineToLogs(string message) => AddLog(message);

        private void AddItemView(string message) => AddLog(message);

        private void UI_StatusBoxShow(string message) => AddLog(message);

        private void ShowMessage(string message) => AddLog(message);

        private string GetTempFilePath(string directory, string fileName)
        {
            // CreateDirectory does nothing if the folder exists, so repeated calls are harmless;
            // only the path is built, no file is created.
            Directory.CreateDirectory(directory);
            return Path.Combine(directory, fileName);
        }

        private string GetExportFilePath(string directory, string fileName) => GetTempFilePath(directory, fileName);

        private void Show_SourceType_Credential(string type)
        {
            ExchangeLogin login = new ExchangeLogin { box_title = "Source Office 365 / Exchange", Owner = this };
            // ShowDialog blocks until the dialog closes, so every value below is read before
            // Dispose.
            login.ShowDialog();
            source_exchange_client = login.exchange_client;
            source_usertype = login.usertype;
            source_defaultusername = login.email_address;
            source_connecting_thread = login.connecting_thread;
            source_MailBoxList = login.MailBoxList;
            login.Dispose();
            // The mailbox list is only read when the login reports a connection; each entry is
            // tagged with the given type.
            if (source_connecting_thread)
            {
                SourceMenuButton.Enabled = false;
                foreach (string mailbox in source_MailBoxList)
                {
                    mailboxMigrationList.Add(new MigrationMailbox { SourceMailbox = mailbox, sourceType = type });
                }
                folderListView.AddObjects(mailboxMigrationList);
                // The destination can only be chosen after a connected source.
                DestinationMenuButton.Enabled = true;
            }
        }

        private void ShowDestinationExchangeCredential()
        {
            ExchangeLogin login = new ExchangeLogin { box_title = "Destination Office 365 / Exchange", Owner = this };
            login.ShowDialog();
            dest_exchange_client = login.exchange_client;
            SetDestination(login);
            login.Dispose();
        }

        private void Show_DestinationType_Credential(string type)
        {
            IMAPLogin login = new IMAPLogin { box_title = "Destination IMAP Server", Owner = this };
            login.ShowDialog();
            dest_imap_client = login.imap_client;
            SetDestination(login);
            login.Dispose();
        }

        /// <summary>
        /// The fields are overwritten even when the dialog reports no connection, but automatic
        /// mapping runs only when it does.
        /// </summary>
        private void SetDestination(CredentialDialog login)
        {
            dest_usertype = login.usertype;
            dest_defaultusername = login.email_address;
            dest_connecting_thread = login.connecting_thread;
            dest_MailBoxList = login.MailBoxList;
            if (dest_connecting_thread)
            {
                auto_mapping_source_destination();
            }
        }
    }
}
