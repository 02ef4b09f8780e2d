/*
 * Test plumbing for driving Form1: Ui supplies the thread, the reflection access and the dialog
 * answering, and Session builds the program's own steps on top of it. A test wraps its body in
 * Ui.Run, registers answers with Ui.OnDialogs, and then calls the handler that opens the modal
 * dialog through Ui.Call. The dialog's own message loop runs the timer that answers it. Rows, Log
 * and MessageText read the form's non-public fields by name through Ui.Get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace EWS2EWSMigrations.Tests
{
    /// <summary>
    /// Drives the program's windows as a user would: a UI thread for each test, the form's own
    /// handlers called by name, and each dialog or message box answered as it opens.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Covers public and non-public instance members, so private handlers and fields can be
        /// reached. Static members are excluded.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Runs the body on a UI thread of its own, closing what it left open.</summary>
        public static void Run(Action body)
        {
            // An exception on the worker thread is caught there and rethrown after Join, so the
            // test fails on the runner's thread and keeps the original as the inner exception.
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception ex) { failure = ex; }
                finally
                {
                    // The list is copied first because disposing a form removes it from OpenForms
                    // during the loop.
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList()) open.Dispose();
                }
            });
            // Windows Forms controls and modal dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        public static object Call(object target, string method, params object[] args)
        {
            // Unwraps the reflection wrapper so assertions see the handler's own exception. A name
            // that matches no method gives null, and the call then fails with
            // NullReferenceException.
            try { return target.GetType().GetMethod(method, Any).Invoke(target, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        public static T Get<T>(object target, string name)
        {
            // Walks up the base types because GetField does not return private fields declared on
            // a base class. A property is tried only when no type in the chain has a field with
            // that name.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any);
                if (field != null) return (T)field.GetValue(target);
            }
            return (T)target.GetType().GetProperty(name, Any).GetValue(target);
        }

        /// <summary>
        /// Unlike Get, Set looks only at the runtime type itself and not at its base classes.
        /// </summary>
        public static void Set(object target, string name, object value) => target.GetType().GetField(name, Any).SetValue(target, value);

        /// <summary>Answers the next modal windows, one action each, in the order they open.</summary>
        public static void OnDialogs(params Action<Form>[] answers)
        {
            // Forms already open when the answers are registered, such as the main window, are
            // never taken as dialogs to answer.
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // A Windows Forms timer ticks on this thread's message loop, and a modal dialog runs
            // that loop too, so ticks keep coming while the handler is blocked.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && !seen.Contains(f));
                if (dialog == null) return;
                seen.Add(dialog);
                Action<Form> answer = queue.Dequeue();
                // The timer stops once the last answer is taken. If fewer dialogs open than there
                // are answers, it keeps ticking until the forms are disposed.
                if (queue.Count == 0) timer.Dispose();
                // BeginInvoke lets the tick return first, so an answer that clicks or closes the
                // dialog runs from the dialog's queue rather than inside the timer callback.
                dialog.BeginInvoke(new Action(() => answer(dialog)));
            };
            timer.Start();
        }

        /// <summary>
        /// Searches nested controls and throws unless exactly one control has that name.
        /// </summary>
        public static Control Find(Form form, string name) => form.Controls.Find(name, true).Single();

        public static void Fill(Form dialog, params string[] nameValuePairs)
        {
            // Arguments come in name and value pairs: ("Port", "993") sets the Port control's text
            // to "993".
            for (int i = 0; i < nameValuePairs.Length; i += 2) Find(dialog, nameValuePairs[i]).Text = nameValuePairs[i + 1];
        }

        /// <summary>Clicks the button whose text (without its access key) is given.</summary>
        public static void Click(Form dialog, string text) =>
            AllControls(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();

        /// <summary>
        /// Flattens the tree depth first, each control followed by its descendants, so buttons
        /// inside panels or groups are found too.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        public static void WaitFor(Func<bool> condition, int seconds = 60)
        {
            // Pumps messages while polling, so posted answers and timers still run. It throws
            // TimeoutException after the given number of seconds, 60 by default.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException("The program did not finish in time.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}

namespace EWS2EWSMigrations.Tests
{
    /// <summary>The program's own steps, as a user takes them: start, connect through the login dialogs, tick, migrate.</summary>
    internal static class Session
    {
        public static Form1 Start()
        {
            // Show, not ShowDialog, so the call returns and the test keeps control of the thread.
            Form1 form = new Form1();
            form.Show();
            return form;
        }

        /// <summary>Opens a login dialog by its menu handler, fills and connects it; returns the error it shows, if any.</summary>
        public static string Connect(Form1 form, string handler, params string[] fields)
        {
            string error = null;
            Ui.OnDialogs(dialog =>
            {
                Ui.Fill(dialog, fields);
                Ui.Click(dialog, "Connect");
                // A dialog still visible after Connect means the login was refused; closing it
                // lets the blocked handler return.
                if (dialog.Visible)
                {
                    error = Ui.Find(dialog, "error").Text;
                    dialog.Close();
                }
            });
            // Returns only after the dialog has closed, so error is already set by then.
            Ui.Call(form, handler, null, EventArgs.Empty);
            return error;
        }

        public static string Exchange(Form1 form, string handler, string storeUrl, string mailbox, string others = "") =>
            Connect(form, handler, "EWS URL", storeUrl, "E-mail address", mailbox, "Password", "secret", "Other mailboxes (admin)", others);

        /// <summary>
        /// A null password means the account's own password from Accounts.Password.
        /// </summary>
        public static string Imap(Form1 form, string handler, string user, string password = null) =>
            Connect(form, handler, "IMAP server", Accounts.Host, "Port", Accounts.Port, "User name", user, "Password", password ?? Accounts.Password(user));

        public static List<MigrationMailbox> Rows(Form1 form) => Ui.Get<List<MigrationMailbox>>(form, "mailboxMigrationList");

        public static void Migrate(Form1 form)
        {
            // Every row is ticked for migration first, and then isBusy is polled for up to 60
            // seconds.
            foreach (MigrationMailbox row in Rows(form)) row.migrate_process = true;
            Ui.Call(form, "StartMigration", null, EventArgs.Empty);
            Ui.WaitFor(() => !Ui.Get<bool>(form, "isBusy"));
        }

        public static string MessageText(Form box) => Ui.Get<string>(box, "msgbox_text");

        public static string[] Log(Form1 form)
        {
            ListView log = Ui.Get<ListView>(form, "logListView");
            // In virtual mode, each Items[i] asks the form for the item, so this reads whatever
            // the log currently holds.
            return Enumerable.Range(0, log.VirtualListSize).Select(i => log.Items[i].Text).ToArray();
        }

        /// <summary>How many of the program's temporary files ("temp...") are in the temp folder and its export folder.</summary>
        public static int TempFiles()
        {
            // Counts "temp*" files in the temp folder plus the EWS2EWSMigrations export folder,
            // which counts 0 when it is missing.
            string export = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "EWS2EWSMigrations");
            return System.IO.Directory.GetFiles(System.IO.Path.GetTempPath(), "temp*").Length +
                (System.IO.Directory.Exists(export) ? System.IO.Directory.GetFiles(export, "temp*").Length : 0);
        }
    }
}
