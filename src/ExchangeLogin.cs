/*
 * Builds an EWS connection from the URL, address and password typed into a CredentialDialog, and
 * proves it works by binding the root mail folder. Only after that succeeds does Connect publish
 * the service in exchange_client and set usertype, email_address and MailBoxList. Any non-blank
 * lines in the mailboxes box make an admin session over those mailboxes. Otherwise the session is
 * a user session over the account's own address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Exchange.WebServices.Data;

namespace EWS2EWSMigrations
{
    /// <summary>
    /// Logs in to an Office 365 / Exchange account through EWS. An administrator with impersonation rights
    /// lists the other mailboxes to migrate, one a line; otherwise the account is the one mailbox.
    /// </summary>
    public class ExchangeLogin : CredentialDialog
    {
        private readonly System.Windows.Forms.TextBox urlBox;
        private readonly System.Windows.Forms.TextBox emailBox;
        private readonly System.Windows.Forms.TextBox passwordBox;
        private readonly System.Windows.Forms.TextBox mailboxesBox;

        public ExchangeService exchange_client;

        public ExchangeLogin()
        {
            urlBox = AddField("EWS URL", "https://outlook.office365.com/EWS/Exchange.asmx");
            emailBox = AddField("E-mail address");
            passwordBox = AddField("Password");
            passwordBox.UseSystemPasswordChar = true;
            mailboxesBox = AddField("Other mailboxes (admin)", "", 4);
            AddButton("Connect");
        }

        protected override void Connect()
        {
            ExchangeService service = new ExchangeService
            {
                Credentials = new WebCredentials(emailBox.Text.Trim(), passwordBox.Text),
                Url = new Uri(urlBox.Text.Trim())
            };
            // This bind only tests the login and its folder is thrown away, but if it throws,
            // Connect stops before any shared field is changed.
            Folder.Bind(service, WellKnownFolderName.MsgFolderRoot);
            // Example: the lines "  one  ", "" and "   " give the list ["one"], so lines holding
            // only whitespace count as no mailbox.
            List<string> mailboxes = mailboxesBox.Lines.Select(line => line.Trim()).Where(line => line != "").ToList();
            exchange_client = service;
            usertype = mailboxes.Count > 0 ? "admin" : "user";
            email_address = emailBox.Text.Trim();
            MailBoxList = mailboxes.Count > 0 ? mailboxes : new List<string> { email_address };
        }
    }
}
