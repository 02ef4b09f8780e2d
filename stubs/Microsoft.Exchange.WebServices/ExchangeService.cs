// A stand-in for the EWS Managed API and an Exchange server, keeping mailboxes in a
// folder on disk. It checks no password (a sign-in service is not rebuilt).
//
// Store layout:
// - The store is the folder that ExchangeService.Url names (a file: URL, e.g.
//   new Uri("file:///tmp/store")); Url.LocalPath is used.
// - A mailbox is a subfolder of the store named by its SMTP address
//   (e.g. store/alice@example.com). That folder is the mailbox's MsgFolderRoot.
// - A mail folder is a subfolder (nested to any depth) that records its FolderClass
//   in a file named ".folderclass" inside it (one line, e.g. IPF.Note, IPF.Contact,
//   IPF.Appointment, IPF.Task). A folder without that file counts as IPF.Note, so a
//   source mailbox can be laid out by hand.
// - An item is a file in a folder holding its MIME content: mail and tasks ".eml",
//   contacts ".vcf", appointments ".ics". Every file other than ".folderclass" is an
//   item. Items are listed sorted by file name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public class ServiceResponseException : Exception
    {
        public ServiceResponseException(string message) : base(message) { }
    }

    public enum ConnectingIdType { SmtpAddress }

    public enum WellKnownFolderName { MsgFolderRoot }

    public class WebCredentials
    {
        public WebCredentials(string username, string password) => UserName = username;

        public string UserName { get; }
    }

    public class ImpersonatedUserId
    {
        public ImpersonatedUserId(ConnectingIdType idType, string id) => Id = id;

        public string Id { get; }
    }

    public class ExchangeService
    {
        internal const string FolderClassFile = ".folderclass";

        public Uri Url { get; set; }
        public WebCredentials Credentials { get; set; }
        public ImpersonatedUserId ImpersonatedUserId { get; set; }

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            string path = parentFolderId.Resolve(this);
            IEnumerable<string> dirs = Directory.GetDirectories(path).OrderBy(d => Path.GetFileName(d), StringComparer.Ordinal);
            return new FindFoldersResults(dirs.Take(view.PageSize).Select(d => Folder.Load(this, d)).ToList());
        }

        public FindItemsResults<Item> FindItems(FolderId parentFolderId, ItemView view)
        {
            List<string> files = ItemFiles(parentFolderId.Resolve(this));
            List<Item> page = files.Skip(view.Offset).Take(view.PageSize).Select(f => Item.Load(this, f)).ToList();
            int next = view.Offset + page.Count;
            return new FindItemsResults<Item>(page, next < files.Count ? next : (int?)null);
        }

        internal string MailboxPath(string smtpAddress)
        {
            string path = Path.Combine(Url.LocalPath, smtpAddress ?? "");
            if (string.IsNullOrEmpty(smtpAddress) || !Directory.Exists(path))
            {
                throw new ServiceResponseException("The SMTP address has no mailbox associated with it.");
            }
            return path;
        }

        internal static List<string> ItemFiles(string folderPath)
        {
            return Directory.GetFiles(folderPath)
                .Where(f => Path.GetFileName(f) != FolderClassFile)
                .OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .ToList();
        }
    }

    public class FolderId
    {
        private readonly string mailbox;
        private readonly string path;

        public FolderId(WellKnownFolderName folderName, string mailbox) => this.mailbox = mailbox;

        internal FolderId(string path) => this.path = path;

        internal string Resolve(ExchangeService service)
        {
            if (path == null)
            {
                return service.MailboxPath(mailbox);
            }
            if (!Directory.Exists(path))
            {
                throw new ServiceResponseException("The specified folder could not be found in the store.");
            }
            return path;
        }

        public override string ToString() => path ?? mailbox + ":root";
    }

    public class Folder
    {
        private readonly ExchangeService service;

        public Folder(ExchangeService service) => this.service = service;

        public FolderId Id { get; private set; }
        public string DisplayName { get; set; }
        public string FolderClass { get; set; }
        public int ChildFolderCount { get; private set; }
        public int TotalCount { get; private set; }

        public static Folder Bind(ExchangeService service, FolderId id) => Load(service, id.Resolve(service));

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            string mailbox = service.ImpersonatedUserId != null ? service.ImpersonatedUserId.Id : service.Credentials?.UserName;
            return Bind(service, new FolderId(name, mailbox));
        }

        public void Save(FolderId parentFolderId)
        {
            string path = Path.Combine(parentFolderId.Resolve(service), DisplayName);
            Directory.CreateDirectory(path);
            File.WriteAllText(Path.Combine(path, ExchangeService.FolderClassFile), (FolderClass ?? "IPF.Note") + Environment.NewLine);
            Id = new FolderId(path);
        }

        internal static Folder Load(ExchangeService service, string path)
        {
            string classFile = Path.Combine(path, ExchangeService.FolderClassFile);
            string folderClass = File.Exists(classFile) ? File.ReadLines(classFile).FirstOrDefault()?.Trim() : null;
            return new Folder(service)
            {
                Id = new FolderId(path),
                DisplayName = Path.GetFileName(path),
                FolderClass = string.IsNullOrEmpty(folderClass) ? "IPF.Note" : folderClass,
                ChildFolderCount = Directory.GetDirectories(path).Length,
                TotalCount = ExchangeService.ItemFiles(path).Count
            };
        }
    }

    public class FolderView
    {
        public FolderView(int pageSize) => PageSize = pageSize;

        public int PageSize { get; }
    }

    public class ItemView
    {
        public ItemView(int pageSize) => PageSize = pageSize;

        public int PageSize { get; }
        public int Offset { get; set; }
    }

    public class FindFoldersResults : IEnumerable<Folder>
    {
        private readonly List<Folder> folders;

        internal FindFoldersResults(List<Folder> folders) => this.folders = folders;

        public IEnumerator<Folder> GetEnumerator() => folders.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class FindItemsResults<TItem> : IEnumerable<TItem> where TItem : Item
    {
        private readonly List<TItem> items;

        internal FindItemsResults(List<TItem> items, int? nextPageOffset)
        {
            this.items = items;
            NextPageOffset = nextPageOffset;
        }

        public int? NextPageOffset { get; }

        public bool MoreAvailable => NextPageOffset.HasValue;

        public IEnumerator<TItem> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
