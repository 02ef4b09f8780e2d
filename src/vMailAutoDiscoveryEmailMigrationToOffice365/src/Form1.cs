#region

using System;
using System.Windows.Forms;

#endregion

namespace EWS2EWSMigrations
{
    public partial class Form1 : Form
    {
        private void SoftwareActivation()
        {
            if (software_activation())
                try
                {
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
                    if (string.IsNullOrEmpty(_titleName)) _titleName = prd.pd_title;
                    Text = _titleName + @" - free version - please input your license code";
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, prd.pd_title);
                }
        }

        private void ResetDisplayForNextTask()
        {
            label1.Text = @"Ready...";
            UI_StatusBoxShow(label1.Text);
            label1.Refresh();
            label4.Text = "     Source / Destination";
            label4.Refresh();
            tlsmnuStart.Enabled = true;
            btnStop.Enabled = true;
            chkShareFolders.Enabled = true;
            groupBox1.Enabled = true;
            mStop = false;
            btnPreview.Enabled = true;
            btnActivate.Enabled = true;
            progressBar1.Style = ProgressBarStyle.Continuous;
        }

        private void ResetTableProgress()
        {
            progressBar1.Style = ProgressBarStyle.Continuous;
            progressBar1.Value = 0;
            label1.Text = @"Ready...";
            label1.Refresh();
            UI_StatusBoxShow(label1.Text);
        }

        private void InitializeComponentForExportTask()
        {
            progressBar1.Style = ProgressBarStyle.Continuous;
            progressBar1.Value = 0;
            label1.Text = @"Ready...";
            label1.Refresh();
            UI_StatusBoxShow(label1.Text);
        }

        private void DisplaySessionInformation()
        {
            progressBar1.Style = ProgressBarStyle.Continuous;
            progressBar1.Value = 0;
            label1.Text = @"Ready...";
            label1.Refresh();
            UI_StatusBoxShow(label1.Text);
        }

        private void InitializeComponentForSyncTask()
        {
            progressBar1.Style = ProgressBarStyle.Continuous;
            progressBar1.Value = 0;
            label1.Text = @"Ready...";
            label1.Refresh();
            UI_StatusBoxShow(label1.Text);
        }
    }
}
