/*
 * Builds an Aspose ImapClient from the server, port, user name and password typed into a
 * CredentialDialog. It then sets up a user session whose only mailbox is the trimmed user name,
 * and Connect makes no further call on the client.
 */
using System.Collections.Generic;
using Aspose.Email.Clients.Imap;

namespace EWS2EWSMigrations
{
    /// <summary>
    /// Logs in to an IMAP account; the account is the one mailbox it lists.
    /// </summary>
    public class IMAPLogin : CredentialDialog
    {
        private readonly System.Windows.Forms.TextBox serverBox;
        private readonly System.Windows.Forms.TextBox portBox;
        private readonly System.Windows.Forms.TextBox userBox;
        private readonly System.Windows.Forms.TextBox passwordBox;

        public ImapClient imap_client;

        public IMAPLogin()
        {
            serverBox = AddField("IMAP server");
            portBox = AddField("Port", "993");
            userBox = AddField("User name");
            passwordBox = AddField("Password");
            passwordBox.UseSystemPasswordChar = true;
            AddButton("Connect");
        }

        protected override void Connect()
        {
            // int.Parse throws FormatException on a blank or non-numeric port (the box starts at
            // 993), and it does so before any field is set. The password is passed untrimmed,
            // unlike the other inputs.
            imap_client = new ImapClient(serverBox.Text.Trim(), int.Parse(portBox.Text), userBox.Text.Trim(), passwordBox.Text);
            usertype = "user";
            email_address = userBox.Text.Trim();
            MailBoxList = new List<string> { email_address };
        }
    }
}
