/*
 * Moves mail in both directions between an IMAP server and Exchange Web Services, using form
 * fields for the clients, the export directory, the trial limit and the shared root-prefix flag.
 * In the IMAP-to-Exchange path, MigrateImapFoldersToExchange walks the folder tree depth first and
 * lists each folder's messages page by page through ListImapMessages. It then fetches each message
 * and hands it to UploadMailMessage, which writes it to a temporary .eml file and saves it to
 * Exchange as MIME content. In the Exchange-to-IMAP path, MigrateExchangeFolders walks Exchange
 * folders, gathers items with GetExchangeItems, makes the matching IMAP path with EnsureImapFolder
 * and appends each message's MIME. UI updates are sent through startButton.Invoke whenever the
 * caller is not on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;
using Aspose.Email.Clients.Imap;

namespace EWS2EWSMigrations
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Converts an Aspose message into an EWS message by round-tripping it through an .eml file
        /// on disk, then saves it into the destination folder. A failure in the EWS save is logged
        /// and the method continues. Any earlier failure is shown to the user in a message box.
        /// </summary>
        private void UploadMailMessage(Microsoft.Exchange.WebServices.Data.FolderId destinationFolderID, Aspose.Email.MailMessage srcMessage)
        {
            try
            {
                // The export directory is created on demand, because the temporary .eml file below
                // is written into it.
                if (!System.IO.Directory.Exists(exportDirectory))
                {
                    System.IO.Directory.CreateDirectory(exportDirectory);
                }
                // The random ten-digit number from GetFormNumber keeps concurrent or repeated
                // uploads from choosing the same temporary file name in the shared export
                // directory.
                string fn = GetTempFilePath(exportDirectory, "FormNumber_" + GetFormNumber() + ".eml");
                srcMessage.Save(fn, Aspose.Email.SaveOptions.DefaultEml);
                // The new message is bound to the destination Exchange service, so its Save call
                // below goes to the destination mailbox and not the source.
                Microsoft.Exchange.WebServices.Data.EmailMessage myMessage = new Microsoft.Exchange.WebServices.Data.EmailMessage(dest_exchange_client);
                using (FileStream fileStream = new FileStream(fn, System.IO.FileMode.Open, FileAccess.Read))
                {
                    // The buffer is sized to the whole file, and the loop keeps calling Read
                    // because one Read may return fewer bytes than asked for. For example, a
                    // 5000-byte file might arrive as 4096 bytes and then 904, and a return of 0
                    // ends the loop early at end of stream.
                    byte[] fileData = new byte[fileStream.Length];
                    int numBytesToRead = (int)fileStream.Length;
                    int numBytesRead = 0;
                    while (numBytesToRead > 0)
                    {
                        int n = fileStream.Read(fileData, numBytesRead, numBytesToRead);
                        if (n == 0)
                            break;
                        numBytesRead += n;
                        numBytesToRead -= n;
                    }
                    // The raw bytes of the saved .eml become the message's MIME content, with
                    // US-ASCII given as the character set, so Exchange rebuilds headers, body and
                    // attachments from the file.
                    myMessage.MimeContent = new Microsoft.Exchange.WebServices.Data.MimeContent("US-ASCII", fileData);
                    fileStream.Close();
                }
                // Both MAPI properties are set by tag number, because they have no first-class EWS
                // property.
                Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition PR_MESSAGE_FLAGS = new Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition(0xE07, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer);
                // The SystemTime property 0xE06 receives the source message's Date, so the copied
                // item keeps the original timestamp instead of the upload time.
                myMessage.SetExtendedProperty(new Microsoft.Exchange.WebServices.Data.ExtendedPropertyDefinition(0xE06, Microsoft.Exchange.WebServices.Data.MapiPropertyType.SystemTime), srcMessage.Date);
                // Setting the message-flags property to exactly 1 replaces any flag bits Exchange
                // would otherwise derive for the new item.
                myMessage.SetExtendedProperty(PR_MESSAGE_FLAGS, 1);
                // The save has its own try block so that a rejected message is only logged, and
                // execution still reaches the deletion of the temporary file below.
                try
                {
                    myMessage.Save(destinationFolderID);
                }
                catch (Exception ex)
                {
                    WriteLineToLogs("Exception Caught: " + ex.Message);
                }
                // The temporary file is removed after each upload attempt, whether or not the save
                // succeeded.
                System.IO.File.Delete(fn);
                myMessage = null;
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }
        /// <summary>
        /// Builds a ten-digit decimal string from a fresh GUID, for use in temporary file names.
        /// </summary>
        public string GetFormNumber()
        {
            Guid g = Guid.NewGuid();
            byte[] bits = g.ToByteArray();
            // The GUID's 16 bytes are folded into one 32-bit value by XOR-ing its four 4-byte
            // words. Different GUIDs can still fold to the same value.
            uint cT = BitConverter.ToUInt32(bits, 0) ^ BitConverter.ToUInt32(bits, 4) ^
                      BitConverter.ToUInt32(bits, 8) ^ BitConverter.ToUInt32(bits, 12);
            // The format pads with leading zeros, and a uint has at most 10 digits, so the result
            // is always exactly ten characters. For example, 42 becomes "0000000042".
            return cT.ToString("0000000000");
        }
        /// <summary>
        /// Selects the named folder on the source IMAP client and collects the info records of
        /// every message in it, 100 per page. Because the folder stays selected after this returns,
        /// callers can fetch the listed messages by UniqueId.
        /// </summary>
        private List<Aspose.Email.Clients.Imap.ImapMessageInfo> ListImapMessages(string folder_name)
        {
            List<Aspose.Email.Clients.Imap.ImapMessageInfo> messages = new ImapMessageInfoCollection();
            // IMAP unique IDs are only meaningful within the selected folder, so this selection
            // must stay in place while the caller fetches the messages.
            source_imap_client.SelectFolder(folder_name);
            // Asks for the first page of 100 message summaries; later pages are requested through
            // NextPage.
            Aspose.Email.Clients.Imap.ImapPageInfo pageItems = source_imap_client.ListMessagesByPage(100);
            int itemCount = pageItems.TotalCount;
            try
            {
                // The loop stops when NextPage is null, when the page reports itself as the last
                // one, or when fetching a page throws. In each case the messages gathered so far
                // are returned.
                do
                {
                    if (pageItems != null)
                    {
                        foreach (var imapMessageInfoItem in pageItems.Items)
                        {
                            try
                            {
                                // Each add is guarded on its own, so one failing item does not
                                // stop the rest of the page from being collected.
                                messages.Add(imapMessageInfoItem);
                            }
                            catch
                            {
                            }
                        }
                        try
                        {
                            // A null NextPage means the current page was the last one, so the loop
                            // breaks without another server request.
                            if (pageItems.NextPage != null)
                            {
                                pageItems = source_imap_client.ListMessagesByPage(pageItems.NextPage);
                            }
                            else
                            {
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure while fetching the next page is logged, and the list stops
                            // with the pages already read.
                            WriteLineToLogs("Exception Caught: " + ex.Message);
                            break;
                        }
                    }
                }
                while (pageItems.LastPage == false);
            }
            catch { }
            // Any other exception is swallowed by the outer catch, so callers may receive a
            // partial list and never null.
            return messages;
        }
        /// <summary>
        /// Recursively copies a set of IMAP folders into Exchange. Subfolders are handled before
        /// their parent's own messages. Each folder gets a matching Exchange mail folder, and, when
        /// mail is included, each of its messages is fetched and uploaded. Errors are logged per
        /// folder or per message so the walk continues.
        /// </summary>
        private void MigrateImapFoldersToExchange(Aspose.Email.Clients.Imap.ImapFolderInfoCollection childFolders, string currentFolderPath, string destinationmailbox)
        {
            foreach (Aspose.Email.Clients.Imap.ImapFolderInfo childFolder in childFolders)
            {
                try
                {
                    string oldName = childFolder.Name;
                    // The IMAP hierarchy delimiter is swapped for the platform path separator to
                    // form the destination path. On Windows, with "/" as the delimiter,
                    // "Inbox/Work" becomes "Inbox\Work".
                    string newName = oldName.Replace(source_imap_client.Delimiter, System.IO.Path.DirectorySeparatorChar.ToString());
                    // Children are migrated first, which makes the walk depth first. Their listing
                    // and selection finish before this folder's own messages are listed, so this
                    // folder ends up selected afterward.
                    if (childFolder.HasChildren)
                    {
                        Aspose.Email.Clients.Imap.ImapFolderInfoCollection subfolders = source_imap_client.ListFolders(childFolder.Name);
                        MigrateImapFoldersToExchange(subfolders, newName, destinationmailbox);
                    }
                    // Creates or finds the destination folder with the mail folder class; its Id
                    // is the target for every upload from this IMAP folder.
                    Microsoft.Exchange.WebServices.Data.Folder server_folder = GetOrCreateDestinationFolder(newName, "IPF.Note", destinationmailbox);
                    // Invoke runs the delegate on the UI thread and waits for it, so controls are
                    // only touched from that thread when this runs on a worker thread.
                    if (startButton.InvokeRequired)
                    {
                        startButton.Invoke(new MethodInvoker(delegate {
                            folderListView.Refresh();
                            string str1 = "Folder: " + childFolder.FolderType.ToString() + " : " + newName + " is being created.";
                            detailLabel.Text = str1;
                            statusLabel.Text = "Content Migration Progress";
                            statusLabel.Refresh();
                            detailLabel.Refresh();
                            WriteLineToLogs(str1);
                        }));
                    }
                    else
                        {
                        folderListView.Refresh();
                        string str = "Folder: " + childFolder.FolderType.ToString() + " : " + newName + " is being created.";
                        detailLabel.Text = str;
                        statusLabel.Text = "Content Migration Progress";
                        statusLabel.Refresh();
                        detailLabel.Refresh();
                        WriteLineToLogs(str);
                    }
                    bool start_migration_download = false;
                    try
                    {
                        // Listing the messages also selects this folder on the source client,
                        // which the FetchMessage calls below depend on.
                        List<Aspose.Email.Clients.Imap.ImapMessageInfo> listofmessagesDownload = ListImapMessages(childFolder.Name);
                        start_migration_download = true;
                        if (listofmessagesDownload != null)
                        {
                            if (start_migration_download == true)
                            {
                                // The total is fixed before the loop so the status text reads "n
                                // of total" even if messages are skipped.
                                int current_message_index = listofmessagesDownload.Count;
                                string tot_count = current_message_index.ToString();
                                int counter_id = 0;
                                if (startButton.InvokeRequired)
                                {
                                    startButton.Invoke(new MethodInvoker(delegate {
                                        progressBar.Style = ProgressBarStyle.Continuous;
                                        progressBar.Maximum = listofmessagesDownload.Count;
                                    }));
                                }
                                else
                                {
                                    progressBar.Style = ProgressBarStyle.Continuous;
                                    progressBar.Maximum = listofmessagesDownload.Count;
                                }
                                foreach (var cur_message_download in listofmessagesDownload)
                                {
                                    try
                                    {
                                        string str_subject = cur_message_download.Subject;
                                        // When the checkbox is cleared, the loop still runs and
                                        // reports progress, but no message is fetched or uploaded.
                                        if (IncludeMailCheck.Checked == true)
                                        {
                                            // The full message is downloaded by its unique ID from
                                            // the folder selected during listing.
                                            Aspose.Email.MailMessage sourceMessage = source_imap_client.FetchMessage(cur_message_download.UniqueId);
                                            if (sourceMessage != null)
                                            {
                                                UploadMailMessage(server_folder.Id, sourceMessage);
                                            }
                                        }
                                        if (start_migration_download == true)
                                        {
                                            // The delegate reads counter_id and str_subject while
                                            // Invoke blocks, so the values shown are the ones
                                            // current for this message.
                                            if (startButton.InvokeRequired)
                                            {
                                                startButton.Invoke(new MethodInvoker(delegate {
                                                    string str_1 = "Messages being copied: " + counter_id.ToString() + " of " + tot_count + " " + str_subject;
                                                    statusLabel.Text = str_1;
                                                    statusLabel.Refresh();
                                                    progressBar.Value = counter_id;
                                                    WriteLineToLogs(str_1);
                                                }));
                                            }
                                            else
                                            {
                                                // On the UI-thread path, the status line and
                                                // progress bar are updated only for messages with a
                                                // non-null subject.
                                                if (cur_message_download.Subject != null)
                                                {
                                                    currentStatusText = "Messages being copied: " + counter_id.ToString() + " of " + tot_count + " " + str_subject;
                                                    statusLabel.Text = currentStatusText;
                                                    statusLabel.Refresh();
                                                    progressBar.Value = counter_id;
                                                    WriteLineToLogs(currentStatusText);
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLineToLogs("Exception Caught: " + ex.Message);
                                    }
                                    // In "Trial" mode the loop ends after the message whose index
                                    // is 9. Indexes 0 through 9 are processed, so at most ten
                                    // messages per folder.
                                    if ((messageLimitMode == "Trial" && counter_id >= 9))
                                    {
                                        break;
                                    }
                                    counter_id++;
                                }
                                // After each folder, the progress bar and status line are reset so
                                // the next folder starts from zero.
                                if (startButton.InvokeRequired)
                                {
                                    startButton.Invoke(new MethodInvoker(delegate {
                                        progressBar.Style = ProgressBarStyle.Continuous;
                                        progressBar.Value = 0;
                                        statusLabel.Text = " ";
                                        statusLabel.Refresh();
                                        WriteLineToLogs(statusLabel.Text);
                                    }));
                                }
                                else
                                {
                                    progressBar.Style = ProgressBarStyle.Continuous;
                                    progressBar.Value = 0;
                                    statusLabel.Text = " ";
                                    statusLabel.Refresh();
                                    WriteLineToLogs(statusLabel.Text);
                                }
                            }
                        }
                    }
                    catch (Exception eeex)
                    {
                        // A failure in listing or in the progress setup is shown in the status
                        // line and logged, and the walk then moves on to the next folder.
                        if (startButton.InvokeRequired)
                        {
                            startButton.Invoke(new MethodInvoker(delegate {
                                statusLabel.Text = "Exception Caught: " + eeex.Message;
                                statusLabel.Refresh();
                                WriteLineToLogs(statusLabel.Text);
                            }));
                        }
                        else
                        {
                            statusLabel.Text = "Exception Caught: " + eeex.Message;
                            statusLabel.Refresh();
                            WriteLineToLogs(statusLabel.Text);
                        }
                    }
                }
                catch (Exception ee)
                {
                    // Any other failure for this folder, including folder creation, is logged and
                    // the loop continues with the next sibling.
                    WriteLineToLogs("Exception Caught: " + ee.Message);
                }
            }
        }
        /// <summary>
        /// Ensures a nested folder path exists on the destination IMAP server by creating each
        /// missing level from the top down. Returns that folder's info, or null on any failure.
        /// </summary>
        private Aspose.Email.Clients.Imap.ImapFolderInfo EnsureImapFolder(string old_folder_name)
        {
            try
            {
                Aspose.Email.Clients.Imap.ImapFolderInfo folder = null;
                string new_folder_name;
                bool retry_with_prefix;
                do
                {
                    retry_with_prefix = false;
                    // needsRootPrefix is a form field, so once it is set by a retry it stays set
                    // for later calls.
                    if (needsRootPrefix == true)
                    {
                        old_folder_name = "\\" + old_folder_name;
                    }
                    // Both separators are normalised to "/" before splitting, so paths built with
                    // Path.Combine and IMAP-style paths are handled alike.
                    old_folder_name = old_folder_name.Replace("\\", "/");
                    new_folder_name = "";
                    try
                    {
                        // Empty segments are dropped, so leading, trailing or doubled separators
                        // add no levels. For example, "\Inbox\\Work" yields "Inbox" and "Work".
                        foreach (string val in old_folder_name.Split(new string[] { "/", "\\" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            try
                            {
                                if (string.IsNullOrEmpty(val) == false)
                                {
                                    // The path grows one level at a time, and each prefix is
                                    // created if missing. With "." as the server delimiter,
                                    // "Inbox" and then "Inbox.Work" are checked or created.
                                    new_folder_name += val;
                                    if (dest_imap_client.ExistFolder(new_folder_name) != true)
                                    {
                                        dest_imap_client.CreateFolder(new_folder_name);
                                    }
                                    // The server's own delimiter is appended after each level, so
                                    // the accumulated name always ends with one trailing
                                    // delimiter.
                                    new_folder_name += dest_imap_client.Delimiter.ToString();
                                }
                            }
                            catch (Exception exx)
                            {
                                WriteLineToLogs("Exception Caught: " + exx.Message);
                                // A server error with this message text triggers one full retry
                                // with needsRootPrefix turned on. The check against the flag's
                                // prior value limits this to a single retry.
                                if (exx.Message.Contains("Folder does not exit") && needsRootPrefix == false)
                                {
                                    needsRootPrefix = true;
                                    retry_with_prefix = true;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                while (retry_with_prefix);
                // The trailing delimiter is dropped to get the final folder name. An empty path
                // leaves nothing to drop, so Substring throws and the method returns null.
                old_folder_name = new_folder_name.Substring(0, new_folder_name.Length - 1);
                // After the loop the leaf folder normally exists already; the create branch covers
                // the case where a segment failed earlier.
                if (dest_imap_client.ExistFolder(old_folder_name) == true)
                {
                    folder = dest_imap_client.GetFolderInfo(old_folder_name);
                }
                else
                {
                    dest_imap_client.CreateFolder(old_folder_name);
                    folder = dest_imap_client.GetFolderInfo(old_folder_name);
                }
                return folder;
            }
            catch (Exception ex)
            {
                // Callers receive null on failure, so they must handle a missing folder.
                WriteLineToLogs("Exception Caught: " + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Collects every item in an Exchange folder by paging through FindItems 100 items at a
        /// time, moving the view's offset forward until the server reports no more. On error, the
        /// items gathered so far are returned.
        /// </summary>
        private List<Item> GetExchangeItems(Microsoft.Exchange.WebServices.Data.Folder sourceFolder)
        {
            List<Item> messages = new List<Item>();
            List<ItemId> msgId = new List<ItemId>();
            Microsoft.Exchange.WebServices.Data.FindItemsResults<Microsoft.Exchange.WebServices.Data.Item> foundItems = null;
            // The same view object is reused, and only its Offset changes between requests.
            Microsoft.Exchange.WebServices.Data.ItemView itemview = new ItemView(100);
            try
            {
                do
                {
                    foundItems = source_exchange_client.FindItems(sourceFolder.Id, itemview);
                    if (foundItems != null)
                    {
                        foreach (Microsoft.Exchange.WebServices.Data.Item item in foundItems)
                        {
                            if (item != null)
                            {
                                messages.Add(item);
                            }
                        }
                        // The next request starts at the server-supplied offset. With 250 items
                        // the offsets are 0, 100 and 200, and the third page reports MoreAvailable
                        // false.
                        if (foundItems.NextPageOffset != null)
                        {
                            itemview.Offset = foundItems.NextPageOffset.Value;
                        }
                    }
                }
                while (foundItems.MoreAvailable == true);
            }
            catch (Exception ex)
            {
                // Errors are logged and the partial list is returned, so a folder can be migrated
                // incompletely without the caller knowing.
                WriteLineToLogs("Exception Caught: " + ex.Message);
            }
            return messages;
        }
        /// <summary>
        /// Recursively copies Exchange folders to the destination IMAP server. Subfolders are
        /// handled before each parent's messages. Only folders of class "IPF.Note" get an IMAP
        /// folder and content, and each item's MIME is loaded into an Aspose message and appended
        /// to it.
        /// </summary>
        private void MigrateExchangeFolders(Microsoft.Exchange.WebServices.Data.FindFoldersResults childFolders, string folderPath, string destinationmailbox)
        {
            foreach (Microsoft.Exchange.WebServices.Data.Folder childFolder in childFolders)
            {
                try
                {
                    string childFolderName = childFolder.DisplayName;
                    // The display path uses the platform separator, for example "Inbox\Projects";
                    // EnsureImapFolder later converts it to the IMAP delimiter.
                    string childFolderPath = System.IO.Path.Combine(folderPath, childFolderName);
                    // The recursion runs before the folder-class check, so subfolders of an
                    // unsupported folder are still visited. FolderView(Int32.MaxValue) asks for
                    // all direct children in one request.
                    if (childFolder.ChildFolderCount > 0)
                    {
                        Microsoft.Exchange.WebServices.Data.FindFoldersResults subfolders = source_exchange_client.FindFolders(childFolder.Id, new FolderView(Int32.MaxValue));
                        MigrateExchangeFolders(subfolders, childFolderPath, destinationmailbox);
                    }
                    // Only an exact "IPF.Note" class is migrated. Other classes, including
                    // subclasses such as "IPF.Note.X", fall to the else branch and are skipped.
                    if (childFolder.FolderClass == "IPF.Note")
                    {
                        // Creates or finds the full IMAP path for this folder; the returned info's
                        // Name is the append target for every message below.
                        Aspose.Email.Clients.Imap.ImapFolderInfo server_folder = EnsureImapFolder(childFolderPath);
                        try
                        {
                            // The new folder is selected and then subscribed, so mail clients that
                            // show only subscribed folders will list it. A failure here goes to
                            // the console only.
                            dest_imap_client.SelectFolder(server_folder.Name);
                            dest_imap_client.SubscribeFolder(dest_imap_client.CurrentFolder.Name);
                        }
                        catch (Exception eex1)
                        {
                            System.Console.WriteLine(eex1.Message);
                        }
                        if (startButton.InvokeRequired)
                        {
                            startButton.Invoke(new MethodInvoker(delegate {
                                folderListView.Refresh();
                                string str = "Folder: " + childFolder.FolderClass + " : " + childFolderPath + " is being created.";
                                detailLabel.Text = str;
                                statusLabel.Text = "Content Migration Progress";
                                statusLabel.Refresh();
                                detailLabel.Refresh();
                                WriteLineToLogs(str);
                            }));
                        }
                        else
                        {
                            folderListView.Refresh();
                            string str = "Folder: " + childFolder.FolderClass + " : " + childFolderPath + " is being created.";
                            detailLabel.Text = str;
                            statusLabel.Text = "Content Migration Progress";
                            statusLabel.Refresh();
                            detailLabel.Refresh();
                            WriteLineToLogs(str);
                        }
                        bool start_migration_download = false;
                        // Empty folders skip message migration entirely, but the folder itself has
                        // already been created.
                        if (childFolder.TotalCount > 0)
                        {
                            List<Item> listofmessagesDownload = null;
                            // When mail is excluded, the list stays null and the message loop
                            // below is skipped.
                            if (IncludeMailCheck.Checked == true)
                            {
                                if (childFolder.FolderClass != "IPF.Note.StorageQuotaWarning" || childFolder.FolderClass != "IPF.StickyNote" || childFolder.FolderClass != "IPF.Note.OutlookHomepage" || childFolder.FolderClass != "IPF.Files" || childFolder.FolderClass != "IPF.Note.OpenXmlDocuments")
                                {
                                    listofmessagesDownload = GetExchangeItems(childFolder);
                                    start_migration_download = true;
                                }
                            }
                            if (listofmessagesDownload != null)
                            {
                                if (start_migration_download == true)
                                {
                                    int current_message_index = listofmessagesDownload.Count;
                                    string tot_count = current_message_index.ToString();
                                    int counter_id = 0;
                                    if (startButton.InvokeRequired)
                                    {
                                        startButton.Invoke(new MethodInvoker(delegate {
                                            progressBar.Style = ProgressBarStyle.Continuous;
                                            progressBar.Maximum = listofmessagesDownload.Count;
                                        }));
                                    }
                                    else
                                    {
                                        progressBar.Style = ProgressBarStyle.Continuous;
                                        progressBar.Maximum = listofmessagesDownload.Count;
                                    }
                                    // Here counter_id counts messages actually appended, not loop
                                    // iterations, so the status and progress show successful
                                    // copies only.
                                    counter_id = 0;
                                    foreach (var cur_message_download in listofmessagesDownload)
                                    {
                                        try
                                        {
                                            string str_subject = cur_message_download.Subject;
                                            if (IncludeMailCheck.Checked == true)
                                            {
                                                try
                                                {
                                                    // FindItems results do not include the MIME content,
                                                    // so each item is bound again asking only for
                                                    // MimeContent.
                                                    Microsoft.Exchange.WebServices.Data.PropertySet basicPropSetAll = new Microsoft.Exchange.WebServices.Data.PropertySet(Microsoft.Exchange.WebServices.Data.ItemSchema.MimeContent);
                                                    Microsoft.Exchange.WebServices.Data.EmailMessage email = Microsoft.Exchange.WebServices.Data.EmailMessage.Bind(source_exchange_client, cur_message_download.Id, basicPropSetAll);
                                                    // The MIME bytes go through a temporary .eml file,
                                                    // because the message is loaded into Aspose by file
                                                    // path.
                                                    string filepath_eml = GetTempFilePath(exportDirectory, "temp_page_" + GetFormNumber() + ".eml");
                                                    using (FileStream fs = new FileStream(filepath_eml, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                                                        fs.Write(email.MimeContent.Content, 0, email.MimeContent.Content.Length);
                                                    // The temporary file is deleted right after loading,
                                                    // so every successful pass leaves no file behind.
                                                    Aspose.Email.MailMessage mailMessage = Aspose.Email.MailMessage.Load(filepath_eml);
                                                    System.IO.File.Delete(filepath_eml);
                                                    if (mailMessage != null)
                                                    {
                                                        // The message is appended to the destination folder
                                                        // by name; the append does not require that folder
                                                        // to be selected.
                                                        dest_imap_client.AppendMessage(server_folder.Name, mailMessage);
                                                        // counter_id moves forward only after a successful
                                                        // append. A failed message leaves it unchanged and
                                                        // is logged by the catch below.
                                                        current_message_index = counter_id;
                                                        counter_id = current_message_index + 1;
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLineToLogs("Exception Caught: " + ex.Message);
                                                }
                                            }
                                            if (start_migration_download == true)
                                            {
                                                if (startButton.InvokeRequired)
                                                {
                                                    startButton.Invoke(new MethodInvoker(delegate {
                                                        string str_1 = "Messages being copied: " + counter_id.ToString() + " of " + tot_count + " " + str_subject;
                                                        statusLabel.Text = str_1;
                                                        statusLabel.Refresh();
                                                        progressBar.Value = counter_id;
                                                        WriteLineToLogs(str_1);
                                                    }));
                                                }
                                                else
                                                {
                                                    if (cur_message_download.Subject != null)
                                                    {
                                                        currentStatusText = "Messages being copied: " + counter_id.ToString() + " of " + tot_count + " " + str_subject;
                                                        statusLabel.Text = currentStatusText;
                                                        statusLabel.Refresh();
                                                        progressBar.Value = counter_id;
                                                        WriteLineToLogs(currentStatusText);
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {

                                        }
                                        // Because counter_id counts successful appends, the trial
                                        // limit stops the loop once nine messages have been
                                        // appended. For example, after the ninth append counter_id
                                        // is 9 and the loop breaks.
                                        if ((messageLimitMode == "Trial" && counter_id >= 9))
                                        {
                                            break;
                                        }
                                    }
                                    // The progress bar and status line are reset after each folder
                                    // so the next folder's progress starts fresh.
                                    if (startButton.InvokeRequired)
                                    {
                                        startButton.Invoke(new MethodInvoker(delegate {
                                            progressBar.Style = ProgressBarStyle.Continuous;
                                            progressBar.Value = 0;
                                            statusLabel.Text = " ";
                                            statusLabel.Refresh();
                                            WriteLineToLogs(statusLabel.Text);
                                        }));
                                    }
                                    else
                                    {
                                        progressBar.Style = ProgressBarStyle.Continuous;
                                        progressBar.Value = 0;
                                        statusLabel.Text = " ";
                                        statusLabel.Refresh();
                                        WriteLineToLogs(statusLabel.Text);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // An unsupported folder class is logged, and continue moves to the next
                        // sibling without creating anything.
                        WriteLineToLogs("Unable to Create Folder. Folder Class not supported: " + childFolderPath);
                        continue;
                    }
                }
                catch (Exception exc1)
                {
                    // Any failure for this folder, such as in the folder search or in
                    // EnsureImapFolder, is logged and the walk goes on with the remaining
                    // siblings.
                    WriteLineToLogs("Exception Caught: " + exc1.Message);
                }
            }
        }
    }
}
