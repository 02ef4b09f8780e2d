/*
 * Assigns a destination to each source mailbox in the migration list and opens a modal mapping
 * dialog so the user can change one assignment. It keeps the "migrate all" checkbox and the five
 * per-type checkboxes in step, and runs the migration as BackgroundWorker DoWork code.
 * RunMigration walks mailboxMigrationList and picks a route for each entry. An Office 365 source
 * is bound through the EWS client (source_exchange_client), and an on-premise source is read
 * through the Aspose IMAP client (source_imap_client). Each route hands off to a folder-migration
 * routine for the destination type. GetOrCreateDestinationFolder builds a folder path in the EWS
 * destination, and MigrateImapFolders copies IMAP folders and messages depth-first. Because the
 * work runs off the UI thread, every control update is sent through startButton.Invoke whenever
 * InvokeRequired is true.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Clients.Imap;
using Microsoft.Exchange.WebServices.Data;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Management;

namespace EWS2EWSMigrations
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Sets DestinationType and DestinationMailbox on every list entry from the form-wide
        /// sourceType, DestinationType and user-type fields. Only the Office 365 to Office 365 case
        /// with user types other than "user" on both sides matches mailboxes by name. Every other
        /// handled pairing points all rows at the one dest_defaultusername account. The strings are
        /// compared exactly, so any other type value leaves the rows unchanged.
        /// </summary>
        public void auto_mapping_source_destination()
        {
                #region if source  is office 365
                if (sourceType == "office365")
                {
                    #region if destination is office 365
                    if (DestinationType == "office365")
                    {
                        #region if source destination user type is same
                        // Name matching is skipped only when both sides are "user". Any other
                        // pairing, including two non-user types, falls through to the else branch.
                        if (source_usertype == "user" && dest_usertype == "user")
                        {
                            foreach (var map in mailboxMigrationList)
                            {
                                map.DestinationType = "office365";
                                map.DestinationMailbox = dest_defaultusername;
                                // RefreshObject redraws just this row, so the grid shows the new
                                // destination without rebuilding the whole list.
                                folderListView.RefreshObject(map);
                            }
                        }
                        #endregion
                        #region if source destination user type is not same
                        else
                        {
                            foreach (var map in mailboxMigrationList)
                            {
                                map.DestinationType = "office365";
                                // Matching uses the part before '@'. A source whose local part is
                                // "x" gets the first destination whose local part is also "x", or
                                // an empty string when none matches.
                                map.DestinationMailbox = get_destination_mailbox_name(map.SourceMailbox);
                                folderListView.RefreshObject(map);
                            }
                        }
                        #endregion
                    }
                    #endregion
                    #region if destination is onpremise
                    else if (DestinationType == "onpremise")
                    {
                        foreach (var map in mailboxMigrationList)
                        {
                            map.DestinationMailbox = dest_defaultusername;
                            map.DestinationType = "onpremise";
                            folderListView.RefreshObject(map);
                        }
                    }
                    #endregion
                }
                #endregion
                #region else if source type is onpremise
                else if (sourceType == "onpremise")
                {

                    #region if destination is office 365
                    if (DestinationType == "office365")
                    {
                        foreach (var map in mailboxMigrationList)
                        {
                            map.DestinationType = "office365";
                            map.DestinationMailbox = dest_defaultusername;
                            folderListView.RefreshObject(map);
                        }
                    }
                    #endregion
                    #region if destination is onpremise
                    else if (DestinationType == "onpremise")
                    {
                        foreach (var map in mailboxMigrationList)
                        {
                            map.DestinationMailbox = dest_defaultusername;
                            map.DestinationType = "onpremise";
                            folderListView.RefreshObject(map);
                        }
                    }
                    #endregion
                }
                #endregion
                // This check decides only whether the migrate-all option is enabled and the grid
                // repainted after mapping. The loops above enumerate the list directly.
                if (mailboxMigrationList != null)
                {
                    MigrateAllCheck.Enabled = true;
                    folderListView.Refresh();
                }
        }
        /// <summary>
        /// Returns the first destination address whose text before '@' equals the source's text
        /// before '@'. The comparison is exact and case-sensitive. A string without '@' splits to
        /// itself, so a bare name can still match a bare name. Null or empty input, or no match,
        /// yields an empty string. Null and empty destination entries are skipped. dest_MailBoxList
        /// itself must be non-null because it is enumerated.
        /// </summary>
        public string get_destination_mailbox_name(string sourcemailbox)
        {
            string destmailbox = "";
            if (!string.IsNullOrEmpty(sourcemailbox))
            {
                string s = sourcemailbox.Split('@')[0];
                foreach (string d in dest_MailBoxList)
                {
                    if (!string.IsNullOrEmpty(d))
                    {
                        string est = d.Split('@')[0];
                        if (s == est)
                        {
                            destmailbox = d;
                            break;
                        }
                    }
                }
            }
            return destmailbox;
        }
        /// <summary>
        /// Linear search for the first entry whose SourceMailbox equals the argument. This never
        /// returns null: when nothing matches, the caller gets a fresh, unattached
        /// MigrationMailbox. Changes to that object do not reach the list.
        /// </summary>
        public MigrationMailbox getSourceMailbox(string mailbox)
        {
            MigrationMailbox selectedmb = new MigrationMailbox();
            foreach (MigrationMailbox m in mailboxMigrationList)
            {
                // An exception while checking one entry is swallowed, and the search continues
                // with the next entry.
                try
                {
                    if (m.SourceMailbox == mailbox)
                    {
                        selectedmb = m;
                        break;
                    }
                }
                catch
                {

                }
            }
            return selectedmb;
        }
        /// <summary>
        /// Updates every entry with the given source, not only the first, and redraws each changed
        /// row. The count guard only skips work on an empty list, so the list must already exist.
        /// </summary>
        public void ChangeMappingField(string source,string destination)
        {
            if (mailboxMigrationList.Count>0)
            {
                foreach (MigrationMailbox map in mailboxMigrationList)
                {
                    if (map.SourceMailbox == source)
                    {
                        map.DestinationMailbox = destination;
                        folderListView.RefreshObject(map);
                    }
                }
            }
        }
        /// <summary>
        /// Opens the mapping dialog for the selected grid row. If no row is selected, the first row
        /// is selected and the list gets focus, so the dialog still has a row to edit.
        /// </summary>
        public void ColumnMapping()
        {
            if (folderListView.Items.Count > 0)
            {
                if (folderListView.SelectedItem == null)
                {
                    folderListView.Items[0].Selected = true;
                    folderListView.Select();
                }

                if (folderListView.SelectedItem != null)
                {
                    string source = folderListView.SelectedItem.Text;
                    // The current destination is read from sub-item 2 of the row. This relies on
                    // the grid's column order, and reordering the columns would feed the dialog
                    // the wrong text.
                    string dest = folderListView.SelectedItem.SubItems[2].Text;
                    // The dialog opens only when the row has a source name and there is at least
                    // one destination mailbox to choose from.
                    if (source != "" && dest_MailBoxList.Count > 0)
                    {
                        // mappingForm doubles as an "already open" flag, so at most one mapping
                        // dialog exists at a time.
                        if (mappingForm == null)
                        {
                            // The matching list entry is passed as currentMailbox, so the dialog
                            // can work on that entry rather than on a copy of the text.
                            MigrationMailbox m = getSourceMailbox(source);
                            mappingForm = new Mapping();
                            mappingForm.Owner = this;
                            mappingForm.sourceMailbox = source;
                            mappingForm.OutlookMappingText = dest;
                            mappingForm.DestinationMailBoxList = dest_MailBoxList;
                            mappingForm.currentMailbox = m;
                            mappingForm.destination_exchange_client_ews = dest_exchange_client;
                            mappingForm.dest_usertype = dest_usertype;
                            mappingForm.StartPosition = FormStartPosition.CenterParent;
                            // Clearing the field on close lets the next selection open a new
                            // dialog. The refresh repaints any mapping the dialog changed.
                            mappingForm.FormClosed += new FormClosedEventHandler((o,s)=>{
                                mappingForm = null;
                                folderListView.Refresh();
                            });
                            // ShowDialog blocks here until the user closes the dialog, so the
                            // close handler has already run when the call returns.
                            mappingForm.ShowDialog();
                        }
                    }
                }
            }
        }
        private void OnSourceNotLoaded(object sender, EventArgs e)
        {

        }

        private void OnDestinationNotLoaded(object sender, EventArgs e)
        {
            
        }

        private void OnMappingKeyPress(object sender, KeyPressEventArgs e)
        {

        }

        /// <summary>
        /// Guards run in order before the mapping dialog opens. A running migration blocks it
        /// first. Then a source or destination list that was never loaded shows a message and
        /// stops. The dialog opens only when both lists have entries.
        /// </summary>
        private void OnMappingSelectionChanged(object sender, EventArgs e)
        {
            if (isBusy)
            {
                MessageBox.Show("ToolStripButton Clicked");
                return;
            }

            if (source_MailBoxList == null)
            {
                MessageBox.Show("Non Office 365 Users not login...");
                OnSourceNotLoaded(null, null);
                return;
            }
            if (dest_MailBoxList == null)
            {
                OnDestinationNotLoaded(null, null);
                MessageBox.Show("Office 365 Users not login...");
                return;
            }

            if (source_MailBoxList.Count > 0 && dest_MailBoxList.Count > 0)
            {
                ColumnMapping();
            }
        }

        /// <summary>
        /// Checking "migrate all" ticks all five content options and disables the option group, so
        /// they cannot be changed one by one. Unchecking it re-enables the group for individual
        /// editing.
        /// </summary>
        private void OnSelectAllChanged(object sender, EventArgs e)
        {
            if (MigrateAllCheck.Checked)
            {
                IncludeMailCheck.Checked = true;
                IncludeContactsCheck.Checked = true;
                IncludeCalendarCheck.Checked = true;
                IncludeTasksCheck.Checked = true;
                IncludeNotesCheck.Checked = true;
                optionsGroup.Enabled = false;
            }
            else
            {
                optionsGroup.Enabled = true;
                IncludeMailCheck.Checked = false;
                IncludeContactsCheck.Checked = true;
                IncludeCalendarCheck.Checked = true;
                IncludeTasksCheck.Checked = true;
                IncludeNotesCheck.Checked = true;
            }
        }

        /// <summary>
        /// Ticks "migrate all" and locks the option group once all five content options are
        /// checked. None of these handlers ever clears "migrate all".
        /// </summary>
        private void OnMailOptionChanged(object sender, EventArgs e)
        {
            if (IncludeMailCheck.Checked && IncludeContactsCheck.Checked && IncludeCalendarCheck.Checked && IncludeTasksCheck.Checked && IncludeNotesCheck.Checked)
            {
                MigrateAllCheck.Checked = true;
                optionsGroup.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the same all-five rule as the mail handler, so any checkbox can complete the
        /// set.
        /// </summary>
        private void OnContactsOptionChanged(object sender, EventArgs e)
        {
            if (IncludeMailCheck.Checked && IncludeContactsCheck.Checked && IncludeCalendarCheck.Checked && IncludeTasksCheck.Checked && IncludeNotesCheck.Checked)
            {
                MigrateAllCheck.Checked = true;
                optionsGroup.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the same all-five rule as the mail handler.
        /// </summary>
        private void OnCalendarOptionChanged(object sender, EventArgs e)
        {
            if (IncludeMailCheck.Checked && IncludeContactsCheck.Checked && IncludeCalendarCheck.Checked && IncludeTasksCheck.Checked && IncludeNotesCheck.Checked)
            {
                MigrateAllCheck.Checked = true;
                optionsGroup.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the same all-five rule as the mail handler.
        /// </summary>
        private void OnTasksOptionChanged(object sender, EventArgs e)
        {
            if (IncludeMailCheck.Checked && IncludeContactsCheck.Checked && IncludeCalendarCheck.Checked && IncludeTasksCheck.Checked && IncludeNotesCheck.Checked)
            {
                MigrateAllCheck.Checked = true;
                optionsGroup.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the same all-five rule as the mail handler.
        /// </summary>
        private void OnNotesOptionChanged(object sender, EventArgs e)
        {
            if (IncludeMailCheck.Checked && IncludeContactsCheck.Checked && IncludeCalendarCheck.Checked && IncludeTasksCheck.Checked && IncludeNotesCheck.Checked)
            {
                MigrateAllCheck.Checked = true;
                optionsGroup.Enabled = false;
            }
        }


        /// <summary>
        /// On Yes, isBusy is cleared and then the application exits. On No, nothing changes.
        /// </summary>
        private void ConfirmExit()
        {
            var result = MessageBox.Show("Are you sure you want to Exit", "Election", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                isBusy = false;
                Application.Exit();
            }
        }
        private void OnExitClick(object sender, EventArgs e)
        {
            ConfirmExit();
        }
        /// <summary>
        /// BackgroundWorker DoWork handler, so it runs on a worker thread. An entry is processed
        /// only when it has both a source and a destination and migrate_process is set. Each
        /// exception is caught per mailbox, so one failure marks that row Failed and the loop goes
        /// on. ResetControlsState runs at the end in every case, including an empty or null list.
        /// </summary>
        private void RunMigration(object sender, DoWorkEventArgs e)
        {
            // Declared once, outside the loop. In the Office 365 branch it is reassigned before
            // each use, or the bind throws into that branch's catch.
            Folder mf_source = null;
            if (mailboxMigrationList != null)
            {
                if (mailboxMigrationList.Count > 0)
                {
                    foreach (MigrationMailbox m in mailboxMigrationList)
                    {
                        if (!string.IsNullOrEmpty(m.SourceMailbox) && !string.IsNullOrEmpty(m.DestinationMailbox) && m.migrate_process)
                        {
                            // The status is set before the row refresh so the grid shows
                            // In-Progress while the folders are copied.
                            m.MigrationsStatus = "In-Progress";
                            if (this.startButton.InvokeRequired)
                            {
                                this.startButton.Invoke(new MethodInvoker(delegate {
                                    folderListView.RefreshObject(m);
                                    string msg = "Migration Of The Mailbox Started";
                                    detailLabel.Text = msg;
                                    AddLog(msg);
                                    detailLabel.Refresh();
                                }));
                            }
                            else
                            {
                                folderListView.RefreshObject(m);
                                string msg = "Migration Of The Mailbox Started";
                                detailLabel.Text = msg;
                                AddLog(msg);
                                detailLabel.Refresh();
                            }
                                #region if source is office 365
                                // An entry whose sourceType matches neither value keeps the
                                // In-Progress status, but its migrate_process flag is still
                                // cleared below.
                                if (m.sourceType == "office365") 
                                {
                                    try
                                    {
                                        if (!string.IsNullOrEmpty(m.SourceMailbox))
                                        {
                                            // A FolderId that carries a mailbox address makes EWS
                                            // bind that mailbox's message root rather than the
                                            // signed-in account's own. This needs access rights on
                                            // that mailbox, and a denial lands in the catch below.
                                            FolderId folder_id = new FolderId(WellKnownFolderName.MsgFolderRoot, m.SourceMailbox);
                                            mf_source = Folder.Bind(source_exchange_client, folder_id);
                                        }
                                        else
                                        {
                                            mf_source = Folder.Bind(source_exchange_client, WellKnownFolderName.MsgFolderRoot);
                                        }

                                        #region if destination is office 365
                                        if (m.DestinationType == "office365")
                                        {
                                            if (mf_source != null)
                                            {
                                                // A FolderView of Int32.MaxValue asks for every
                                                // child folder of the source root in a single page.
                                                // The hand-off then starts from an empty destination
                                                // path.
                                                FindFoldersResults findFolderResults = source_exchange_client.FindFolders(mf_source.Id, new FolderView(Int32.MaxValue));
                                                string dest_folder_path = "";
                                                ProcessFolderTree(findFolderResults, dest_folder_path, m.DestinationMailbox);
                                            }
                                            // Completed is recorded once the hand-off returns
                                            // without throwing.
                                            m.MigrationsStatus = "Completed";
                                        }
                                        #endregion
                                        #region if destination is onpremise
                                        else if (m.DestinationType == "onpremise")
                                        {
                                            if (mf_source != null)
                                            {
                                                // Takes the same one-page listing of the source
                                                // root's child folders, this time handed to the
                                                // routine for an on-premise destination.
                                                FindFoldersResults findFolderResults = source_exchange_client.FindFolders(mf_source.Id, new FolderView(Int32.MaxValue));
                                                string dest_folder_path = "";
                                                MigrateExchangeFolders(findFolderResults, dest_folder_path, m.DestinationMailbox);
                                            }
                                            m.MigrationsStatus = "Completed";
                                        }
                                        #endregion
                                    }
                                    catch (Exception ex)
                                    {
                                        // Every exception in this branch is logged with the same
                                        // prefix, whatever its actual cause.
                                        AddLog("Insufficient access rights " + ex.Message);
                                        m.MigrationsStatus = "Failed";
                                    }
                                }
                                #endregion
                                #region else if source-->onpremise exchange
                                else if (m.sourceType == "onpremise")
                                {
                                    try
                                    {
                                        // For an on-premise source, folders come from the already
                                        // connected IMAP session. The entry's SourceMailbox is not
                                        // used to choose them here.
                                        if (m.DestinationType == "office365" )
                                        {
                                            ImapFolderInfoCollection folders = source_imap_client.ListFolders();
                                            string full_folder_name = "";
                                            MigrateImapFoldersToExchange(folders, full_folder_name, m.DestinationMailbox);
                                            m.MigrationsStatus = "Completed";
                                        }
                                        else if (m.DestinationType == "onpremise")
                                        {
                                            ImapFolderInfoCollection folders = source_imap_client.ListFolders();
                                            string full_folder_name = "";
                                            MigrateImapFolders(folders, full_folder_name, m.DestinationMailbox);
                                            m.MigrationsStatus = "Completed";
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        AddLog("Insufficient access rights " + ex.Message);
                                        m.MigrationsStatus = "Failed";
                                    }
                                }
                                #endregion
                                // Clearing the flag and repainting together on the UI thread keeps
                                // the grid in step with the flag. A later run then skips this
                                // entry whether it completed or failed.
                                if (startButton.InvokeRequired)
                                {
                                    startButton.Invoke(new MethodInvoker(delegate {
                                        m.migrate_process = false;
                                        folderListView.RefreshObject(m);
                                    }));
                                }
                                else
                                {
                                    m.migrate_process = false;
                                    folderListView.RefreshObject(m);
                                }
                        }
                    }
                }
            }

            // ResetControlsState touches controls, so it is marshalled to the UI thread when the
            // worker thread calls it.
            if (startButton.InvokeRequired)
            {
                startButton.Invoke(new MethodInvoker(ResetControlsState));
            }
            else
            {
                ResetControlsState();
            }
        }

        /// <summary>
        /// Runs after each IMAP folder's message loop. It returns the progress bar to 0 so the next
        /// folder's count starts from an empty bar, and logs the status text.
        /// </summary>
        private void PrepareProgressStart()
        {
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.Value = 0;
            statusLabel.Text = "Folder Migration Completed";
            statusLabel.Refresh();
            AddLog(statusLabel.Text);
        }

        /// <summary>
        /// Restores the controls so another run can be started. It also clears isBusy, which lets
        /// OnMappingSelectionChanged open the mapping dialog again.
        /// </summary>
        private void ResetControlsState()
        {
            statusLabel.Text = "Migration Completed";
            statusLabel.Refresh();
            AddLog(statusLabel.Text);
            detailLabel.Text = "Completed";
            detailLabel.Refresh();
            SourceMenuButton.Enabled = true;
            startButton.Enabled = true;
            MigrateAllCheck.Enabled = true;
            optionsGroup.Enabled = true;
            isBusy = false;
            StartMigrationToolButton.Enabled = true;
            ResetListToolButton.Enabled = true;
            progressBar.Style = ProgressBarStyle.Continuous;
        }

        /// <summary>
        /// Walks a path in the EWS destination mailbox one segment at a time and creates each
        /// missing folder. Every folder it creates, intermediate ones included, gets
        /// FolderClassName. It returns the deepest folder, or null if the root cannot be bound or
        /// any step fails.
        /// </summary>
        private Folder GetOrCreateDestinationFolder(string selectedfolderpath, string FolderClassName, string destinationmailbox)
        {
            try
            {
                // The path is split on the platform separator, which is '\' on Windows. Empty
                // segments are skipped further down, so a leading or doubled separator does no
                // harm.
                string[] folderhirarchy = selectedfolderpath.Split(Path.DirectorySeparatorChar);
                Folder mf_dest = null;
                try
                {
                    if (!string.IsNullOrEmpty(destinationmailbox))
                    {
                        try
                        {
                            // Only a "user" destination binds its own root. Any other user type
                            // binds the named mailbox's root, which needs rights on that mailbox.
                            if(dest_usertype != "user")
                            {
                                FolderId folder_id = new FolderId(WellKnownFolderName.MsgFolderRoot, destinationmailbox);
                                mf_dest = Folder.Bind(dest_exchange_client, folder_id);
                            }
                            else
                            {
                            mf_dest = Folder.Bind(dest_exchange_client, WellKnownFolderName.MsgFolderRoot);
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        mf_dest = Folder.Bind(dest_exchange_client, WellKnownFolderName.MsgFolderRoot);
                    }
                }
                catch (Exception ex)
                {
                    AddLog("Insufficient access rights " + ex.Message);
                }
                if (mf_dest != null)
                {
                    // Example for "Inbox\Projects": first look up "Inbox" under the root and step
                    // into it, then look up "Projects" under Inbox. Each lookup is one FindFolders
                    // call on the current folder.
                    foreach(string f in folderhirarchy)
                    {
                        if (!string.IsNullOrEmpty(f))
                        {
                                if (dest_exchange_client != null)
                                {
                                    try
                                    {
                                        FindFoldersResults childfolders = dest_exchange_client.FindFolders(mf_dest.Id, new FolderView(Int32.MaxValue));
                                        bool isfolderexistindest = false;
                                        foreach (Folder dest_sf in childfolders)
                                        {
                                            // Names are compared after ToLower, so "inbox" matches
                                            // "Inbox". The loop keeps scanning after a match, so
                                            // with duplicate names the last matching child is
                                            // used.
                                            if (dest_sf.DisplayName.ToLower() == f.ToLower())
                                            {
                                                isfolderexistindest = true;
                                                mf_dest = dest_sf;
                                            }
                                        }
                                        if (!isfolderexistindest)
                                        {
                                            Folder destfolder = new Folder(dest_exchange_client)
                                            {
                                                DisplayName = f,
                                                FolderClass = FolderClassName
                                            };
                                            // Save with the parent's Id creates the folder on the
                                            // server under the current folder. The new folder then
                                            // becomes the parent for the next segment.
                                            destfolder.Save(mf_dest.Id);
                                            mf_dest = destfolder;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        AddLog("Insufficient access rights " + ex.Message);
                                        // A failure at any segment returns null. Folders already
                                        // created for earlier segments stay in the mailbox.
                                        return null;
                                    }
                                }
                        }
                    }
                }
                return mf_dest;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Copies an IMAP folder tree between the source and destination IMAP clients. Subfolders
        /// are recursed into before the parent's own messages are copied. Each folder is mirrored
        /// in the destination, selected and subscribed, and its messages are fetched and appended
        /// one at a time. Errors are logged per message and per folder, so the walk continues past
        /// them.
        /// </summary>
        void MigrateImapFolders(ImapFolderInfoCollection folders, string full_folder_name, string destinationmailbox)
        {
            foreach (ImapFolderInfo folder in folders)
            {
                try
                {
                    // The server's hierarchy delimiter is swapped for a backslash. With delimiter
                    // "/", "Inbox/Work" becomes "Inbox\Work".
                    string folder_name = folder.Name.Replace(source_imap_client.Delimiter, @"\");
                    if (folder.HasChildren)
                    {
                        // Lists the children of this folder by its server-side name, then
                        // recurses, so the deepest folders are handled first.
                        ImapFolderInfoCollection subfolders = source_imap_client.ListFolders(folder.Name);
                        MigrateImapFolders(subfolders, folder_name, destinationmailbox);
                    }
                        // The returned folder's Name is used both for selecting and as the append
                        // target for every message of this folder.
                        ImapFolderInfo selectDestName = EnsureImapFolder(folder_name);
                        try
                        {
                            // Subscribing makes the folder show in IMAP clients that list only
                            // subscribed folders. A failure here is printed to the console, and
                            // copying still goes ahead.
                            dest_imap_client.SelectFolder(selectDestName.Name);
                            dest_imap_client.SubscribeFolder(dest_imap_client.CurrentFolder.Name);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                        if (startButton.InvokeRequired)
                        {
                            startButton.Invoke(new MethodInvoker(delegate {

                                folderListView.Refresh();
                                string msg = "Migrating IMAP " +  folder.FolderType.ToString() + " from " + folder_name + "...";
                                detailLabel.Text = msg;
                                statusLabel.Text = "In-Progress";
                                statusLabel.Refresh();
                                detailLabel.Refresh();
                                AddLog(msg);
                            }));
                        }
                        else
                        {
                            folderListView.Refresh();
                            string msg = "Migrating IMAP " + folder.FolderType.ToString() + " from " + folder_name + "...";
                            detailLabel.Text = msg;
                            statusLabel.Text = "In-Progress";
                            statusLabel.Refresh();
                            detailLabel.Refresh();
                            AddLog(msg);
                        }
                        bool messagefullinfo = false;
                        try
                        {
                            ImapMessageInfoCollection source_messages = (ImapMessageInfoCollection)ListImapMessages(folder.Name);
                            messagefullinfo = true;
                            if (source_messages != null)
                            {
                                #region if message full info true
                                if (messagefullinfo)
                                {
                                    // The total is captured once as text for the status line, and
                                    // the progress bar's maximum is set to the same message count.
                                    int total = source_messages.Count;
                                    string total_count = total.ToString();
                                    int count = 0;
                                    if (startButton.InvokeRequired)
                                    {
                                        startButton.Invoke(new MethodInvoker(delegate
                                        {
                                            this.progressBar.Style = ProgressBarStyle.Continuous;
                                            this.progressBar.Maximum = source_messages.Count;
                                        }));
                                    }
                                    else
                                    {
                                        this.progressBar.Style = ProgressBarStyle.Continuous;
                                        this.progressBar.Maximum = source_messages.Count;
                                    }
                                    foreach (ImapMessageInfo message in source_messages)
                                    {
                                        try
                                        {
                                            string subject = message.Subject;
                                            // With mail unchecked, nothing is fetched or appended,
                                            // but the loop still advances the counter and status.
                                            if (IncludeMailCheck.Checked)
                                            {

                                                // Each message is fetched in full by its unique ID
                                                // from the source folder, then appended to the
                                                // destination folder by name.
                                                MailMessage msg = source_imap_client.FetchMessage(message.UniqueId);
                                                if (msg != null)
                                                    dest_imap_client.AppendMessage(selectDestName.Name, msg);
                                            }
                                            if (messagefullinfo)
                                            {
                                                if (startButton.InvokeRequired)
                                                {
                                                    startButton.Invoke(new MethodInvoker(delegate
                                                    {
                                                        if (subject != null)
                                                        {
                                                            // count holds the number of messages handled before
                                                            // this one. The first message therefore reports 0,
                                                            // and the bar value stays between 0 and Maximum-1.
                                                            // Invoke waits for the delegate, so count is still
                                                            // current when the delegate reads it.
                                                            currentStatusText = "Migrating " + count + "th Out of " + total_count + " Message Subject:" + subject;
                                                            statusLabel.Text = currentStatusText;
                                                            statusLabel.Refresh();
                                                            progressBar.Value = count;
                                                            AddLog(currentStatusText);
                                                        }
                                                    }));
                                                }
                                                else if (message.Subject != null)
                                                {
                                                    currentStatusText = "Migrating " + count + "th Out of " + total_count + " Message Subject:" + subject;
                                                    statusLabel.Text = currentStatusText;
                                                    statusLabel.Refresh();
                                                    progressBar.Value = count;
                                                    AddLog(currentStatusText);
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            AddLog("Exception Caught: " + ex.Message);
                                        }
                                        // In Trial mode the loop stops after the message handled
                                        // with count 9, so at most ten messages are processed per
                                        // folder.
                                        if (messageLimitMode == "Trial")
                                        {
                                            if (count >= 9)
                                            {
                                                break;
                                            }
                                        }
                                        count++;
                                    }

                                    // Runs once per folder after its message loop, on the UI
                                    // thread.
                                    if (startButton.InvokeRequired)
                                    {
                                        startButton.Invoke(new MethodInvoker(PrepareProgressStart));
                                    }
                                    else
                                    {
                                        PrepareProgressStart();
                                    }
                                }
                                #endregion
                            }
                        }
                        catch (Exception ex)
                        {
                            if (startButton.InvokeRequired)
                            {
                                startButton.Invoke(new MethodInvoker(delegate
                                {
                                    statusLabel.Text = "Insufficient access rights " + ex.Message;
                                    statusLabel.Refresh();
                                    AddLog(statusLabel.Text);
                                }));
                            }
                            else
                            {
                                statusLabel.Text = "Insufficient access rights " + ex.Message;
                                statusLabel.Refresh();
                                AddLog(statusLabel.Text);
                            }
                        }
                }
                catch (Exception ex)
                {
                    // Catches anything else for this folder, including a failure to list its
                    // children, and moves on to the next sibling.
                    AddLog("Insufficient access rights " + ex.Message);
                }
            }
        }
    }
}
