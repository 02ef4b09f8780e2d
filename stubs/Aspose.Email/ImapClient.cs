// Stand-in for Aspose.Email, written from the program's calls.
// The work is handed to MailKit's ImapClient.
using System;
using System.Collections.Generic;
using System.Linq;
using MailKit;
using MailKit.Search;
using MailKit.Security;

namespace Aspose.Email.Clients.Imap
{
    /// <summary>An IMAP connection, connected and authenticated by the constructor.</summary>
    public class ImapClient
    {
        private readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();
        private IMailFolder current;

        /// <summary>Connects and logs in at once; MailKit's exception (with the server's message) goes through.</summary>
        public ImapClient(string host, int port, string username, string password)
        {
            try
            {
                client.Connect(host, port, SecureSocketOptions.Auto);
                client.Authenticate(username, password);
            }
            catch
            {
                client.Dispose();
                throw;
            }
        }

        private FolderNamespace Personal => client.PersonalNamespaces[0];

        /// <summary>The personal namespace's directory separator.</summary>
        public string Delimiter => Personal.DirectorySeparator.ToString();

        /// <summary>The folder last selected (null before any SelectFolder).</summary>
        public ImapFolderInfo CurrentFolder { get; private set; }

        public void SelectFolder(string folderName)
        {
            var folder = client.GetFolder(folderName);
            folder.Open(FolderAccess.ReadWrite);
            current = folder;
            CurrentFolder = new ImapFolderInfo(folder);
        }

        /// <summary>The top-level folders of the personal namespace, INBOX included.</summary>
        public ImapFolderInfoCollection ListFolders()
        {
            var folders = client.GetFolder(Personal).GetSubfolders(false).ToList();
            if (!folders.Any(f => string.Equals(f.FullName, client.Inbox.FullName, StringComparison.OrdinalIgnoreCase)))
                folders.Insert(0, client.Inbox);
            return ToCollection(folders);
        }

        /// <summary>The direct children of the folder.</summary>
        public ImapFolderInfoCollection ListFolders(string folderName) =>
            ToCollection(client.GetFolder(folderName).GetSubfolders(false));

        public ImapPageInfo ListMessagesByPage(int itemsPerPage) =>
            ListMessagesByPage(new PageInfo { PageOffset = 0, ItemsPerPage = itemsPerPage });

        /// <summary>One page of the current folder, by UID order.</summary>
        public ImapPageInfo ListMessagesByPage(PageInfo page)
        {
            if (current == null)
                throw new InvalidOperationException("No folder is selected.");
            int offset = Math.Max(0, page.PageOffset);
            int size = Math.Max(1, page.ItemsPerPage);
            var uids = current.Search(SearchQuery.All);
            var items = new ImapMessageInfoCollection();
            if (offset < uids.Count)
            {
                var pageUids = uids.Skip(offset).Take(size).ToList();
                var summaries = current.Fetch(pageUids, MessageSummaryItems.UniqueId | MessageSummaryItems.Envelope);
                foreach (var s in summaries.OrderBy(s => s.UniqueId.Id))
                    items.Add(new ImapMessageInfo { UniqueId = s.UniqueId.ToString(), Subject = s.Envelope?.Subject });
            }
            return new ImapPageInfo
            {
                Items = items,
                TotalCount = uids.Count,
                NextPage = new PageInfo { PageOffset = offset + size, ItemsPerPage = size },
                LastPage = offset >= uids.Count,
            };
        }

        /// <summary>A message of the current folder, by UID.</summary>
        public MailMessage FetchMessage(string uniqueId)
        {
            if (current == null)
                throw new InvalidOperationException("No folder is selected.");
            return new MailMessage(current.GetMessage(UniqueId.Parse(uniqueId)));
        }

        /// <summary>Appends the message; returns its new UID, or "" when the server doesn't say.</summary>
        public string AppendMessage(string folderName, MailMessage message)
        {
            var uid = client.GetFolder(folderName).Append(message.Mime);
            return uid?.ToString() ?? string.Empty;
        }

        public bool ExistFolder(string folderName)
        {
            try
            {
                client.GetFolder(folderName);
                return true;
            }
            catch (FolderNotFoundException)
            {
                return false;
            }
        }

        /// <summary>Creates a folder given by full name, under its parent (the part before the last delimiter).</summary>
        public void CreateFolder(string folderName)
        {
            int cut = string.IsNullOrEmpty(Delimiter) ? -1 : folderName.LastIndexOf(Delimiter, StringComparison.Ordinal);
            var parent = cut < 0 ? client.GetFolder(Personal) : client.GetFolder(folderName.Substring(0, cut));
            string leaf = cut < 0 ? folderName : folderName.Substring(cut + Delimiter.Length);
            parent.Create(leaf, true);
        }

        public ImapFolderInfo GetFolderInfo(string folderName) => new ImapFolderInfo(client.GetFolder(folderName));

        public void SubscribeFolder(string folderName) => client.GetFolder(folderName).Subscribe();

        private static ImapFolderInfoCollection ToCollection(IEnumerable<IMailFolder> folders)
        {
            var list = new ImapFolderInfoCollection();
            list.AddRange(folders.Select(f => new ImapFolderInfo(f)));
            return list;
        }
    }

    public class ImapFolderInfo
    {
        internal ImapFolderInfo(IMailFolder folder)
        {
            var a = folder.Attributes;
            Name = folder.FullName;
            if ((a & FolderAttributes.HasChildren) != 0)
                HasChildren = true;
            else if ((a & FolderAttributes.HasNoChildren) == 0)
                HasChildren = folder.GetSubfolders(false).Count > 0;

            if ((a & FolderAttributes.Inbox) != 0 || string.Equals(folder.FullName, "INBOX", StringComparison.OrdinalIgnoreCase))
                FolderType = "Inbox";
            else if ((a & FolderAttributes.Sent) != 0) FolderType = "Sent";
            else if ((a & FolderAttributes.Drafts) != 0) FolderType = "Drafts";
            else if ((a & FolderAttributes.Trash) != 0) FolderType = "Trash";
            else if ((a & FolderAttributes.Junk) != 0) FolderType = "Junk";
            else if ((a & FolderAttributes.Archive) != 0) FolderType = "Archive";
            else FolderType = "Normal";
        }

        /// <summary>The full name, e.g. "Projects/2024".</summary>
        public string Name { get; }
        public bool HasChildren { get; }
        /// <summary>"Inbox", "Sent", "Drafts", "Trash", "Junk", "Archive" or "Normal".</summary>
        public string FolderType { get; }
    }

    public class ImapFolderInfoCollection : List<ImapFolderInfo> { }

    public class ImapMessageInfo
    {
        public string UniqueId { get; internal set; }
        public string Subject { get; internal set; }
    }

    public class ImapMessageInfoCollection : List<ImapMessageInfo>
    {
        public ImapMessageInfoCollection() { }
    }

    /// <summary>
    /// One page of a folder's messages. LastPage is true for a page that starts at or past the
    /// end of the folder (and so holds no message), false otherwise: the program's loop adds a
    /// page's items and then fetches NextPage while LastPage is false, so every message is listed
    /// whatever the count, and the page it stops on is an empty one.
    /// </summary>
    public class ImapPageInfo
    {
        public ImapMessageInfoCollection Items { get; internal set; }
        public int TotalCount { get; internal set; }
        /// <summary>The page after this one; never null.</summary>
        public PageInfo NextPage { get; internal set; }
        public bool LastPage { get; internal set; }
    }
}
