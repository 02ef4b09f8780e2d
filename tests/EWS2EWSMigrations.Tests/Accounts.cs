using System;
using System.IO;
using System.Linq;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;
using MailKit.Security;
using MimeKit;

namespace EWS2EWSMigrations.Tests
{
    /// <summary>
    /// The accounts the tests migrate between: mailboxes in a fresh store on disk for the EWS stand-in,
    /// and the accounts of imap/users on the local Dovecot that the test command starts.
    /// </summary>
    internal static class Accounts
    {
        public const string Host = "127.0.0.1";
        /// <summary>
        /// The port is kept as a string and parsed only in Imap, so a value of IMAP_PORT that is
        /// not a number fails with FormatException at connect time.
        /// </summary>
        public static readonly string Port = Environment.GetEnvironmentVariable("IMAP_PORT") ?? "10143";
        public const string Source = "source@example.com";
        public const string Destination = "destination@example.com";

        /// <summary>
        /// Any user other than Source gets the destination password.
        /// </summary>
        public static string Password(string user) => user == Source ? "source-pass" : "destination-pass";

        /// <summary>A store with an empty destination mailbox and a source mailbox holding Inbox (12 messages),
        /// Projects (2) and Projects/2024 (1); returns its file: URL.</summary>
        public static string NewStore()
        {
            // A new GUID in "N" form (32 hex digits, no dashes) gives each call its own store, so
            // no two tests share mailboxes.
            string store = Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid().ToString("N"));
            // The destination mailbox is an empty folder, because a mailbox whose folder is
            // missing is refused with "no mailbox".
            Directory.CreateDirectory(Path.Combine(store, Destination));
            string root = Path.Combine(store, Source);
            // These folders get no .folderclass file, so they are read as IPF.Note mail folders.
            for (int i = 1; i <= 12; i++) WriteMessage(Path.Combine(root, "Inbox"), "Inbox message " + i);
            WriteMessage(Path.Combine(root, "Projects"), "Project note 1");
            WriteMessage(Path.Combine(root, "Projects"), "Project note 2");
            WriteMessage(Path.Combine(root, "Projects", "2024"), "Report 2024");
            return new Uri(store + "/").AbsoluteUri;
        }

        /// <summary>Adds a folder of the given class, holding the given files, to the source mailbox.</summary>
        public static void AddSourceFolder(string storeUrl, string name, string folderClass, params string[] fileNamesAndContents)
        {
            string folder = Folder(storeUrl, Source, name);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, ".folderclass"), folderClass);
            // The variadic arguments alternate between a file name and its content. For example,
            // ("a.vcf", card1, "b.vcf", card2) writes two files, and an odd count throws on the
            // last name.
            for (int i = 0; i < fileNamesAndContents.Length; i += 2) File.WriteAllText(Path.Combine(folder, fileNamesAndContents[i]), fileNamesAndContents[i + 1]);
        }

        public static string Folder(string storeUrl, params string[] parts) => Path.Combine(new[] { new Uri(storeUrl).LocalPath }.Concat(parts).ToArray());

        /// <summary>
        /// Files are matched by suffix and not sorted.
        /// </summary>
        public static string[] Items(string folder) => Directory.GetFiles(folder).Where(f => !f.EndsWith(".folderclass")).ToArray();

        /// <summary>
        /// Subjects are sorted so that comparisons don't depend on the GUID file names.
        /// </summary>
        public static string[] Subjects(string folder) =>
            Items(folder).Select(f => MimeMessage.Load(f).Subject).OrderBy(s => s).ToArray();

        private static void WriteMessage(string folder, string subject)
        {
            Directory.CreateDirectory(folder);
            Message(subject).WriteTo(Path.Combine(folder, Guid.NewGuid() + ".eml"));
        }

        private static MimeMessage Message(string subject)
        {
            MimeMessage message = new MimeMessage { Subject = subject, Body = new TextPart("plain") { Text = subject + " body" } };
            message.From.Add(MailboxAddress.Parse("alice@example.com"));
            return message;
        }

        public static ImapClient Imap(string user)
        {
            ImapClient client = new ImapClient();
            client.Connect(Host, int.Parse(Port), SecureSocketOptions.None);
            client.Authenticate(user, Password(user));
            return client;
        }

        /// <summary>Empties the account, then (for a source) fills INBOX with 12 messages and Projects/2024 with one.</summary>
        public static void ResetImap(string user, bool fill)
        {
            using (ImapClient client = Imap(user))
            {
                void Delete(IMailFolder folder)
                {
                    // Children are deleted before their parent, depth first.
                    foreach (IMailFolder child in folder.GetSubfolders()) Delete(child);
                    try { folder.Delete(); }
                    catch (ImapCommandException) { } // a \Noselect parent went with its last child
                }
                // INBOX is skipped here because it is emptied below rather than deleted.
                foreach (IMailFolder folder in client.GetFolder(client.PersonalNamespaces[0]).GetSubfolders().Where(f => f.FullName != "INBOX")) Delete(folder);
                client.Inbox.Open(FolderAccess.ReadWrite);
                // Every message is flagged Deleted and then expunged.
                client.Inbox.AddFlags(client.Inbox.Search(SearchQuery.All), MessageFlags.Deleted, true);
                client.Inbox.Expunge();
                if (!fill) return;
                for (int i = 1; i <= 12; i++) client.Inbox.Append(Message("Inbox message " + i));
                // Create with true makes folders that can hold messages. Projects itself stays
                // empty, and only its child 2024 gets a message.
                client.GetFolder(client.PersonalNamespaces[0]).Create("Projects", true).Create("2024", true).Append(Message("Report 2024"));
            }
        }

        public static string[] ImapSubjects(string user, string folderName)
        {
            using (ImapClient client = Imap(user))
            {
                IMailFolder folder = client.GetFolder(folderName);
                folder.Open(FolderAccess.ReadOnly);
                // Fetch(0, -1) covers every message in the folder, and the subjects are sorted.
                return folder.Fetch(0, -1, MessageSummaryItems.Envelope).Select(m => m.Envelope.Subject).OrderBy(s => s).ToArray();
            }
        }
    }
}
