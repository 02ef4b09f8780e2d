/*
 * Collects an e-mail address and licence code in a CredentialDialog form. Connect then activates
 * the product held in the License object for this machine, leaves the server's reply in
 * License.STATUS and, when activation fails, throws that reply as the message.
 */
using System;
using LicenseServer;

namespace EWS2EWSMigrations
{
    /// <summary>
    /// Sends the user's e-mail address and licence code, with this machine's id, to the licence server for activation.
    /// </summary>
    public class ActivateSoftware : CredentialDialog
    {
        private readonly System.Windows.Forms.TextBox emailBox;
        private readonly System.Windows.Forms.TextBox serialBox;

        /// <summary>
        /// The caller must set this before Connect runs, because Connect reads and writes it
        /// without a null check.
        /// </summary>
        public Lisense License { get; set; }

        public ActivateSoftware()
        {
            Text = "Activation Key";
            emailBox = AddField("E-mail address");
            serialBox = AddField("Licence code");
            AddButton("Activate");
        }

        protected override void Connect()
        {
            License.email_id = emailBox.Text.Trim();
            License.serial_no = serialBox.Text.Trim();
            License.STATUS = ActivationServer.Activate(License.Product, License.email_id, License.serial_no, License.machine_id);
            // Success is judged by a fresh IsActivated query, not by the text that Activate
            // returned.
            if (!ActivationServer.IsActivated(License.Product, License.machine_id))
            {
                throw new InvalidOperationException(License.STATUS);
            }
        }
    }
}
