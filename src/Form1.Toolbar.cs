/*
 * Toolbar and menu handlers of the migration form: they pick the source and destination kinds, set
 * the scope checkboxes to match, load source mailboxes into the list view, reset connection state,
 * and start the migration on a background worker. StartMigration relies on fields that the
 * connection steps fill: both mailbox lists and the message limit mode. The source handlers set
 * the shared sourceType string that LoadImapMailboxes stamps onto each queued mailbox.
 * OnResetClick puts those shared fields back to their starting values.
 */
namespace EWS2EWSMigrations
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Management;
    using System.Management.Automation;

    using Paravit;

    using System.Net.Sockets;
    using System.Diagnostics;
    using Microsoft.Win32;
    using Microsoft.Exchange.WebServices.Data;
    using System.Net.NetworkInformation;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Checks run in order (source list, destination list, message limit mode); the first that
        /// fails is reported both as a status message and in a message box, and the method returns
        /// without changing any state.
        /// </summary>
        private void StartMigration(object o, EventArgs ex) {
            if (source_MailBoxList == null) {
                ShowMessage("Please connect to source first!");
                System.Windows.Forms.MessageBox.Show("Please connect to source first!");
                return;
            }
            if (dest_MailBoxList == null) {
                ShowMessage("Please connect to destination first!");
                System.Windows.Forms.MessageBox.Show("Please connect to destination first!");
                return;
            }
            // An empty messageLimitMode is the sign that the visible mailbox has not been loaded
            // yet.
            if (messageLimitMode == "") {
                ShowMessage("Please load the visiable mailbox!");
                System.Windows.Forms.MessageBox.Show("Please load the visiable mailbox!");
                return;
            }

            isBusy = true;
            ResetListToolButton.Enabled = false;

            // A new worker is built on each call, so the IsBusy check below is always false and
            // RunMigration is always started; only DoWork is attached here.
            migrationWorker = new BackgroundWorker();
            migrationWorker.WorkerReportsProgress = true;
            migrationWorker.WorkerSupportsCancellation = true;

            migrationWorker.DoWork += new DoWorkEventHandler(RunMigration);

            if (!migrationWorker.IsBusy) {
                migrationWorker.RunWorkerAsync();
            }
            // Start and option controls are disabled after the worker starts, so the settings stay
            // fixed during the run; nothing in this file enables them again.
            startButton.Enabled = false;
            StartMigrationToolButton.Enabled = false;
            MigrateAllCheck.Enabled = false;
            optionsGroup.Enabled = false;
        }

        private void OnSourceMenuClick(object o, EventArgs e) {
        }

        private void OnDestinationMenuClick(object o, EventArgs e) {
        }

        private void OnStartMenuClick(object o, EventArgs e) {
            // Null arguments are fine because StartMigration never reads its parameters.
            StartMigration(null, null);
        }

        private void OnExitProgramClick(object o, System.EventArgs e) {
            ConfirmExit();
        }

        private void OnRestartClick(object o, EventArgs e) {
            // On Yes, a hidden cmd.exe pings loopback twice, about a one-second delay, before
            // starting this executable again, which gives the exiting instance time to close.
            DialogResult result = System.Windows.Forms.MessageBox.Show("Do you really want to close this product?", "Stop Migration", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes) {
                Application.Exit();
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() {
                    Arguments = "/C ping 127.0.0.1 -n 2 && \"" + Application.ExecutablePath + "\"",
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                    CreateNoWindow = true,
                    FileName = "cmd.exe"
                });
                Application.Exit();
            }
        }

        private void OnActivateClick(object o, EventArgs e) {
            // The local starts as null, so the check always passes and a new dialog opens on each
            // click.
            ActivateSoftware activation = null;
            if (activation == null)
            {
                // This form stays disabled while the modal activation dialog is open; the
                // FormClosed handler enables it again.
                this.Enabled = false;
                activation = new ActivateSoftware();
                activation.Owner = this;
                activation.License = License;

                activation.StartPosition = FormStartPosition.CenterScreen;
                activation.FormClosed += delegate { this.Enabled = true; activation = null; };
                activation.ShowDialog();
            }
        }

        private void OnSourceExchangeSelected(object sender, EventArgs e) {
            // An Exchange source turns on migrate-all and forces every item type to checked and
            // locked, so all item types are included.
            sourceType = "office365";
            Show_SourceType_Credential(sourceType);
            MigrateAllCheck.Enabled = true;
            MigrateAllCheck.Checked = true;

            IncludeMailCheck.Enabled = false;
            IncludeMailCheck.Checked = true;

            IncludeContactsCheck.Enabled = false;
            IncludeContactsCheck.Checked = true;

            IncludeCalendarCheck.Enabled = false;
            IncludeCalendarCheck.Checked = true;

            IncludeTasksCheck.Enabled = false;
            IncludeTasksCheck.Checked = true;

            IncludeNotesCheck.Enabled = false;
            IncludeNotesCheck.Checked = true;
        }

        /// <summary>
        /// ShowDialog blocks until the IMAP login closes. Both FormClosed handlers then run in the
        /// order they were added: first this form is re-enabled, then the ClosedHandler, which
        /// holds the dialog and this form. Only after that is source_connecting_thread read.
        /// </summary>
        private void LoadImapMailboxes(string type) {
            IMAPLogin imapLogin = null;
            if (imapLogin == null)
            {
                imapLogin = new IMAPLogin();
                imapLogin.Owner = this;
                imapLogin.box_title = "Source IMAP Server";

                imapLogin.StartPosition = FormStartPosition.CenterScreen;
                imapLogin.FormClosed += delegate { this.Enabled = true; imapLogin = null; };
                imapLogin.FormClosed += new ClosedHandler { ImapLogin = imapLogin, OwnerForm = this }.HandleFormClosed;
                imapLogin.ShowDialog();
            }

            if (source_connecting_thread) {
                SourceMenuButton.Enabled = false;
                // Each source mailbox name becomes one MigrationMailbox, tagged with the given
                // source type and appended to the shared migration list.
                foreach (string mailbox in source_MailBoxList) {
                    MigrationMailbox migrationMailbox = new MigrationMailbox();
                    migrationMailbox.SourceMailbox = mailbox;
                    migrationMailbox.sourceType = type;
                    mailboxMigrationList.Add(migrationMailbox);
                }
                if (mailboxMigrationList != null) {
                    // The whole list is added to the view, and the destination menu is unlocked as
                    // the next step.
                    folderListView.AddObjects(mailboxMigrationList);
                    DestinationMenuButton.Enabled = true;
                }
            }
        }

        private void OnSourceImapSelected(object o, EventArgs e) {
            // An IMAP source turns migrate-all off and locks the options so that only mail is
            // included, then loads the mailboxes with type "onpremise".
            sourceType = "onpremise";
            MigrateAllCheck.Enabled = false;
            MigrateAllCheck.Checked = false;

            IncludeMailCheck.Enabled = false;
            IncludeMailCheck.Checked = true;

            IncludeContactsCheck.Enabled = false;
            IncludeContactsCheck.Checked = false;

            IncludeCalendarCheck.Enabled = false;
            IncludeCalendarCheck.Checked = false;

            IncludeTasksCheck.Enabled = false;
            IncludeTasksCheck.Checked = false;

            IncludeNotesCheck.Enabled = false;
            IncludeNotesCheck.Checked = false;
            LoadImapMailboxes(sourceType);
        }

        private void OnResetClick(object o, EventArgs e) {
            // The view and migration list are cleared, and the source settings go back to an
            // Exchange source with no credentials or clients. The mailbox lists are replaced with
            // empty lists rather than null.
            folderListView.Clear();
            mailboxMigrationList = new List<MigrationMailbox>();

            sourceType = "office365";
            source_defaultusername = "";
            source_usertype = "";
            source_connecting_thread = false;
            source_exchange_client = null;
            source_MailBoxList = new List<string>();
            source_imap_client = null;
            SourceMenuButton.Enabled = true;

            dest_defaultusername = "";
            dest_usertype = "";
            dest_connecting_thread = false;
            dest_exchange_client = null;
            dest_MailBoxList = new List<string>();
        }

        private void OnDestExchangeSelected(object o, EventArgs e) {
            // Only the type and the credential prompt are set here; the option checkboxes are left
            // as they are.
            DestinationType = "office365";
            ShowDestinationExchangeCredential();
        }

        private void OnDestImapSelected(object o, EventArgs e) {
            DestinationType = "onpremise";
            Show_DestinationType_Credential(DestinationType);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
