namespace SyviVan
{
    partial class MappingDialog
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
            this.lblItems = new System.Windows.Forms.Label();
            this.lblAppointmentID = new System.Windows.Forms.Label();
            this.cboAppointmentID = new System.Windows.Forms.ComboBox();
            this.lblSubject = new System.Windows.Forms.Label();
            this.cboSubject = new System.Windows.Forms.ComboBox();
            this.lblStart = new System.Windows.Forms.Label();
            this.cboStart = new System.Windows.Forms.ComboBox();
            this.lblEnd = new System.Windows.Forms.Label();
            this.cboEnd = new System.Windows.Forms.ComboBox();
            this.lblLocation = new System.Windows.Forms.Label();
            this.cboLocation = new System.Windows.Forms.ComboBox();
            this.lblOrganizer = new System.Windows.Forms.Label();
            this.cboOrganizer = new System.Windows.Forms.ComboBox();
            this.lblOrganizerEmail = new System.Windows.Forms.Label();
            this.cboOrganizerEmail = new System.Windows.Forms.ComboBox();
            this.lblDetails = new System.Windows.Forms.Label();
            this.cboDetails = new System.Windows.Forms.ComboBox();
            this.lblAttendees = new System.Windows.Forms.Label();
            this.cboAttendees = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblItems
            // 
            this.lblItems.Font = new System.Drawing.Font("Arial", 8F);
            this.lblItems.Location = new System.Drawing.Point(12, 9);
            this.lblItems.Name = "lblItems";
            this.lblItems.Size = new System.Drawing.Size(380, 28);
            this.lblItems.TabIndex = 0;
            // 
            // lblAppointmentID
            // 
            this.lblAppointmentID.Font = new System.Drawing.Font("Arial", 8F);
            this.lblAppointmentID.Location = new System.Drawing.Point(12, 46);
            this.lblAppointmentID.Name = "lblAppointmentID";
            this.lblAppointmentID.Size = new System.Drawing.Size(130, 14);
            this.lblAppointmentID.TabIndex = 1;
            this.lblAppointmentID.Text = "Appointment ID:";
            // 
            // cboAppointmentID
            // 
            this.cboAppointmentID.Font = new System.Drawing.Font("Arial", 8F);
            this.cboAppointmentID.Location = new System.Drawing.Point(150, 42);
            this.cboAppointmentID.Name = "cboAppointmentID";
            this.cboAppointmentID.Size = new System.Drawing.Size(242, 22);
            this.cboAppointmentID.TabIndex = 2;
            // 
            // lblSubject
            // 
            this.lblSubject.Font = new System.Drawing.Font("Arial", 8F);
            this.lblSubject.Location = new System.Drawing.Point(12, 76);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(130, 14);
            this.lblSubject.TabIndex = 3;
            this.lblSubject.Text = "Subject:";
            // 
            // cboSubject
            // 
            this.cboSubject.Font = new System.Drawing.Font("Arial", 8F);
            this.cboSubject.Location = new System.Drawing.Point(150, 72);
            this.cboSubject.Name = "cboSubject";
            this.cboSubject.Size = new System.Drawing.Size(242, 22);
            this.cboSubject.TabIndex = 4;
            // 
            // lblStart
            // 
            this.lblStart.Font = new System.Drawing.Font("Arial", 8F);
            this.lblStart.Location = new System.Drawing.Point(12, 106);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(130, 14);
            this.lblStart.TabIndex = 5;
            this.lblStart.Text = "Start Date/Time:";
            // 
            // cboStart
            // 
            this.cboStart.Font = new System.Drawing.Font("Arial", 8F);
            this.cboStart.Location = new System.Drawing.Point(150, 102);
            this.cboStart.Name = "cboStart";
            this.cboStart.Size = new System.Drawing.Size(242, 22);
            this.cboStart.TabIndex = 6;
            // 
            // lblEnd
            // 
            this.lblEnd.Font = new System.Drawing.Font("Arial", 8F);
            this.lblEnd.Location = new System.Drawing.Point(12, 136);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Size = new System.Drawing.Size(130, 14);
            this.lblEnd.TabIndex = 7;
            this.lblEnd.Text = "End Date/Time:";
            // 
            // cboEnd
            // 
            this.cboEnd.Font = new System.Drawing.Font("Arial", 8F);
            this.cboEnd.Location = new System.Drawing.Point(150, 132);
            this.cboEnd.Name = "cboEnd";
            this.cboEnd.Size = new System.Drawing.Size(242, 22);
            this.cboEnd.TabIndex = 8;
            // 
            // lblLocation
            // 
            this.lblLocation.Font = new System.Drawing.Font("Arial", 8F);
            this.lblLocation.Location = new System.Drawing.Point(12, 166);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(130, 14);
            this.lblLocation.TabIndex = 9;
            this.lblLocation.Text = "Location:";
            // 
            // cboLocation
            // 
            this.cboLocation.Font = new System.Drawing.Font("Arial", 8F);
            this.cboLocation.Location = new System.Drawing.Point(150, 162);
            this.cboLocation.Name = "cboLocation";
            this.cboLocation.Size = new System.Drawing.Size(242, 22);
            this.cboLocation.TabIndex = 10;
            // 
            // lblOrganizer
            // 
            this.lblOrganizer.Font = new System.Drawing.Font("Arial", 8F);
            this.lblOrganizer.Location = new System.Drawing.Point(12, 196);
            this.lblOrganizer.Name = "lblOrganizer";
            this.lblOrganizer.Size = new System.Drawing.Size(130, 14);
            this.lblOrganizer.TabIndex = 11;
            this.lblOrganizer.Text = "Organizer:";
            // 
            // cboOrganizer
            // 
            this.cboOrganizer.Font = new System.Drawing.Font("Arial", 8F);
            this.cboOrganizer.Location = new System.Drawing.Point(150, 192);
            this.cboOrganizer.Name = "cboOrganizer";
            this.cboOrganizer.Size = new System.Drawing.Size(242, 22);
            this.cboOrganizer.TabIndex = 12;
            // 
            // lblOrganizerEmail
            // 
            this.lblOrganizerEmail.Font = new System.Drawing.Font("Arial", 8F);
            this.lblOrganizerEmail.Location = new System.Drawing.Point(12, 226);
            this.lblOrganizerEmail.Name = "lblOrganizerEmail";
            this.lblOrganizerEmail.Size = new System.Drawing.Size(130, 14);
            this.lblOrganizerEmail.TabIndex = 13;
            this.lblOrganizerEmail.Text = "Organizer E-mail:";
            // 
            // cboOrganizerEmail
            // 
            this.cboOrganizerEmail.Font = new System.Drawing.Font("Arial", 8F);
            this.cboOrganizerEmail.Location = new System.Drawing.Point(150, 222);
            this.cboOrganizerEmail.Name = "cboOrganizerEmail";
            this.cboOrganizerEmail.Size = new System.Drawing.Size(242, 22);
            this.cboOrganizerEmail.TabIndex = 14;
            // 
            // lblDetails
            // 
            this.lblDetails.Font = new System.Drawing.Font("Arial", 8F);
            this.lblDetails.Location = new System.Drawing.Point(12, 256);
            this.lblDetails.Name = "lblDetails";
            this.lblDetails.Size = new System.Drawing.Size(130, 14);
            this.lblDetails.TabIndex = 15;
            this.lblDetails.Text = "Details:";
            // 
            // cboDetails
            // 
            this.cboDetails.Font = new System.Drawing.Font("Arial", 8F);
            this.cboDetails.Location = new System.Drawing.Point(150, 252);
            this.cboDetails.Name = "cboDetails";
            this.cboDetails.Size = new System.Drawing.Size(242, 22);
            this.cboDetails.TabIndex = 16;
            // 
            // lblAttendees
            // 
            this.lblAttendees.Font = new System.Drawing.Font("Arial", 8F);
            this.lblAttendees.Location = new System.Drawing.Point(12, 286);
            this.lblAttendees.Name = "lblAttendees";
            this.lblAttendees.Size = new System.Drawing.Size(130, 14);
            this.lblAttendees.TabIndex = 17;
            this.lblAttendees.Text = "Attendees:";
            // 
            // cboAttendees
            // 
            this.cboAttendees.Font = new System.Drawing.Font("Arial", 8F);
            this.cboAttendees.Location = new System.Drawing.Point(150, 282);
            this.cboAttendees.Name = "cboAttendees";
            this.cboAttendees.Size = new System.Drawing.Size(242, 22);
            this.cboAttendees.TabIndex = 18;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(202, 320);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(92, 25);
            this.btnOK.TabIndex = 19;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(300, 320);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(92, 25);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // MappingDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(404, 354);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cboAttendees);
            this.Controls.Add(this.lblAttendees);
            this.Controls.Add(this.cboDetails);
            this.Controls.Add(this.lblDetails);
            this.Controls.Add(this.cboOrganizerEmail);
            this.Controls.Add(this.lblOrganizerEmail);
            this.Controls.Add(this.cboOrganizer);
            this.Controls.Add(this.lblOrganizer);
            this.Controls.Add(this.cboLocation);
            this.Controls.Add(this.lblLocation);
            this.Controls.Add(this.cboEnd);
            this.Controls.Add(this.lblEnd);
            this.Controls.Add(this.cboStart);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.cboSubject);
            this.Controls.Add(this.lblSubject);
            this.Controls.Add(this.cboAppointmentID);
            this.Controls.Add(this.lblAppointmentID);
            this.Controls.Add(this.lblItems);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MappingDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Custom Column Mapping";
            this.Load += new System.EventHandler(this.MappingDialog_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblItems;
        private System.Windows.Forms.Label lblAppointmentID;
        private System.Windows.Forms.ComboBox cboAppointmentID;
        private System.Windows.Forms.Label lblSubject;
        private System.Windows.Forms.ComboBox cboSubject;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.ComboBox cboStart;
        private System.Windows.Forms.Label lblEnd;
        private System.Windows.Forms.ComboBox cboEnd;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.ComboBox cboLocation;
        private System.Windows.Forms.Label lblOrganizer;
        private System.Windows.Forms.ComboBox cboOrganizer;
        private System.Windows.Forms.Label lblOrganizerEmail;
        private System.Windows.Forms.ComboBox cboOrganizerEmail;
        private System.Windows.Forms.Label lblDetails;
        private System.Windows.Forms.ComboBox cboDetails;
        private System.Windows.Forms.Label lblAttendees;
        private System.Windows.Forms.ComboBox cboAttendees;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
