namespace SyviVan
{
    partial class GlobalConfigurationDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalConfigurationDialog));
            this.tabSettings = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.lblStatus = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.txtBuild = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtAccount = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.btnDisconnect = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.txtPasswd = new System.Windows.Forms.TextBox();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.tabDocument = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblSearchFormula = new System.Windows.Forms.Label();
            this.lblMapDescription = new System.Windows.Forms.Label();
            this.radioFormula = new System.Windows.Forms.RadioButton();
            this.txtMappingFormula = new System.Windows.Forms.TextBox();
            this.radioSelectFromView = new System.Windows.Forms.RadioButton();
            this.comboViews = new System.Windows.Forms.ComboBox();
            this.cboDatabase = new System.Windows.Forms.ComboBox();
            this.btnViewMapping = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tabBlackout = new System.Windows.Forms.TabPage();
            this.lblWindow = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dtEnd = new System.Windows.Forms.DateTimePicker();
            this.chkBlackout = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.dtStart = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabSettings.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabDocument.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabBlackout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.tabGeneral);
            this.tabSettings.Controls.Add(this.tabDocument);
            this.tabSettings.Controls.Add(this.tabBlackout);
            this.tabSettings.Font = new System.Drawing.Font("Arial", 8F);
            this.tabSettings.Location = new System.Drawing.Point(0, 0);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.SelectedIndex = 0;
            this.tabSettings.Size = new System.Drawing.Size(541, 397);
            this.tabSettings.TabIndex = 2;
            // 
            // tabGeneral
            // 
            this.tabGeneral.BackColor = System.Drawing.Color.Transparent;
            this.tabGeneral.Controls.Add(this.lblStatus);
            this.tabGeneral.Controls.Add(this.groupBox5);
            this.tabGeneral.Controls.Add(this.btnDisconnect);
            this.tabGeneral.Controls.Add(this.btnConnect);
            this.tabGeneral.Controls.Add(this.txtPasswd);
            this.tabGeneral.Controls.Add(this.txtServer);
            this.tabGeneral.Controls.Add(this.lblPassword);
            this.tabGeneral.Controls.Add(this.lblServer);
            this.tabGeneral.Controls.Add(this.lblInfo);
            this.tabGeneral.Location = new System.Drawing.Point(4, 23);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabGeneral.Size = new System.Drawing.Size(533, 370);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = "Domino Server";
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(14, 288);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(469, 70);
            this.lblStatus.TabIndex = 8;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.txtBuild);
            this.groupBox5.Controls.Add(this.label16);
            this.groupBox5.Controls.Add(this.txtVersion);
            this.groupBox5.Controls.Add(this.label15);
            this.groupBox5.Controls.Add(this.txtAccount);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.txtUserName);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Font = new System.Drawing.Font("Arial", 8F);
            this.groupBox5.Location = new System.Drawing.Point(9, 114);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(474, 158);
            this.groupBox5.TabIndex = 7;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Notes Client Information";
            // 
            // txtBuild
            // 
            this.txtBuild.Font = new System.Drawing.Font("Arial", 8F);
            this.txtBuild.Location = new System.Drawing.Point(201, 114);
            this.txtBuild.Name = "txtBuild";
            this.txtBuild.ReadOnly = true;
            this.txtBuild.Size = new System.Drawing.Size(230, 20);
            this.txtBuild.TabIndex = 7;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Arial", 8F);
            this.label16.Location = new System.Drawing.Point(26, 114);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(133, 14);
            this.label16.TabIndex = 6;
            this.label16.Text = "Notes Client Build Number:";
            // 
            // txtVersion
            // 
            this.txtVersion.Font = new System.Drawing.Font("Arial", 8F);
            this.txtVersion.Location = new System.Drawing.Point(201, 84);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.ReadOnly = true;
            this.txtVersion.Size = new System.Drawing.Size(230, 20);
            this.txtVersion.TabIndex = 5;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Arial", 8F);
            this.label15.Location = new System.Drawing.Point(26, 86);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(107, 14);
            this.label15.TabIndex = 4;
            this.label15.Text = "Notes Client Version:";
            // 
            // txtAccount
            // 
            this.txtAccount.Font = new System.Drawing.Font("Arial", 8F);
            this.txtAccount.Location = new System.Drawing.Point(201, 55);
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.ReadOnly = true;
            this.txtAccount.Size = new System.Drawing.Size(230, 20);
            this.txtAccount.TabIndex = 3;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Arial", 8F);
            this.label14.Location = new System.Drawing.Point(25, 57);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(81, 14);
            this.label14.TabIndex = 2;
            this.label14.Text = "Notes Account:";
            // 
            // txtUserName
            // 
            this.txtUserName.Font = new System.Drawing.Font("Arial", 8F);
            this.txtUserName.Location = new System.Drawing.Point(201, 28);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.ReadOnly = true;
            this.txtUserName.Size = new System.Drawing.Size(230, 20);
            this.txtUserName.TabIndex = 1;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Arial", 8F);
            this.label13.Location = new System.Drawing.Point(26, 30);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(94, 14);
            this.label13.TabIndex = 0;
            this.label13.Text = "Notes User Name:";
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.Font = new System.Drawing.Font("Arial", 8F);
            this.btnDisconnect.Location = new System.Drawing.Point(380, 83);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(92, 25);
            this.btnDisconnect.TabIndex = 6;
            this.btnDisconnect.Text = "Disconnect";
            this.btnDisconnect.UseVisualStyleBackColor = true;
            this.btnDisconnect.Click += new System.EventHandler(this.disconnect_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.Font = new System.Drawing.Font("Arial", 8F);
            this.btnConnect.Location = new System.Drawing.Point(380, 54);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(92, 25);
            this.btnConnect.TabIndex = 5;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // txtPasswd
            // 
            this.txtPasswd.Font = new System.Drawing.Font("Arial", 8F);
            this.txtPasswd.Location = new System.Drawing.Point(144, 85);
            this.txtPasswd.Name = "txtPasswd";
            this.txtPasswd.PasswordChar = '*';
            this.txtPasswd.Size = new System.Drawing.Size(230, 20);
            this.txtPasswd.TabIndex = 4;
            this.txtPasswd.TextChanged += new System.EventHandler(this.txtPasswd_TextChanged);
            // 
            // txtServer
            // 
            this.txtServer.Font = new System.Drawing.Font("Arial", 8F);
            this.txtServer.Location = new System.Drawing.Point(144, 59);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(230, 20);
            this.txtServer.TabIndex = 2;
            this.txtServer.TextChanged += new System.EventHandler(this.txtServer_TextChanged);
            // 
            // lblPassword
            // 
            this.lblPassword.Font = new System.Drawing.Font("Arial", 8F);
            this.lblPassword.Location = new System.Drawing.Point(14, 90);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(108, 24);
            this.lblPassword.TabIndex = 3;
            this.lblPassword.Text = "Notes Password:";
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Font = new System.Drawing.Font("Arial", 8F);
            this.lblServer.Location = new System.Drawing.Point(13, 62);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(125, 14);
            this.lblServer.TabIndex = 1;
            this.lblServer.Text = "Domino Server Address:";
            // 
            // lblInfo
            // 
            this.lblInfo.Font = new System.Drawing.Font("Arial", 8F);
            this.lblInfo.Location = new System.Drawing.Point(6, 7);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(492, 55);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = resources.GetString("lblInfo.Text");
            // 
            // tabDocument
            // 
            this.tabDocument.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tabDocument.Controls.Add(this.groupBox3);
            this.tabDocument.Controls.Add(this.cboDatabase);
            this.tabDocument.Controls.Add(this.btnViewMapping);
            this.tabDocument.Controls.Add(this.label1);
            this.tabDocument.Location = new System.Drawing.Point(4, 23);
            this.tabDocument.Name = "tabDocument";
            this.tabDocument.Size = new System.Drawing.Size(533, 370);
            this.tabDocument.TabIndex = 3;
            this.tabDocument.Text = "Document Selections";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblSearchFormula);
            this.groupBox3.Controls.Add(this.lblMapDescription);
            this.groupBox3.Controls.Add(this.radioFormula);
            this.groupBox3.Controls.Add(this.txtMappingFormula);
            this.groupBox3.Controls.Add(this.radioSelectFromView);
            this.groupBox3.Controls.Add(this.comboViews);
            this.groupBox3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(5, 87);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(522, 227);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Document Selection";
            // 
            // lblSearchFormula
            // 
            this.lblSearchFormula.Font = new System.Drawing.Font("Arial", 8F);
            this.lblSearchFormula.Location = new System.Drawing.Point(38, 149);
            this.lblSearchFormula.Name = "lblSearchFormula";
            this.lblSearchFormula.Size = new System.Drawing.Size(399, 21);
            this.lblSearchFormula.TabIndex = 4;
            this.lblSearchFormula.Text = "Define Search Formula To Populate Document Fields:";
            // 
            // lblMapDescription
            // 
            this.lblMapDescription.Font = new System.Drawing.Font("Arial", 8F);
            this.lblMapDescription.Location = new System.Drawing.Point(6, 21);
            this.lblMapDescription.Name = "lblMapDescription";
            this.lblMapDescription.Size = new System.Drawing.Size(472, 46);
            this.lblMapDescription.TabIndex = 0;
            this.lblMapDescription.Text = resources.GetString("lblMapDescription.Text");
            // 
            // radioFormula
            // 
            this.radioFormula.AutoSize = true;
            this.radioFormula.Font = new System.Drawing.Font("Arial", 8F);
            this.radioFormula.Location = new System.Drawing.Point(9, 125);
            this.radioFormula.Name = "radioFormula";
            this.radioFormula.Size = new System.Drawing.Size(255, 18);
            this.radioFormula.TabIndex = 3;
            this.radioFormula.Text = "Document Search Through Pre-Defined Formula";
            this.radioFormula.UseVisualStyleBackColor = true;
            this.radioFormula.CheckedChanged += new System.EventHandler(this.radioSelectFromView_CheckedChanged);
            // 
            // txtMappingFormula
            // 
            this.txtMappingFormula.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Italic);
            this.txtMappingFormula.Location = new System.Drawing.Point(41, 172);
            this.txtMappingFormula.Multiline = true;
            this.txtMappingFormula.Name = "txtMappingFormula";
            this.txtMappingFormula.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtMappingFormula.Size = new System.Drawing.Size(355, 46);
            this.txtMappingFormula.TabIndex = 5;
            // 
            // radioSelectFromView
            // 
            this.radioSelectFromView.AutoSize = true;
            this.radioSelectFromView.Checked = true;
            this.radioSelectFromView.Font = new System.Drawing.Font("Arial", 8F);
            this.radioSelectFromView.Location = new System.Drawing.Point(9, 70);
            this.radioSelectFromView.Name = "radioSelectFromView";
            this.radioSelectFromView.Size = new System.Drawing.Size(459, 18);
            this.radioSelectFromView.TabIndex = 1;
            this.radioSelectFromView.TabStop = true;
            this.radioSelectFromView.Text = "Document Search Through View (faster performance if Reservation Database is indexed)";
            this.radioSelectFromView.UseVisualStyleBackColor = true;
            this.radioSelectFromView.CheckedChanged += new System.EventHandler(this.radioSelectFromView_CheckedChanged);
            // 
            // comboViews
            // 
            this.comboViews.Font = new System.Drawing.Font("Arial", 8F);
            this.comboViews.FormattingEnabled = true;
            this.comboViews.Location = new System.Drawing.Point(25, 97);
            this.comboViews.Name = "comboViews";
            this.comboViews.Size = new System.Drawing.Size(356, 22);
            this.comboViews.Sorted = true;
            this.comboViews.TabIndex = 2;
            // 
            // cboDatabase
            // 
            this.cboDatabase.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboDatabase.FormattingEnabled = true;
            this.cboDatabase.Location = new System.Drawing.Point(8, 55);
            this.cboDatabase.Name = "cboDatabase";
            this.cboDatabase.Size = new System.Drawing.Size(478, 23);
            this.cboDatabase.Sorted = true;
            this.cboDatabase.TabIndex = 1;
            this.cboDatabase.SelectedIndexChanged += new System.EventHandler(this.cboDatabase_SelectedIndexChanged);
            // 
            // btnViewMapping
            // 
            this.btnViewMapping.Location = new System.Drawing.Point(181, 328);
            this.btnViewMapping.Name = "btnViewMapping";
            this.btnViewMapping.Size = new System.Drawing.Size(166, 31);
            this.btnViewMapping.TabIndex = 3;
            this.btnViewMapping.Text = "Custom Column Mapping";
            this.btnViewMapping.UseVisualStyleBackColor = true;
            this.btnViewMapping.Click += new System.EventHandler(this.btnViewMapping_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(481, 35);
            this.label1.TabIndex = 0;
            this.label1.Text = "The plugin can associate RMS locations with the resources defined in Lotus Notes Resource Reservation database.  This database is commonly the file: \"Resource.nsf\":";
            // 
            // tabBlackout
            // 
            this.tabBlackout.BackColor = System.Drawing.Color.Transparent;
            this.tabBlackout.Controls.Add(this.lblWindow);
            this.tabBlackout.Controls.Add(this.label3);
            this.tabBlackout.Controls.Add(this.dtEnd);
            this.tabBlackout.Controls.Add(this.chkBlackout);
            this.tabBlackout.Controls.Add(this.label5);
            this.tabBlackout.Controls.Add(this.dtStart);
            this.tabBlackout.Controls.Add(this.label4);
            this.tabBlackout.Location = new System.Drawing.Point(4, 23);
            this.tabBlackout.Name = "tabBlackout";
            this.tabBlackout.Padding = new System.Windows.Forms.Padding(3);
            this.tabBlackout.Size = new System.Drawing.Size(533, 370);
            this.tabBlackout.TabIndex = 1;
            this.tabBlackout.Text = "Blackout Period";
            // 
            // lblWindow
            // 
            this.lblWindow.AutoSize = true;
            this.lblWindow.Font = new System.Drawing.Font("Arial", 8F);
            this.lblWindow.Location = new System.Drawing.Point(173, 203);
            this.lblWindow.Name = "lblWindow";
            this.lblWindow.Size = new System.Drawing.Size(132, 14);
            this.lblWindow.TabIndex = 6;
            this.lblWindow.Text = "(6 hour blackout window)";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 8F);
            this.label3.Location = new System.Drawing.Point(47, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(435, 50);
            this.label3.TabIndex = 0;
            this.label3.Text = resources.GetString("label3.Text");
            // 
            // dtEnd
            // 
            this.dtEnd.Font = new System.Drawing.Font("Arial", 8F);
            this.dtEnd.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtEnd.Location = new System.Drawing.Point(242, 170);
            this.dtEnd.Name = "dtEnd";
            this.dtEnd.ShowUpDown = true;
            this.dtEnd.Size = new System.Drawing.Size(164, 20);
            this.dtEnd.TabIndex = 5;
            this.dtEnd.ValueChanged += new System.EventHandler(this.dtEnd_ValueChanged);
            // 
            // chkBlackout
            // 
            this.chkBlackout.AutoSize = true;
            this.chkBlackout.Font = new System.Drawing.Font("Arial", 8F);
            this.chkBlackout.Location = new System.Drawing.Point(101, 110);
            this.chkBlackout.Name = "chkBlackout";
            this.chkBlackout.Size = new System.Drawing.Size(204, 18);
            this.chkBlackout.TabIndex = 1;
            this.chkBlackout.Text = "Enable Notes/Domino Blackout Period";
            this.chkBlackout.UseVisualStyleBackColor = true;
            this.chkBlackout.CheckedChanged += new System.EventHandler(this.chkBlackout_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 8F);
            this.label5.Location = new System.Drawing.Point(98, 172);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(105, 14);
            this.label5.TabIndex = 4;
            this.label5.Text = "End Blackout Period:";
            // 
            // dtStart
            // 
            this.dtStart.Font = new System.Drawing.Font("Arial", 8F);
            this.dtStart.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtStart.Location = new System.Drawing.Point(242, 144);
            this.dtStart.Name = "dtStart";
            this.dtStart.ShowUpDown = true;
            this.dtStart.Size = new System.Drawing.Size(164, 20);
            this.dtStart.TabIndex = 3;
            this.dtStart.ValueChanged += new System.EventHandler(this.dtStart_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 8F);
            this.label4.Location = new System.Drawing.Point(96, 148);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 14);
            this.label4.TabIndex = 2;
            this.label4.Text = "Start Blackout Period:";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(177, 403);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(92, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(275, 403);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(92, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // GlobalConfigurationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ClientSize = new System.Drawing.Size(543, 433);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "GlobalConfigurationDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lotus Notes Plugin Settings";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.form_ClosedEvent);
            this.Load += new System.EventHandler(this.GlobalConfigurationDialog_Load);
            this.tabSettings.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.tabGeneral.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tabDocument.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabBlackout.ResumeLayout(false);
            this.tabBlackout.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabSettings;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.TabPage tabBlackout;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox txtPasswd;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.DateTimePicker dtEnd;
        private System.Windows.Forms.DateTimePicker dtStart;
        private System.Windows.Forms.Label lblWindow;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkBlackout;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnDisconnect;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.TabPage tabDocument;
        private System.Windows.Forms.RadioButton radioFormula;
        private System.Windows.Forms.RadioButton radioSelectFromView;
        private System.Windows.Forms.ComboBox comboViews;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboDatabase;
        private System.Windows.Forms.TextBox txtMappingFormula;
        private System.Windows.Forms.Label lblMapDescription;
        private System.Windows.Forms.Button btnViewMapping;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lblSearchFormula;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox txtBuild;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtAccount;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label label13;
    }
}
