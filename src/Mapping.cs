using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;

namespace EWS2EWSMigrations
{
    public partial class Mapping : Form
    {
        #region Private varibles

        /// <summary>
        /// Set by the caller before the form is shown. ExistUser changes this service's
        /// impersonated user, and that change stays on the shared instance.
        /// </summary>
        private ExchangeService _destination_exchange_client_ews;
        /// <summary>
        /// Must be non-null before OK can succeed. Only its DestinationMailbox is written.
        /// </summary>
        private MigrationMailbox _currentMailbox;
        /// <summary>
        /// Reset on load and on cancel. It becomes true only after OK passes the existence check,
        /// so callers read it after the form closes.
        /// </summary>
        private bool _changeAction = false;

        ///<summary>
        ///Getter and setter for Destination Exchange service.
        ///</summary>
        public ExchangeService destination_exchange_client_ews
        {
            get { return this._destination_exchange_client_ews; }
            set { this._destination_exchange_client_ews = value; }
        }

        ///<summary>
        ///Getter and setter for currentMailbox.
        ///</summary>
        public MigrationMailbox currentMailbox
        {
            get { return this._currentMailbox; }
            set { this._currentMailbox = value; }
        }

        ///<summary>
        ///Getter and setter for changeAction.
        ///</summary>
        public bool changeAction
        {
            get { return this._changeAction; }
            set { this._changeAction = value; }
        }

        ///<summary>
        ///Getter and setter for Destination user list.
        ///</summary>
        public List<string> DestinationMailBoxList { get; set; }

        ///<summary>
        ///Getter and setter for Destination user type.
        ///</summary>
        public string dest_usertype { get; set; }

        ///<summary>
        ///Getter and setter for Destination Outlook Mapping Text.
        ///</summary>
        public string OutlookMappingText { get; set; }

        ///<summary>
        ///Getter and setter for Source Mailbox.
        ///</summary>
        public string sourceMailbox { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Mapping Constructer
        /// </summary>
        public Mapping() {
            InitializeComponent();
        }
        #endregion

        #region Form Events
        /// <summary>
        ///Methode which will be interact on Mapping load 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Mapping_Load(object sender, EventArgs e)
        {
            // Reset so that a reused instance reports no change unless OK succeeds again.
            changeAction = false;

            this.textbox_source.Text = sourceMailbox;
            // When the list is null, the combo keeps the items it already has.
            if (DestinationMailBoxList != null)
            {
                this.comboBoxUsers.Items.Clear();
                // Index 0 is a blank entry, so mailbox entries start at index 1.
                this.comboBoxUsers.Items.Add("");
                foreach (var mailbox in DestinationMailBoxList)
                {
                    this.comboBoxUsers.Items.Add(mailbox);
                }
            }
            // With no exact match this sets -1, which leaves nothing selected. The match ignores
            // case.
            comboBoxUsers.SelectedIndex = comboBoxUsers.FindStringExact(OutlookMappingText);
        }

        /// <summary>
        /// Method to check mail id exists in destination or not
        /// If user exists then it will return true else returns falae
        /// </summary>
        /// <param name="mailbox"></param>
        /// <returns></returns>
        bool ExistUser(string mailbox)
        {
            // Returns true only when the root folder lists at least one child folder. Any failure
            // returns false after showing an error box.
            bool exists = false;
            string errorMessage = "";
            try
            {
                // An impersonation error does not stop the lookup. Its message is shown only if
                // the lookup then fails too.
                try
                {
                    //Impersonate the destination user
                    destination_exchange_client_ews.ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, mailbox);
                }
                catch(Exception ex)
                {
                    errorMessage = ex.Message;
                }

                //Get the IPM SUBTREE
                FolderId wellKnownFolderId = new FolderId(WellKnownFolderName.MsgFolderRoot, mailbox);

                //Get all child folders
                FindFoldersResults results = destination_exchange_client_ews.FindFolders(wellKnownFolderId, new FolderView(int.MaxValue));

                // An empty folder list counts as not existing, and no message is shown.
                if (results != null && results.Count() > 0)
                {
                    exists = true;
                }
                
            }
            catch (Exception ex)
            {
                exists = false;
                // When the impersonation step also failed, the two messages are joined by a
                // newline.
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = errorMessage + Environment.NewLine;
                    errorMessage = errorMessage + ex.Message;

                }
                else
                {
                    errorMessage = errorMessage + ex.Message;
                }
                MessageBox.Show(errorMessage, "galnoRoEmailMigration - Mapping", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return exists;
        }

        /// <summary>
        /// Event to map with selected user.
        /// To map with user it will check whether user exists or not.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btn_Ok_Click(object sender, EventArgs e)
        {
            var text = comboBoxUsers.Text;
            // When checked, the typed address overrides the combo selection.
            if (this.checkBox_MapOut.Checked)
            {
                OutlookMappingText = this.textbox_mapTo.Text;
            }
            else
            {
                OutlookMappingText = text;
            }
            // OutlookMappingText keeps the attempted value even when it is empty or the check
            // fails. Empty input skips the server call.
            if (!string.IsNullOrEmpty(OutlookMappingText))
            {
                // On failure the form stays open so another address can be chosen.
                if (ExistUser(OutlookMappingText)) {
                    currentMailbox.DestinationMailbox = OutlookMappingText;
                    // Set before Close so the caller sees it once the form has closed.
                    changeAction = true;
                    this.Close();
                }
            }
            else
            {
                MessageBox.Show("Please select Destination user.");
                comboBoxUsers.Focus();
            }
        }

        /// <summary>
        /// Close form on Cancel click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btn_Close_Click(object sender, EventArgs e)
        {
            // Cancel always reports no change, even after an earlier OK that failed.
            changeAction = false;
            this.Close();
        }

        /// <summary>
        /// Enable disable Map to textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void checkBox_MapOut_CheckedChanged(object sender, EventArgs e)
        {
            // The label and textbox follow the checkbox, so the typed address is editable only
            // when it will be used.
            if (this.checkBox_MapOut.Checked)
            {
                this.textbox_mapTo.Enabled = true;
                this.label1.Enabled = true;
            }
            else
            {
                this.textbox_mapTo.Enabled = false;
                this.label1.Enabled = false;
            }
        }
        #endregion
    }
}
