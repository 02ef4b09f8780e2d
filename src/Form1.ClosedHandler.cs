/*
 * Copies the connection results of an IMAPLogin onto the owning Form1's source fields when a form
 * closes, then clears the reference so any later call copies nothing.
 */
using System.Windows.Forms;

namespace EWS2EWSMigrations
{
    public partial class Form1 : Form
    {
        private sealed class ClosedHandler
        {
            internal IMAPLogin ImapLogin;
            internal Form1 OwnerForm;

            internal void HandleFormClosed(object o, FormClosedEventArgs arg)
            {
                // With ImapLogin null, the owner's source fields keep their earlier values.
                if (ImapLogin != null)
                {
                    OwnerForm.source_imap_client = ImapLogin.imap_client;
                    OwnerForm.source_usertype = ImapLogin.usertype;
                    OwnerForm.source_defaultusername = ImapLogin.email_address;
                    OwnerForm.source_connecting_thread = ImapLogin.connecting_thread;
                    OwnerForm.source_MailBoxList = ImapLogin.MailBoxList;
                }
                ImapLogin = null;
            }
        }
    }
}
