using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AMX.RMS.Plugin;

namespace SyviVan
{
    /// <summary>
    /// Custom column mapping: which document item fills each mapped appointment field. OK writes
    /// the choices into the plugin settings' mapping, which the configuration dialog then saves.
    /// </summary>
    public partial class MappingDialog : Form
    {
        SCHPlugin plugin = null;
        RMSPluginHost pluginHost;
        PluginSettings pluginSettings;
        LotusNotesAPI server = null;

        public MappingDialog(RMSPluginHost pluginHostObject, SCHPlugin pluginObject, PluginSettings settings, LotusNotesAPI notesServer)
        {
            InitializeComponent();
            pluginHost = pluginHostObject;
            plugin = pluginObject;
            pluginSettings = settings;
            server = notesServer;
        }

        /// <summary>
        /// Lists the item names of the documents the plugin will read, from the selection view or
        /// the selection formula, and shows the current mapping.
        /// </summary>
        private void MappingDialog_Load(object sender, EventArgs e)
        {
            try
            {
                NotesMapping mapping = pluginSettings.Mapping;
                List<NotesItemInfo> items = null;
                if (server != null)
                {
                    if (mapping.DocumentSelectionMethod == NotesMapping.DOCUMENT_SELECTION_METHOD_VIEW)
                        items = server.getDocItems(mapping.DatabaseView, true, server.ServerAddress, mapping.ResourceDB);
                    else
                        items = server.getDocItems(mapping.SelectionFormula, false, server.ServerAddress, mapping.ResourceDB);
                }

                // An empty choice comes first, since several columns may be left unmapped.
                List<string> names = new List<string> { "" };
                if (items != null)
                    names.AddRange(items.Select(item => item.Name).Distinct().OrderBy(name => name));
                if (names.Count > 1)
                    lblItems.Text = "Fields found in the selected documents: " + (names.Count - 1);
                else
                    lblItems.Text = "No document fields were found. The current values can still be edited.";

                fillColumn(cboAppointmentID, names, mapping.ApptUNIDColumn);
                fillColumn(cboSubject, names, mapping.PurposeColumn);
                fillColumn(cboStart, names, mapping.StartDateTimeColumn);
                fillColumn(cboEnd, names, mapping.EndDateTimeColumn);
                fillColumn(cboLocation, names, mapping.LocationColumn);
                fillColumn(cboOrganizer, names, mapping.OrganizerColumn);
                fillColumn(cboOrganizerEmail, names, mapping.OrganizerAddressColumn);
                fillColumn(cboDetails, names, mapping.DetailsColumn);
                fillColumn(cboAttendees, names, mapping.AttendingColumn);
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in MappingDialog_Load:" + ex.Message);
            }
        }

        private void fillColumn(ComboBox combo, List<string> names, string current)
        {
            combo.Items.AddRange(names.ToArray());
            combo.Text = current;
        }

        /// <summary>
        /// Writes the choices into the mapping; they are stored when the configuration dialog's OK
        /// saves the settings.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                NotesMapping mapping = pluginSettings.Mapping;
                mapping.ApptUNIDColumn = cboAppointmentID.Text.Trim();
                mapping.PurposeColumn = cboSubject.Text.Trim();
                mapping.StartDateTimeColumn = cboStart.Text.Trim();
                mapping.EndDateTimeColumn = cboEnd.Text.Trim();
                mapping.LocationColumn = cboLocation.Text.Trim();
                mapping.OrganizerColumn = cboOrganizer.Text.Trim();
                mapping.OrganizerAddressColumn = cboOrganizerEmail.Text.Trim();
                mapping.DetailsColumn = cboDetails.Text.Trim();
                mapping.AttendingColumn = cboAttendees.Text.Trim();
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in MappingDialog btnOK_Click:" + ex.Message);
            }
        }

        /// <summary>
        /// Cancel leaves the mapping as it was.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
