/*
 * Runs one migration per test, each with a single folder of a given class added to the source
 * mailbox. MigrateFolder builds a new store, drives the form through source selection, the "all
 * items" box, destination selection and migration on the UI thread, and keeps the log. It then
 * checks that the destination folder got the same class and returns each arrived file's text. The
 * tests check contacts field by field, appointments as calendar parts of meeting requests, and
 * tasks by subject and body.
 */
using System;
using System.IO;
using System.Linq;
using MimeKit;
using Xunit;

namespace EWS2EWSMigrations.Tests
{
    /// <summary>Contacts, calendar items and tasks on the Exchange to Exchange route.</summary>
    public class ExchangeItemTests
    {
        /// <summary>
        /// This is assigned inside the Ui.Run callback and read after it returns, so it holds the
        /// log of the last migration run in this class.
        /// </summary>
        private static string[] log;

        /// <summary>Migrates the source mailbox with the folder added, "Migrate All Mailbox Items" ticked or not;
        /// keeps the log and returns the items that arrived in the folder.</summary>
        private static string[] MigrateFolder(bool allItems, string name, string folderClass, params string[] files)
        {
            string store = Accounts.NewStore();
            Accounts.AddSourceFolder(store, name, folderClass, files);
            Ui.Run(() =>
            {
                Form1 form = Session.Start();
                Session.Exchange(form, "OnSourceExchangeSelected", store, Accounts.Source);
                Ui.Get<System.Windows.Forms.CheckBox>(form, "MigrateAllCheck").Checked = allItems;
                Session.Exchange(form, "OnDestExchangeSelected", store, Accounts.Destination);
                Session.Migrate(form);
                log = Session.Log(form);
            });
            string folder = Accounts.Folder(store, Accounts.Destination, name);
            // The class text is trimmed because Folder.Save writes it with a trailing newline.
            Assert.Equal(folderClass, File.ReadAllText(Path.Combine(folder, ".folderclass")).Trim());
            // Items are ordered by destination path, not by source file name, so the tests look
            // items up by content.
            return Accounts.Items(folder).OrderBy(f => f).Select(File.ReadAllText).ToArray();
        }

        [Fact]
        public void Contacts_ArriveWithTheirNamesAddressesAndNumbers()
        {
            // The temporary file count taken before the run must equal the one after it.
            int temporary = Session.TempFiles();
            string[] cards = MigrateFolder(true, "Contacts", "IPF.Contact",
                "carol.vcf", "BEGIN:VCARD\r\nVERSION:3.0\r\nFN:Carol Smith\r\nN:Smith;Carol;Ann;;\r\nORG:Acme;Sales\r\nTITLE:Manager\r\n" +
                    "EMAIL;TYPE=INTERNET:carol@acme.com\r\nEMAIL;TYPE=INTERNET:carol@home.example\r\nTEL;TYPE=CELL:+1 555 0101\r\n" +
                    "TEL;TYPE=HOME,FAX:+1 555 0109\r\nADR;TYPE=HOME:;;1 Main St;Springfield;IL;62701;USA\r\nNOTE:Met at the fair\r\nEND:VCARD\r\n",
                "dan.vcf", "BEGIN:VCARD\r\nVERSION:2.1\r\nFN:Dan Brown\r\nN:Brown;Dan\r\nEMAIL;INTERNET:dan@example.org\r\nTEL;WORK;VOICE:+1 555 0202\r\n" +
                    "ADR;WORK:;;9 Work Rd;Boston;MA;02110;USA\r\nEND:VCARD\r\n");
            // Single requires each card to arrive exactly once.
            string carol = cards.Single(c => c.Contains("FN:Carol Smith"));
            string dan = cards.Single(c => c.Contains("FN:Dan Brown"));
            foreach (string line in new[] { "N:Smith;Carol;Ann;;", "ORG:Acme;Sales", "TITLE:Manager", "EMAIL;TYPE=INTERNET:carol@acme.com",
                "EMAIL;TYPE=INTERNET:carol@home.example", "TEL;TYPE=CELL:+1 555 0101", "TEL;TYPE=HOME,FAX:+1 555 0109",
                "ADR;TYPE=HOME:;;1 Main St;Springfield;IL;62701;USA", "NOTE:Met at the fair" })
            {
                // The CRLF is appended so that each expected property must be a whole line, not
                // the start of a longer one.
                Assert.Contains(line + "\r\n", carol);
            }
            // Dan's card is vCard 2.1 with bare parameters (TEL;WORK;VOICE). The check expects a
            // TYPE=WORK parameter directly followed by the number, so VOICE must not appear in the
            // parameter list.
            Assert.Contains("TEL;TYPE=WORK:+1 555 0202", dan);
            Assert.Contains("ADR;TYPE=WORK:;;9 Work Rd;Boston;MA;02110;USA", dan);
            Assert.Equal(temporary, Session.TempFiles());
        }

        [Fact]
        public void CalendarItems_ArriveAsMeetingRequestsCarryingTheAppointment_WithMailsUnticked_ABrokenOneIsLogged()
        {
            string Event(int day) => "BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//Test//EN\r\nBEGIN:VEVENT\r\nUID:event" + day + "@example.com\r\n" +
                "DTSTART:202607" + day + "T090000Z\r\nDTEND:202607" + day + "T100000Z\r\nSUMMARY:Planning " + day + "\r\nLOCATION:Room " + day + "\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n";
            // Mail is left unticked here. The third file holds a VTODO and no VEVENT, so it cannot
            // arrive.
            string[] items = MigrateFolder(false, "Calendar", "IPF.Appointment", "a.ics", Event(14), "b.ics", Event(15),
                "c.ics", "BEGIN:VCALENDAR\r\nVERSION:2.0\r\nBEGIN:VTODO\r\nSUMMARY:Not an event\r\nEND:VTODO\r\nEND:VCALENDAR\r\n");
            // Only the two events arrive, and the broken file is reported in the log instead.
            Assert.Equal(2, items.Length);
            Assert.Contains(log, line => line.Contains("error: No VEVENT"));
            // With the box unticked, none of the 12 Inbox messages appear in the log.
            Assert.DoesNotContain(log, line => line.Contains("Inbox message"));
            foreach (int day in new[] { 14, 15 })
            {
                // Each arrived item is parsed as MIME, and exactly one text part must carry that
                // day's summary.
                TextPart calendar = items.Select(i => MimeMessage.Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(i))))
                    .SelectMany(m => m.BodyParts).OfType<TextPart>().Single(p => p.Text.Contains("SUMMARY:Planning " + day));
                Assert.Equal("text/calendar", calendar.ContentType.MimeType);
                // The REQUEST method is required both as a Content-Type parameter and as a METHOD
                // line inside the calendar text.
                Assert.Equal("REQUEST", calendar.ContentType.Parameters["method"]);
                Assert.Contains("METHOD:REQUEST", calendar.Text);
                Assert.Contains("DTSTART:202607" + day + "T090000Z", calendar.Text);
                Assert.Contains("DTEND:202607" + day + "T100000Z", calendar.Text);
            }
        }

        [Fact]
        public void Tasks_ArriveWithTheirContent()
        {
            // For example, Task(1) is a minimal RFC 822 message with subject "Task 1" and body
            // "File report 1 by Friday".
            string Task(int n) => "From: source@example.com\r\nSubject: Task " + n + "\r\nDate: Wed, 3 Jun 2026 09:00:00 +0000\r\n\r\nFile report " + n + " by Friday\r\n";
            string[] items = MigrateFolder(true, "Tasks", "IPF.Task", "t1.eml", Task(1), "t2.eml", Task(2));
            Assert.Equal(2, items.Length);
            Assert.Contains(items, i => i.Contains("Subject: Task 1") && i.Contains("File report 1 by Friday"));
            Assert.Contains(items, i => i.Contains("Subject: Task 2") && i.Contains("File report 2 by Friday"));
        }
    }
}
