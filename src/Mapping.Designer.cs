namespace EWS2EWSMigrations
{
    partial class Mapping
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mapping));
            this.label1 = new System.Windows.Forms.Label();
            this.textbox_mapTo = new System.Windows.Forms.TextBox();
            this.checkBox_MapOut = new System.Windows.Forms.CheckBox();
            this.comboBoxUsers = new System.Windows.Forms.ComboBox();
            this.label_destination = new System.Windows.Forms.Label();
            this.label_source = new System.Windows.Forms.Label();
            this.textbox_source = new System.Windows.Forms.TextBox();
            this.btn_Close = new System.Windows.Forms.Button();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.panel_buttons = new System.Windows.Forms.Panel();
            this.panel_buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Enabled = false;
            this.label1.Location = new System.Drawing.Point(12, 139);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textbox_mapTo
            // 
            this.textbox_mapTo.Enabled = false;
            this.textbox_mapTo.Location = new System.Drawing.Point(138, 136);
            this.textbox_mapTo.Name = "textbox_mapTo";
            this.textbox_mapTo.Size = new System.Drawing.Size(285, 20);
            this.textbox_mapTo.TabIndex = 16;
            // 
            // checkBox_MapOut
            // 
            this.checkBox_MapOut.AutoSize = true;
            this.checkBox_MapOut.Location = new System.Drawing.Point(12, 104);
            this.checkBox_MapOut.Name = "checkBox_MapOut";
            this.checkBox_MapOut.Size = new System.Drawing.Size(297, 17);
            this.checkBox_MapOut.TabIndex = 15;
            this.checkBox_MapOut.Text = "";
            this.checkBox_MapOut.UseVisualStyleBackColor = true;
            this.checkBox_MapOut.CheckedChanged += new System.EventHandler(this.checkBox_MapOut_CheckedChanged);
            // 
            // comboBoxUsers
            // 
            this.comboBoxUsers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUsers.FormattingEnabled = true;
            this.comboBoxUsers.Items.AddRange(new object[] {
            ""});
            this.comboBoxUsers.Location = new System.Drawing.Point(120, 59);
            this.comboBoxUsers.Name = "comboBoxUsers";
            this.comboBoxUsers.Size = new System.Drawing.Size(303, 21);
            this.comboBoxUsers.TabIndex = 10;
            // 
            // label_destination
            // 
            this.label_destination.AutoSize = true;
            this.label_destination.Location = new System.Drawing.Point(13, 63);
            this.label_destination.Name = "label_destination";
            this.label_destination.Size = new System.Drawing.Size(101, 13);
            this.label_destination.TabIndex = 13;
            this.label_destination.Text = "";
            this.label_destination.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_source
            // 
            this.label_source.AutoSize = true;
            this.label_source.Location = new System.Drawing.Point(13, 23);
            this.label_source.Name = "label_source";
            this.label_source.Size = new System.Drawing.Size(88, 13);
            this.label_source.TabIndex = 11;
            this.label_source.Text = "";
            this.label_source.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textbox_source
            // 
            this.textbox_source.Enabled = false;
            this.textbox_source.Location = new System.Drawing.Point(120, 23);
            this.textbox_source.Name = "textbox_source";
            this.textbox_source.Size = new System.Drawing.Size(303, 20);
            this.textbox_source.TabIndex = 9;
            // 
            // btn_Close
            // 
            this.btn_Close.BackColor = System.Drawing.Color.Black;
            this.btn_Close.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btn_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Close.ForeColor = System.Drawing.Color.White;
            this.btn_Close.Location = new System.Drawing.Point(245, 6);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(81, 30);
            this.btn_Close.TabIndex = 14;
            this.btn_Close.Text = "";
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.BackColor = System.Drawing.Color.Black;
            this.btn_Ok.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btn_Ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Ok.ForeColor = System.Drawing.Color.White;
            this.btn_Ok.Location = new System.Drawing.Point(142, 5);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(87, 31);
            this.btn_Ok.TabIndex = 12;
            this.btn_Ok.Text = "";
            this.btn_Ok.UseVisualStyleBackColor = false;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // panel_buttons
            // 
            this.panel_buttons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(224)))), ((int)(((byte)(255)))));
            this.panel_buttons.Controls.Add(this.btn_Close);
            this.panel_buttons.Controls.Add(this.btn_Ok);
            this.panel_buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_buttons.Location = new System.Drawing.Point(0, 186);
            this.panel_buttons.Name = "panel_buttons";
            this.panel_buttons.Size = new System.Drawing.Size(430, 41);
            this.panel_buttons.TabIndex = 18;
            // 
            // Mapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(430, 227);
            this.Controls.Add(this.panel_buttons);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textbox_mapTo);
            this.Controls.Add(this.checkBox_MapOut);
            this.Controls.Add(this.comboBoxUsers);
            this.Controls.Add(this.label_destination);
            this.Controls.Add(this.label_source);
            this.Controls.Add(this.textbox_source);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Mapping";
            this.Text = "";
            this.Load += new System.EventHandler(this.Mapping_Load);
            this.panel_buttons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textbox_mapTo;
        private System.Windows.Forms.CheckBox checkBox_MapOut;
        private System.Windows.Forms.ComboBox comboBoxUsers;
        private System.Windows.Forms.Label label_destination;
        private System.Windows.Forms.Label label_source;
        private System.Windows.Forms.TextBox textbox_source;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Button btn_Ok;
        private System.Windows.Forms.Panel panel_buttons;
    }
}
