/*
 * Tests the Exchange routes through the form. Each test builds a fresh disk store, runs Form1
 * inside Ui.Run, and connects source and destination through the Session helpers, which call the
 * form's handlers by name. After migrating, a test checks the form's rows and then the store or
 * the IMAP account. The IMAP tests need the local server and call ResetImap before the form
 * starts. Where a test records the temporary file count, it requires the same count after the run.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EWS2EWSMigrations.Tests
{
    public class ExchangeTests
    {
        /// <summary>
        /// The source is always connected before the destination, which then maps onto the row the
        /// source created.
        /// </summary>
        private static Form1 ConnectedExchangeToExchange(string store)
        {
            Form1 form = Session.Start();
            Session.Exchange(form, "OnSourceExchangeSelected", store, Accounts.Source);
            Session.Exchange(form, "OnDestExchangeSelected", store, Accounts.Destination);
            return form;
        }

        [Fact]
        public void SourceExchange_AMailboxTheStoreLacksIsRefused_AnAdministratorListsTheOtherMailboxes()
        {
            string store = Accounts.NewStore();
            // A second mailbox folder gives the administrator listing two entries.
            Directory.CreateDirectory(Accounts.Folder(store, "other@example.com"));
            Ui.Run(() =>
            {
                Form1 form = Session.Start();
                // An address with no folder in the store is refused with the store's error text,
                // and no row is added.
                Assert.Contains("no mailbox", Session.Exchange(form, "OnSourceExchangeSelected", store, "nobody@example.com"));
                Assert.Empty(Session.Rows(form));

                // The fifth argument is a CRLF-separated mailbox list. With it, the call returns
                // null on success, each listed mailbox becomes a row in the given order with type
                // office365, and source_usertype becomes "admin".
                Assert.Null(Session.Exchange(form, "OnSourceExchangeSelected", store, Accounts.Source, Accounts.Source + "\r\nother@example.com"));
                Assert.Equal(new[] { Accounts.Source, "other@example.com" }, Session.Rows(form).Select(r => r.SourceMailbox));
                Assert.All(Session.Rows(form), r => Assert.Equal("office365", r.sourceType));
                Assert.Equal("admin", Ui.Get<string>(form, "source_usertype"));
            });
        }

        [Fact]
        public void DestinationExchange_MapsEachRow_AnAdministratorByTheMailboxName()
        {
            string store = Accounts.NewStore();
            Ui.Run(() =>
            {
                Form1 form = ConnectedExchangeToExchange(store);
                // Without a list, the single destination mailbox is mapped onto the only row.
                Assert.Equal(Accounts.Destination, Session.Rows(form).Single().DestinationMailbox);
                Assert.Equal("office365", Session.Rows(form).Single().DestinationType);

                Session.Exchange(form, "OnDestExchangeSelected", store, Accounts.Destination, "someone@example.org\r\nsource@example.org");
                Assert.Equal("source@example.org", Session.Rows(form).Single().DestinationMailbox);
            });
        }

        [Fact]
        public void ExchangeToExchange_CopiesFoldersAndMessages_AtMostTenAFolderUnlicensed()
        {
            string store = Accounts.NewStore();
            int temporary = Session.TempFiles();
            Ui.Run(() =>
            {
                Form1 form = ConnectedExchangeToExchange(store);
                Session.Migrate(form);
                Assert.Equal("Completed", Session.Rows(form).Single().MigrationsStatus);
                // After completion, both the button and the toolbar button are enabled again.
                Assert.True(Ui.Get<Button>(form, "startButton").Enabled && Ui.Get<ToolStripButton>(form, "StartMigrationToolButton").Enabled);
            });
            // Without an activated licence, at most ten items a folder are copied, so 10 of the 12
            // Inbox messages arrive.
            Assert.Equal(10, Accounts.Items(Accounts.Folder(store, Accounts.Destination, "Inbox")).Length);
            // Projects (2 items) and its child 2024 (1 item) are under the limit, so they arrive
            // complete with their nesting kept.
            Assert.Equal(new[] { "Project note 1", "Project note 2" }, Accounts.Subjects(Accounts.Folder(store, Accounts.Destination, "Projects")));
            Assert.Equal(new[] { "Report 2024" }, Accounts.Subjects(Accounts.Folder(store, Accounts.Destination, "Projects", "2024")));
            Assert.Equal(temporary, Session.TempFiles());
        }

        [Fact]
        public void ExchangeToImap_CopiesMailFoldersToTheImapAccount()
        {
            string store = Accounts.NewStore();
            // The destination account is emptied but not refilled.
            Accounts.ResetImap(Accounts.Destination, false);
            int temporary = Session.TempFiles();
            Ui.Run(() =>
            {
                Form1 form = Session.Start();
                Session.Exchange(form, "OnSourceExchangeSelected", store, Accounts.Source);
                Session.Imap(form, "OnDestImapSelected", Accounts.Destination);
                Session.Migrate(form);
                Assert.Equal("Completed", Session.Rows(form).Single().MigrationsStatus);
            });
            // The Inbox check accepts 9 or 10 of the 12 source messages.
            Assert.InRange(Accounts.ImapSubjects(Accounts.Destination, "Inbox").Length, 9, 10);
            Assert.Equal(new[] { "Project note 1", "Project note 2" }, Accounts.ImapSubjects(Accounts.Destination, "Projects"));
            // The nested folder is addressed with "/" as the hierarchy separator.
            Assert.Equal(new[] { "Report 2024" }, Accounts.ImapSubjects(Accounts.Destination, "Projects/2024"));
            Assert.Equal(temporary, Session.TempFiles());
        }

        [Fact]
        public void ImapToExchange_CopiesTheImapAccountIntoTheMailbox()
        {
            string store = Accounts.NewStore();
            // The source account is refilled with 12 INBOX messages and one message in
            // Projects/2024.
            Accounts.ResetImap(Accounts.Source, true);
            Ui.Run(() =>
            {
                Form1 form = Session.Start();
                Session.Imap(form, "OnSourceImapSelected", Accounts.Source);
                Session.Exchange(form, "OnDestExchangeSelected", store, Accounts.Destination);
                Session.Migrate(form);
                Assert.Equal("Completed", Session.Rows(form).Single().MigrationsStatus);
            });
            // The folder keeps the IMAP name INBOX at the destination, and 10 of its 12 messages
            // arrive.
            Assert.Equal(10, Accounts.Items(Accounts.Folder(store, Accounts.Destination, "INBOX")).Length);
            Assert.Equal(new[] { "Report 2024" }, Accounts.Subjects(Accounts.Folder(store, Accounts.Destination, "Projects", "2024")));
        }

        [Fact]
        public void Mapping_ShowsTheRowsDestination_SetsAnExistingMailbox_RefusesAMissingOne()
        {
            string store = Accounts.NewStore();
            Directory.CreateDirectory(Accounts.Folder(store, "other@example.com", "Inbox"));
            Ui.Run(() =>
            {
                Form1 form = ConnectedExchangeToExchange(store);
                string shown = null, refusal = null;
                // The handlers are registered before the row is selected. The first handler fills
                // the mapping dialog: its first OK with a missing address brings up a message box,
                // which the second handler records and closes, and its second OK with an existing
                // address takes effect.
                Ui.OnDialogs(mapping =>
                {
                    shown = ((ComboBox)Ui.Find(mapping, "comboBoxUsers")).Text;
                    ((CheckBox)Ui.Find(mapping, "checkBox_MapOut")).Checked = true;
                    Ui.Fill(mapping, "textbox_mapTo", "missing@example.com");
                    ((Button)Ui.Find(mapping, "btn_Ok")).PerformClick();
                    Ui.Fill(mapping, "textbox_mapTo", "other@example.com");
                    ((Button)Ui.Find(mapping, "btn_Ok")).PerformClick();
                }, box =>
                {
                    refusal = Session.MessageText(box);
                    Ui.Click(box, "OK");
                });
                // Selecting the row opens the mapping dialog that the handlers above answer.
                Ui.Get<ListView>(form, "folderListView").Items[0].Selected = true;
                Assert.Equal(Accounts.Destination, shown);
                Assert.Contains("no mailbox", refusal);
                Assert.Equal("other@example.com", Session.Rows(form).Single().DestinationMailbox);

                bool reopened = false;
                // A new handler replaces the first pair, so calling ColumnMapping directly must
                // open the dialog once more.
                Ui.OnDialogs(mapping => { reopened = true; mapping.Close(); });
                Ui.Call(form, "ColumnMapping");
                Assert.True(reopened);
            });
        }
    }
}
