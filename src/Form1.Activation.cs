/*
 * Sets the window title and licence state from the activation check, and returns the form's
 * controls to an idle state between tasks. The reset helpers each set the progress bar to
 * continuous style at zero and copy "Ready..." into the status box through UI_StatusBoxShow.
 */
#region

using System;
using System.Windows.Forms;

#endregion

namespace EWS2EWSMigrations
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Branches on software_activation(). On success, product_serial becomes "ok". Otherwise it
        /// becomes "free" and messageLimitMode is set to "Trial", so later code that reads these
        /// fields sees the trial state. Exceptions are shown in a message box rather than thrown to
        /// the caller.
        /// </summary>
        private void SoftwareActivation()
        {
            if (software_activation())
                try
                {
                    // _titleName is filled from prd.pd_title only while it is still empty, so a
                    // title set earlier is kept and the suffix is appended to it.
                    if (string.IsNullOrEmpty(_titleName)) _titleName = prd.pd_title;
                    product_serial = @"ok";
                    Text = _titleName + @" - free version";
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, prd.pd_title);
                }
            else
                try
                {
                    product_serial = @"free";
                    messageLimitMode = "Trial";
                    if (string.IsNullOrEmpty(_titleName)) _titleName = prd.pd_title;
                    Text = _titleName + @" - free version - please input your license code";
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, prd.pd_title);
                }
        }

        /// <summary>
        /// Re-enables the start, exit, activate and option controls and clears mStop, so the next
        /// run does not stop at once.
        /// </summary>
        private void ResetDisplayForNextTask()
        {
            statusLabel.Text = @"Ready...";
            UI_StatusBoxShow(statusLabel.Text);
            // Refresh repaints the label immediately instead of waiting for the message loop.
            statusLabel.Refresh();
            detailLabel.Text = "     Source / Destination";
            detailLabel.Refresh();
            StartMigrationToolButton.Enabled = true;
            exitButton.Enabled = true;
            MigrateAllCheck.Enabled = true;
            optionsGroup.Enabled = true;
            mStop = false;
            startButton.Enabled = true;
            ActivateToolButton.Enabled = true;
            // The continuous style makes the bar show its Value again.
            progressBar.Style = ProgressBarStyle.Continuous;
        }

        private void ResetTableProgress()
        {
            progressBar.Style = ProgressBarStyle.Continuous;
            // Value is reset before the next table so the bar starts empty.
            progressBar.Value = 0;
            statusLabel.Text = @"Ready...";
            statusLabel.Refresh();
            UI_StatusBoxShow(statusLabel.Text);
        }

        private void InitializeComponentForExportTask()
        {
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.Value = 0;
            statusLabel.Text = @"Ready...";
            statusLabel.Refresh();
            UI_StatusBoxShow(statusLabel.Text);
        }

        private void DisplaySessionInformation()
        {
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.Value = 0;
            statusLabel.Text = @"Ready...";
            statusLabel.Refresh();
            UI_StatusBoxShow(statusLabel.Text);
        }

        private void InitializeComponentForSyncTask()
        {
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.Value = 0;
            statusLabel.Text = @"Ready...";
            statusLabel.Refresh();
            UI_StatusBoxShow(statusLabel.Text);
        }
    }
}
