/*
 * Checks the main window's start-up state and its menu and button handlers. Each handler is called
 * by name through Ui.Call, and any dialog it opens is answered by actions that Ui.OnDialogs
 * registers before the call. The assembly attribute turns off parallel test runs, so only one test
 * at a time opens windows and uses the shared test accounts. This matters because Ui.OnDialogs
 * searches all of Application.OpenForms for new modal windows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EWS2EWSMigrations.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void Start_OpensTheWindowWithBothListsAndTheirColumns()
        {
            Ui.Run(() =>
            {
                Form1 form = Session.Start();
                ListView mailboxes = Ui.Get<ListView>(form, "folderListView");
                ListView log = Ui.Get<ListView>(form, "logListView");
                // The column headers are compared in order, so changing the column order breaks
                // this test.
                Assert.Equal(new[] { "Source", "Source Type", "Destination", "Destination Type", "Migration Status" },
                    mailboxes.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                Assert.Equal("Message", log.Columns.Cast<ColumnHeader>().Single().Text);
                Assert.True(mailboxes.Visible && log.Visible);
            });
        }

        [Fact]
        public void Start_RunsTheLicenceCheck_AndStaysInTheFreeVersion()
        {
            Ui.Run(() =>
            {
                Form1 form = Session.Start();
                // With no licence accepted, both the title and messageLimitMode stay in the free,
                // trial state.
                Assert.Equal("EWS2EWS Migrations - free version - please input your license code", form.Text);
                Assert.Equal("Trial", Ui.Get<string>(form, "messageLimitMode"));
            });
        }

        [Fact]
        public void ActivationKey_SendsTheCode_TheRefusalIsShownAndTheProgramStaysFree()
        {
            Ui.Run(() =>
            {
                Form1 form = Session.Start();
                string shown = null;
                bool stayedOpen = false;
                // The answer is registered first because OnActivateClick opens a modal dialog and
                // blocks until it closes. The timer answers from inside the dialog's own message
                // loop.
                Ui.OnDialogs(dialog =>
                {
                    Ui.Fill(dialog, "E-mail address", "buyer@example.com", "Licence code", "ABCD-EFGH-1234");
                    Ui.Click(dialog, "Activate");
                    shown = Ui.Find(dialog, "error").Text;
                    // Visible is read after the click: a refused code keeps the dialog open, so
                    // the answer closes it to let the handler return.
                    stayedOpen = dialog.Visible;
                    dialog.Close();
                });
                Ui.Call(form, "OnActivateClick", null, EventArgs.Empty);
                Assert.True(stayedOpen);
                Assert.Contains("refused", shown);
                Assert.Contains("ABCD-EFGH-1234", shown);
                // The e-mail address typed is kept on the licence object even though the code was
                // refused.
                Assert.Equal("buyer@example.com", Ui.Get<Lisense>(form, "License").email_id);
                Assert.EndsWith("please input your license code", form.Text);
                Assert.Equal("Trial", Ui.Get<string>(form, "messageLimitMode"));
                Assert.True(form.Enabled);
            });
        }

        [Fact]
        public void Options_FollowMigrateAllItems()
        {
            Ui.Run(() =>
            {
                Form1 form = Session.Start();
                CheckBox all = Ui.Get<CheckBox>(form, "MigrateAllCheck");
                CheckBox mails = Ui.Get<CheckBox>(form, "IncludeMailCheck");
                string[] others = { "IncludeContactsCheck", "IncludeCalendarCheck", "IncludeTasksCheck", "IncludeNotesCheck" };
                GroupBox group = Ui.Get<GroupBox>(form, "optionsGroup");

                // Setting Checked raises CheckedChanged at once, so each assertion sees the state
                // the form's handlers left behind.
                all.Checked = true;
                Assert.True(mails.Checked && others.All(n => Ui.Get<CheckBox>(form, n).Checked));
                Assert.False(group.Enabled);

                // Unticking the all-items box clears only the mail option, the other four stay
                // ticked, and the group becomes editable.
                all.Checked = false;
                Assert.False(mails.Checked);
                Assert.True(others.All(n => Ui.Get<CheckBox>(form, n).Checked) && group.Enabled);

                // Ticking mail alone is expected to tick the all-items box again and lock the
                // group.
                mails.Checked = true;
                Assert.True(all.Checked);
                Assert.False(group.Enabled);
            });
        }

        [Fact]
        public void StartMigration_WithoutSourceOrDestination_SaysSoAndRunsNothing()
        {
            Ui.Run(() =>
            {
                Form1 form = Session.Start();
                string said = null;
                // The text is read from the box's msgbox_text field, so the box is the program's
                // own form, not the system MessageBox.
                Ui.OnDialogs(box => { said = Session.MessageText(box); Ui.Click(box, "OK"); });
                Ui.Call(form, "StartMigration", null, EventArgs.Empty);
                Assert.Equal("Please connect to source first!", said);
                Assert.False(Ui.Get<bool>(form, "isBusy"));

                // Once only the source is connected, the check for a destination is reached
                // through the menu handler instead of StartMigration.
                Session.Exchange(form, "OnSourceExchangeSelected", Accounts.NewStore(), Accounts.Source);
                Ui.OnDialogs(box => { said = Session.MessageText(box); Ui.Click(box, "OK"); });
                Ui.Call(form, "OnStartMenuClick", null, EventArgs.Empty);
                Assert.Equal("Please connect to destination first!", said);
                Assert.False(Ui.Get<bool>(form, "isBusy"));
                // The refusal leaves isBusy false and the start button enabled, so the user can
                // retry.
                Assert.True(Ui.Get<Button>(form, "startButton").Enabled);
            });
        }

        [Fact]
        public void ResetList_EmptiesTheGridAndTheConnections()
        {
            Ui.Run(() =>
            {
                Form1 form = Session.Start();
                Session.Exchange(form, "OnSourceExchangeSelected", Accounts.NewStore(), Accounts.Source);
                ListView grid = Ui.Get<ListView>(form, "folderListView");
                Assert.Equal(1, grid.VirtualListSize);

                Ui.Call(form, "OnResetClick", null, EventArgs.Empty);
                Assert.Equal(0, grid.VirtualListSize);
                // Reset clears the rows but keeps all five columns.
                Assert.Equal(5, grid.Columns.Count);
                Assert.Empty(Session.Rows(form));
                Assert.Null(Ui.Get<object>(form, "source_exchange_client"));
                Assert.True(Ui.Get<ToolStripDropDownButton>(form, "SourceMenuButton").Enabled);
            });
        }

        [Fact]
        public void ExitProgram_AsksFirst_ThenCloses()
        {
            Ui.Run(() =>
            {
                Form1 form = Session.Start();
                string asked = null;
                // Answering No must leave the window open.
                Ui.OnDialogs(box => { asked = Session.MessageText(box); Ui.Click(box, "No"); });
                Ui.Call(form, "OnExitProgramClick", null, EventArgs.Empty);
                Assert.Equal("Are you sure you want to Exit", asked);
                Assert.True(form.Visible);

                Ui.OnDialogs(box => Ui.Click(box, "Yes"));
                Ui.Call(form, "OnExitClick", null, EventArgs.Empty);
                // Closing may finish on a later message, so WaitFor pumps messages for up to 10
                // seconds until the form is hidden.
                Ui.WaitFor(() => !form.Visible, 10);
            });
        }
    }
}
