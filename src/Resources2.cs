/*
 * Maps fixed integer offsets to the strings the main window needs: control names, resource keys
 * such as "pictureBox1.Image" and "$this.Icon", and visible texts such as column headers and
 * button captions. The table is built once, when the class is first used. GetString is a plain
 * lookup into it, so callers must pass exactly one of the listed offsets.
 */
using System.Collections.Generic;

namespace Resources2
{
    /// <summary>
    /// The texts, names and resource keys of the main window (Form1.2.cs), by their offsets in the string table.
    /// </summary>
    internal static class StringResources
    {
        /// <summary>
        /// Keys are sparse and do not step by one. Values may repeat, as 2724 and 10754 both give
        /// "Office 365". The initializer adds entries one by one, so a repeated key would throw
        /// during type initialization, and every later use of the class would then fail with
        /// TypeInitializationException.
        /// </summary>
        private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
        {
            { 360, "pictureBox1.Image" },
            { 398, "pictureBox1" },
            { 924, "lblNote" },
            { 982, "$this.Icon" },
            { 2326, "groupBox1" },
            { 2418, "btnExit" },
            { 2658, "EWS2EWS Migrations" },
            { 2724, "Office 365" },
            { 10754, "Office 365" },
            { 11008, "IMAP" },
            { 13410, "migrate_process" },
            { 13444, "objectListView1" },
            { 13478, "SourceMailbox" },
            { 13508, "Source" },
            { 13524, "sourceType" },
            { 13548, "Source Type" },
            { 13574, "DestinationMailbox" },
            { 13614, "Destination" },
            { 13640, "DestinationType" },
            { 13674, "Destination Type" },
            { 13710, "MigrationsStatus" },
            { 13746, "Migration Status" },
            { 13782, "progressBar1" },
            { 13810, "lblState" },
            { 13830, "Ready to migrate." },
            { 13868, "btnStartMigrate.Image" },
            { 13914, "btnStartMigrate" },
            { 13948, "Start Migration" },
            { 13982, "btnExit.Image" },
            { 14012, "  Exit" },
            { 14028, "checkBox5" },
            { 14050, "Sticky Notes" },
            { 14078, "checkBox4" },
            { 14100, "Tasks" },
            { 14114, "checkBox3" },
            { 14136, "Calendar" },
            { 14156, "checkBox2" },
            { 14178, "Contact" },
            { 14196, "checkBox1" },
            { 14218, "Mails" },
            { 14232, "checkBox6" },
            { 14254, "Migrate All Mailbox Items" },
            { 14308, "lblFolderStatus" },
            { 14342, "Status..." },
            { 14364, "toolStrip1" },
            { 14388, "toolStripButton1.Image" },
            { 14436, "toolStripButton1" },
            { 14472, "office365ToolStripMenuItem" },
            { 14528, "iMAPMailboxToolStripMenuItem" },
            { 14588, "IMAP Mailbox" },
            { 14616, "toolStripSeparator1" },
            { 14658, "toolStripButton2.Image" },
            { 14706, "toolStripButton2" },
            { 14742, "office365ToolStripMenuItem1" },
            { 14800, "iMAPToolStripMenuItem" },
            { 14846, "toolStripSeparator2" },
            { 14888, "toolStripButton3.Image" },
            { 14936, "toolStripButton3" },
            { 14972, "toolStripSeparator3" },
            { 15014, "toolStripButton4.Image" },
            { 15062, "toolStripButton4" },
            { 15098, "Reset List" },
            { 15122, "toolStripSeparator4" },
            { 15164, "toolStripButton5.Image" },
            { 15212, "toolStripButton5" },
            { 15248, "Activation Key" },
            { 15280, "toolStripSeparator5" },
            { 15322, "toolStripButton6.Image" },
            { 15370, "toolStripButton6" },
            { 15406, "Exit Program" },
            { 15434, "Note: tick the mailboxes to migrate, then click Start Migration." },
            { 15566, "splitContainer1" },
            { 15600, "fastObjectListView1" },
            { 15642, "MessageStr" },
            { 15666, "Message" },
            { 15684, "panel1" },
            { 15700, "pictureBox2.Image" },
            { 15738, "pictureBox2" },
            { 15764, "Form1" },
        };

        /// <summary>
        /// Throws KeyNotFoundException for any offset that is not a key, even one lying between two
        /// keys, and there is no fallback text. Example: GetString(13508) returns "Source", the
        /// header text, while GetString(13478) returns "SourceMailbox", the name listed just before
        /// it.
        /// </summary>
        public static string GetString(int offset)
        {
            return strings[offset];
        }
    }
}
