/*
 * Exercises the IMAP login dialogs and an IMAP-to-IMAP migration through the Session helpers, with
 * each test on its own UI thread through Ui.Run. Connecting the source adds one row to the mailbox
 * list, and connecting the destination fills in that same row. The migration test resets both
 * accounts before the window opens. It reads the destination folders only after Ui.Run has
 * returned and the window is gone.
 */
using System;
using System.Linq;
using Xunit;

namespace EWS2EWSMigrations.Tests
{
    public class ImapTests
    {
        [Fact]
        public void SourceImap_AWrongPasswordIsShownAndListsNothing_TheRightOneListsTheAccount()
        {
            Ui.Run(() =>
            {
                Form1 form = Session.Start();
                // A refused login returns the text of the dialog's error label, and the list and
                // the source client stay empty.
                string error = Session.Imap(form, "OnSourceImapSelected", Accounts.Source, "wrong-pass");
                Assert.Contains("Authentication failed", error);
                Assert.Empty(Session.Rows(form));
                Assert.Null(Ui.Get<object>(form, "source_MailBoxList"));

                // Null means the dialog closed after Connect, so the login was accepted.
                Assert.Null(Session.Imap(form, "OnSourceImapSelected", Accounts.Source));
                MigrationMailbox row = Session.Rows(form).Single();
                Assert.Equal(Accounts.Source, row.SourceMailbox);
                Assert.Equal("onpremise", row.sourceType);
                // The grid is a virtual list, so its size of 1 follows the single row in the list.
                Assert.Equal(1, Ui.Get<System.Windows.Forms.ListView>(form, "folderListView").VirtualListSize);
            });
        }

        [Fact]
        public void DestinationImap_LogsInAndMapsTheRow()
        {
            Ui.Run(() =>
            {
                Form1 form = Session.Start();
                Session.Imap(form, "OnSourceImapSelected", Accounts.Source);
                Assert.Null(Session.Imap(form, "OnDestImapSelected", Accounts.Destination));
                MigrationMailbox row = Session.Rows(form).Single();
                Assert.Equal(Accounts.Destination, row.DestinationMailbox);
                Assert.Equal("onpremise", row.DestinationType);
            });
        }

        [Fact]
        public void ImapToImap_CopiesEveryFolder_AtMostTenMessagesEachUnlicensed()
        {
            // Both accounts are reset before the window opens, so the counts checked below start
            // from a known state.
            Accounts.ResetImap(Accounts.Source, true);
            Accounts.ResetImap(Accounts.Destination, false);
            Ui.Run(() =>
            {
                Form1 form = Session.Start();
                Session.Imap(form, "OnSourceImapSelected", Accounts.Source);
                Session.Imap(form, "OnDestImapSelected", Accounts.Destination);
                Session.Migrate(form);
                Assert.Equal("Completed", Session.Rows(form).Single().MigrationsStatus);
                Assert.Equal("Migration Completed", Ui.Get<System.Windows.Forms.Label>(form, "statusLabel").Text);
            });
            // The ten expected in INBOX is the per-folder cap that the test name gives for a run
            // without a licence.
            Assert.Equal(10, Accounts.ImapSubjects(Accounts.Destination, "INBOX").Length);
            // The nested folder keeps its full path on the destination.
            Assert.Equal(new[] { "Report 2024" }, Accounts.ImapSubjects(Accounts.Destination, "Projects/2024"));
        }
    }
}
