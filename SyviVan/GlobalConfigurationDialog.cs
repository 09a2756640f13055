/*
 * Runs the settings dialog of a Lotus Notes scheduling plugin inside an RMS plugin host. On Load,
 * initializeForm reads the saved values through PluginSettings and fills the Domino server,
 * document-selection and blackout tabs. The Connect button opens a LotusNotesAPI session, lists
 * the server's databases and then the views of the chosen database; the Document tab stays
 * disabled until a connect succeeds. refreshConnectionStatus is the one place that enables or
 * disables the controls for the connected and disconnected states, and several handlers call it
 * after changing state. OK validates the fields, saves through the host, then disconnects; Cancel
 * and the window's X button close without saving.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AMX.RMS.Plugin;
using AMX.RMS.Plugin.Scheduling;

namespace SyviVan
{
    public partial class GlobalConfigurationDialog : Form
    {        

        /// <summary>
        /// Line break used to build the list of missing fields in validateForm's message box.
        /// </summary>
        public const string CARRIAGE_RETURN = "\r\n";
        public const string TAB = "\t";

        /// <summary>
        /// Plugin instance from the host; it is only passed on to MappingDialog.
        /// </summary>
        SCHPlugin plugin = null;
        RMSPluginHost pluginHost;
        /// <summary>
        /// Created in initializeForm; holds the mapping that the controls write into and that
        /// saveSettings persists.
        /// </summary>
        PluginSettings pluginSettings;
        /// <summary>
        /// Path and title of the chosen resource database; they start from the saved mapping and
        /// change when the user picks another database in cboDatabase.
        /// </summary>
        String dbInfoTitle = "";
        String dbInfoPath = "";
        /// <summary>
        /// Display text built as "Title   (Path)"; loadDatabaseList assigns it to cboDatabase.Text
        /// to reselect the saved database once the list is loaded.
        /// </summary>
        String dbInfo = "";
        String dbInfoView = "";

        /// <summary>
        /// Database list bound to cboDatabase, with a blank entry inserted at index 0. It is null
        /// before any connect and after a disconnect.
        /// </summary>
        List<NotesItemInfo> colDatabases;
        List<NotesItemInfo> colDatabasesforView;
        /// <summary>
        /// Copy of server.IsConnected, refreshed by refreshConnectionStatus.
        /// </summary>
        bool connected = false;
        /// <summary>
        /// Null until the first Connect click; each click replaces it with a new session object.
        /// </summary>
        LotusNotesAPI server = null;

        #region Constructors & Initilization

        /// <summary>
        /// Constructor, sets plugin host and plugin objects
        /// </summary>
        public GlobalConfigurationDialog(RMSPluginHost pluginHostObject, SCHPlugin pluginObject)
        {
            // Only builds the controls and stores the host objects; settings are read later, in
            // the Load handler.
            InitializeComponent();
            pluginHost = pluginHostObject;
            plugin = pluginObject;
        }
      

        /// <summary>
        /// Initializes the form
        /// </summary>
        private void initializeForm()
        {
            // Any exception here is only logged, so the dialog still opens with whatever fields
            // were filled before the failure.
            try
            {
                if (pluginHost == null)
                    return;

                // The settings object is rebuilt on each load, so values held in memory from an
                // earlier showing of the dialog are discarded.
                pluginSettings = new PluginSettings(pluginHost);
                pluginSettings.LoadSettings();

                //Set notes password
                txtPasswd.Text = pluginSettings.Password;
                txtServer.Text = pluginSettings.ServerAddress;

                //Get resource db mapping info
                dbInfoPath = pluginSettings.Mapping.ResourceDB;
                dbInfoTitle = pluginSettings.Mapping.ResourceDBTitle;
                dbInfoView = pluginSettings.Mapping.DatabaseView;
                comboViews.Text = dbInfoView;
                // dbInfo stays empty unless both title and path were saved; in that case
                // loadDatabaseList selects no saved database.
                if (!string.IsNullOrEmpty(dbInfoTitle) && !string.IsNullOrEmpty(dbInfoPath))
                    dbInfo = dbInfoTitle + "   (" + dbInfoPath + ")";

                //Load data
                cboDatabase.DataSource = null;

                // Setting either radio's Checked fires radioSelectFromView_CheckedChanged, which
                // runs refreshConnectionStatus before the explicit call below.
                if (pluginSettings.Mapping.DocumentSelectionMethod == NotesMapping.DOCUMENT_SELECTION_METHOD_VIEW)   // Seletion from view
                {
                    radioSelectFromView.Checked = true;
                    radioFormula.Checked = false;
                }
                else  // Seletion from formula
                {
                    radioSelectFromView.Checked = false;
                    radioFormula.Checked = true;
                }
                txtMappingFormula.Text = pluginSettings.Mapping.SelectionFormula;

                // With no server yet this puts the form in the disconnected state and enables
                // Connect unconditionally; updateButtonState below must run after it to disable
                // Connect again when the address or password is blank.
                refreshConnectionStatus();
                //Blackout Settings

                //Set blackout/maintenance period elements
                if (pluginSettings.BlackoutEnabled == true)
                    chkBlackout.Checked = true;
                else
                    chkBlackout.Checked = false;
                // Assigning chkBlackout.Checked already fires chkBlackout_CheckedChanged; these
                // lines set the same state again.
                dtStart.Enabled = chkBlackout.Checked;
                dtEnd.Enabled = chkBlackout.Checked;
                // Each assignment fires the ValueChanged handlers, so the window label is
                // recomputed here as well as by the explicit call below.
                dtStart.Value = pluginSettings.BlackoutStartTime;
                dtEnd.Value = pluginSettings.BlackoutEndTime;

                //Update blackout window text
                updateBlackoutWindow();
                updateButtonState();

                // Document selection needs a live session, so btnConnect_Click enables this tab
                // only after a successful connect.
                tabDocument.Enabled = false;
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in initailizeForm:" + ex.Message);
            }
        }

        /// <summary>
        /// Updates the label that shows blackout window time to user
        /// </summary>
        private void updateBlackoutWindow()
        {
            try
            {

                // Computes the length of the blackout from the time-of-day parts of both pickers,
                // handling a window that crosses midnight.
                DateTime initialDate;
                Int64 seconds = 0;
                Int64 minutes = 0;
                Int64 hours = 0;
                String window = "";

                //Compare start and end times
                if (dtStart.Value.TimeOfDay > dtEnd.Value.TimeOfDay)
                    initialDate = new DateTime(2000, 1, 1);
                else
                    initialDate = new DateTime(2000, 1, 2);

                //Get difference
                DateTime endTriggerTime = initialDate + dtStart.Value.TimeOfDay;
                // The result is never positive. If start is later than end, the start is placed on
                // the earlier day, e.g. start 22:00 and end 04:00 give Jan 1 22:00 minus Jan 2
                // 04:00, which is -6 h. Otherwise both fall on the same day, e.g. 01:00 to 07:00
                // gives -6 h; equal times give zero.
                TimeSpan ts = endTriggerTime - (new DateTime(2000, 1, 2) + dtEnd.Value.TimeOfDay);

                //Set seconds, hours, minutes
                seconds = System.Math.Abs(ts.Seconds);
                // Abs makes the negative components positive; the span is always shorter than a
                // day, so hours range from 0 to 23.
                hours = System.Math.Abs(ts.Hours);
                minutes = System.Math.Abs(ts.Minutes);

                // Only nonzero parts are included, e.g. -6 h 30 min becomes "6 hour 30 minutes ".
                if (hours > 0) window = hours + " hour ";
                if (minutes > 0) window = window + minutes + " minutes ";
                if (seconds > 0) window = window + seconds + " second ";

                // A zero span, when start and end are equal, is shown as "no".
                if (window.Length == 0) window = "no";

                lblWindow.Text = "( " + window + " blackout window )";
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in UpdateBlackoutWindow:" + ex.Message);
            }
        }

        #endregion


        #region Extension control event handlers

        /// <summary>
        /// Called when the user clicks the Connect button, connects to the Domino server
        /// and loads the list of databases
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            // The cursor is reset after the catch block, so it returns to normal even when an
            // exception was logged.
            this.Cursor = Cursors.WaitCursor;

            try
            {
                //Create notes object
                updateNoteClientInfo();
                // A new session object is created on every click; the arguments passed here are
                // not the ones the user typed, which go to connect below.
                server = new LotusNotesAPI("", "", "Resource.nsf");

                connected = false;
                string message = "";
                // The return code selects the status message; a code not listed in the switch
                // leaves the status label blank, because updateNoteClientInfo cleared it.
                int ret = server.connect(txtPasswd.Text.Trim(), txtServer.Text.Trim());
                switch (ret)
                {
                    case LotusNotesAPI.CONNECT_RESULT_SESSION_FAILED:
                        message = "Test Failed:  Create Lotus Notes Session Failed.\r\nPlease make sure the Lotus Notes client is installed and configured on this machine.\r\n"
                            + server.ErrorDescription;
                        lblStatus.Text = message;
                        lblStatus.ForeColor = Color.Red;
                        break;
                    case LotusNotesAPI.CONNECT_RESULT_SUCCESS:
                        txtUserName.Text = server.CommonUserName;
                        txtAccount.Text = server.UserName;
                        txtVersion.Text = server.NotesVersion;
                        txtBuild.Text = server.NotesBuildVersion;
                        lblStatus.Text = "Connected to Lotus Domino Server successfully.";
                        lblStatus.ForeColor = Color.Green;
                        btnOK.Focus();//if connection ok move focus to the Ok button
                        // The database list, and the Document tab, are filled only on success.
                        loadDatabaseList();
                        tabDocument.Enabled = true;
                        break;
                    case LotusNotesAPI.CONNECT_RESULT_PASSWORD_FAILED:
                        message = "Test Failed:  Lotus Notes Password Failed.\r\n" + server.ErrorDescription;
                        lblStatus.Text = message;
                        lblStatus.ForeColor = Color.Red;
                        break;
                    case LotusNotesAPI.CONNECT_RESULT_SERVER_FAILED:
                        message = "Test Failed:  Lotus Notes Server Failed\r\nPlease make sure the Domino server name is correct.\r\n" + server.ErrorDescription;
                        lblStatus.Text = message;
                        lblStatus.ForeColor = Color.Red;
                        break;
                }
                // Runs whatever the result, so a failed attempt leaves the address and password
                // editable and a successful one locks them.
                refreshConnectionStatus();
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in testing connection:" + ex.Message);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Resets notes client info
        /// </summary>
        private void updateNoteClientInfo()
        {
            try
            {
                txtUserName.Text = "";
                txtAccount.Text = "";
                txtVersion.Text = "";
                txtBuild.Text = "";
                lblStatus.Text = "";
                // Lets the cleared fields repaint before the connect call, which holds the UI
                // thread until it returns.
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in updateNoteClientInfo:" + ex.Message);
            }
        }

        /// <summary>
        /// Disconnects from the Domino server
        /// </summary>
        private void disconnect_Click(object sender, EventArgs e)
        {
            try
            {
                // Disconnect is enabled only by refreshConnectionStatus while connected, so server
                // is set when this runs from the button.
                server.disconnect();
                // colDatabases is null if no connect loaded a list.
                if (colDatabases != null)
                    colDatabases.Clear();
                // Dropping the list makes cboDatabase_SelectedIndexChanged ignore selections until
                // the next connect loads a new one.
                colDatabases = null;
                refreshConnectionStatus();
                lblStatus.Text = "Disconnect from Lotus Domino Server.";
                lblStatus.ForeColor = Color.Black;
                // Locks document selection again because views can no longer be read.
                tabDocument.Enabled = false;
                btnOK.Focus();
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in disconnect:" + ex.Message);
            }
        }

        /// <summary>
        /// Updates the state of the Connect button based on having the server address
        /// and password entered
        /// </summary>
        private void updateButtonState()
        {
            // Connect needs both fields non-blank after trimming, e.g. a password of only spaces
            // keeps it disabled.
            try
            {
                //Update button states
                btnConnect.Enabled = (txtServer.Text.Trim().Length > 0 && txtPasswd.Text.Trim().Length > 0);
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in updateButtonState:" + ex.Message);
            }
        }

        /// <summary>
        /// Single switch between the connected and disconnected control states; it returns true in
        /// every case and its callers ignore the result.
        /// </summary>
        private bool refreshConnectionStatus()
        {
            try
            {
                //Update connection status text
                if (server != null)
                    connected = server.IsConnected;
                else
                    connected = false;

                // While connected, the address and password are locked so they cannot differ from
                // the open session.
                if (connected)
                {
                    btnConnect.Enabled = false;
                    btnDisconnect.Enabled = true;
                    txtPasswd.Enabled = false;
                    txtServer.Enabled = false;

                    lblMapDescription.Enabled = true;
                    // Of the two selection inputs, only the one whose radio button is checked is
                    // editable.
                    txtMappingFormula.Enabled = radioFormula.Checked;
                    lblSearchFormula.Enabled = radioFormula.Checked;
                    comboViews.Enabled = radioSelectFromView.Checked;
                    btnViewMapping.Enabled = true;

                }
                else
                {
                    // Disconnected: the credentials become editable and every mapping control is
                    // disabled.
                    btnConnect.Enabled = true;
                    btnDisconnect.Enabled = false;
                    txtPasswd.Enabled = true;
                    txtServer.Enabled = true;

                    lblMapDescription.Enabled = false;
                    txtMappingFormula.Enabled = false;
                    lblSearchFormula.Enabled = false;
                    comboViews.Enabled = false;
                    btnViewMapping.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in RefreshConnectionStatus:" + ex.Message);
            }
            return true;
        }

        /// <summary>
        /// Toggles whether blackout period dates are used
        /// </summary>
        private void chkBlackout_CheckedChanged(object sender, EventArgs e)
        {
            // The pickers keep their values while disabled and are saved either way.
            dtStart.Enabled = chkBlackout.Checked;
            dtEnd.Enabled = chkBlackout.Checked;
        }

        /// <summary>
        /// Updates the text about the blackout window
        /// </summary>
        private void dtStart_ValueChanged(object sender, EventArgs e)
        {
            updateBlackoutWindow();
        }

        /// <summary>
        /// Updates the text about the blackout window
        /// </summary>
        private void dtEnd_ValueChanged(object sender, EventArgs e)
        {
            updateBlackoutWindow();
        }

        /// <summary>
        /// Called when the password or server address changes
        /// </summary>
        private void txtServer_TextChanged(object sender, EventArgs e)
        {
            //Update the state of the Connect button
            updateButtonState();
        }

        /// <summary>
        /// Called when the password or server address changes
        /// </summary>
        private void txtPasswd_TextChanged(object sender, EventArgs e)
        {
            //Update the state of the Connect button
            updateButtonState();
        }

        #endregion


        #region Saving & File Loading

        /// <summary>
        /// Saves the settings in the dialog to the plugin host for persistence
        /// </summary>
        private bool saveSettings()
        {
            // Returns true when pluginHost is null even though nothing is saved; returns false
            // only when an exception is caught.
            try
            {
                if (pluginHost != null)
                {
                    //Save settings to plugin host
                    pluginHost.SaveSetting(PluginCommon.SERVER_ADDRESS, txtServer.Text.Trim());
                    // The password goes through the overload with an extra true argument, unlike
                    // the other settings.
                    pluginHost.SaveSetting(PluginCommon.PASSWORD, txtPasswd.Text.Trim(), true);

                    //Save blackout period
                    if (chkBlackout.Checked)
                        pluginHost.SaveSetting(PluginCommon.BLACKOUT_ENABLED, "true");
                    else
                        pluginHost.SaveSetting(PluginCommon.BLACKOUT_ENABLED, "false");
                    // Times are stored as long time strings in the current culture's format; only
                    // the time of day is kept.
                    pluginHost.SaveSetting(PluginCommon.BLACKOUT_START_TIME, dtStart.Value.ToLongTimeString());
                    pluginHost.SaveSetting(PluginCommon.BLACKOUT_END_TIME, dtEnd.Value.ToLongTimeString());

                    // Copies the on-screen mapping choices into pluginSettings before the mappings
                    // are saved, so the saved mapping matches the controls.
                    updateMappingData();
                    
                    pluginSettings.SaveGlobalColumnMappings();
                }
                return true;
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in saveSettings:" + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Pushes the mapping controls into pluginSettings.Mapping; called both before saving and
        /// before opening MappingDialog so either one sees the current choices.
        /// </summary>
        private void updateMappingData()
        {
            try
            {
                // Any state other than the view radio checked counts as formula selection.
                if (radioSelectFromView.Checked)
                    pluginSettings.Mapping.DocumentSelectionMethod = NotesMapping.DOCUMENT_SELECTION_METHOD_VIEW;
                else
                    pluginSettings.Mapping.DocumentSelectionMethod = NotesMapping.DOCUMENT_SELECTION_METHOD_FORMULA;

                pluginSettings.Mapping.DatabaseView = comboViews.Text;
                pluginSettings.Mapping.ResourceDB = dbInfoPath;
                pluginSettings.Mapping.ResourceDBTitle = dbInfoTitle;
                pluginSettings.Mapping.SelectionFormula = txtMappingFormula.Text.Trim();
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in updateMappingData:" + ex.Message);
            }
        }

        #endregion


        #region Dialog close

        /// <summary>
        /// Called when the user clicks the Ok button, closes the dialog window
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The dialog stays open when validation is declined or saving fails.
            if (closeDialog())
                Close();
        }

        /// <summary>
        // Do all neccessary work when the form is closed via the form;close() function.
        /// </summary>
        private bool closeDialog()
        {
            // The order matters: validate, give the session the chosen database path, save, and
            // only then disconnect; a failed save keeps the connection open.
            bool ret = false;
            try
            {
                if (validateForm())
                {
                    if (server != null)
                        server.ResourceDatabasePath = dbInfoPath;
                    if (saveSettings())
                    {
                        if (server != null)
                            server.disconnect();
                        ret = true;
                    }
                }
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in closeDialog:" + ex.Message);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        // handles 'X' and dispose when not wanted
        /// </summary>
        private void form_ClosedEvent(object sender, FormClosedEventArgs e)
        {
            // This is raised after the form has already closed, so the values are not saved here.
            // Settings are saved only through OK. An open connection is closed however the window
            // was closed.
            if (server != null)
                server.disconnect();
            Close();
        }

        /// <summary>
        /// Called when the user clicks the Cancel button, closes the dialog window
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes without saving; form_ClosedEvent then closes any open connection.
            Close();
        }
        #endregion


        #region Lotus tampering


        /// <summary>
        /// Initializes the form when it is loaded
        /// </summary>
        private void GlobalConfigurationDialog_Load(object sender, EventArgs e)
        {
            // Runs on Load rather than in the constructor, so the form's controls exist before
            // values are written into them.
            initializeForm();
        }

        /// <summary>
        /// Fills cboDatabase from the connected server and then loads the views of the currently
        /// chosen database.
        /// </summary>
        private void loadDatabaseList()
        {
            try
            {
                colDatabases = null;
                // Copies the credentials from the form into the session before the database list
                // is requested.
                server.Password = txtPasswd.Text.Trim();
                server.ServerAddress = txtServer.Text.Trim();

                colDatabases = server.getDatabases("", false, true);
                if (colDatabases != null && colDatabases.Count > 0)
                {
                    // The handler is detached while the data source and text are set, so
                    // intermediate selections do not reload views or overwrite dbInfoPath.
                    cboDatabase.SelectedIndexChanged -= new System.EventHandler(cboDatabase_SelectedIndexChanged);

                    // A blank entry at index 0 lets the combo show no database selected. Because
                    // it is part of colDatabases, the combo's indices match the list's indices,
                    // which cboDatabase_SelectedIndexChanged relies on.
                    NotesItemInfo item = new NotesItemInfo("");
                    item.Title = " ";
                    colDatabases.Insert(0, item);

                    cboDatabase.DataSource = colDatabases;
                    cboDatabase.DisplayMember = "DisplayName";

                    //set it to the current value
                    cboDatabase.Text = dbInfo;
                    // Reattached only after the saved selection is restored, so later changes come
                    // from the user.
                    cboDatabase.SelectedIndexChanged += new System.EventHandler(cboDatabase_SelectedIndexChanged);

                    colDatabasesforView = new List<NotesItemInfo>(colDatabases);
                    // Loads the views of the saved database path, since the handler was detached
                    // while the selection was restored.
                    loadViews();
                }
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in LoadDatabaseList:" + ex.Message);
            }
        }

        /// <summary>
        /// Refills comboViews with the views of dbInfoPath and reselects the saved view by name.
        /// </summary>
        private void loadViews()
        {
            try
            {
                // Returns before the wait cursor is set, so there is nothing to restore on this
                // path.
                if (server == null || !server.IsConnected || String.IsNullOrEmpty(dbInfoPath))
                    return;

                this.Cursor = Cursors.WaitCursor;
                // Detached while rebinding so clearing and refilling the list do not write a
                // transient view name into the mapping.
                comboViews.SelectedIndexChanged -= new System.EventHandler(cboViews_SelectedIndexChanged);
                comboViews.DataSource = null;
                List<NotesItemInfo> colViews = server.openViews(server.ServerAddress, dbInfoPath);
                if (colViews != null)
                {
                    comboViews.DataSource = colViews;
                    comboViews.DisplayMember = "Name";
                    // The handler is reattached only when views were returned; if none were,
                    // selection changes stop updating the mapping until a later load succeeds.
                    comboViews.SelectedIndexChanged += new System.EventHandler(cboViews_SelectedIndexChanged);
                }

                // An exact name match is required; with no match the combo keeps the default
                // selection that binding gave it.
                if (!string.IsNullOrEmpty(pluginSettings.Mapping.DatabaseView) && colViews != null)
                {
                    foreach (NotesItemInfo view in colViews)
                    {
                        if (pluginSettings.Mapping.DatabaseView == view.Name)
                        {
                            // Setting SelectedItem fires cboViews_SelectedIndexChanged, which
                            // writes back the same name.
                            comboViews.SelectedItem = view;
                            break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in loadViews:" + ex.Message);
            }
            this.Cursor = Cursors.Default;
        }

        private void cboDatabase_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignored before a list is loaded or after a disconnect nulls it.
                if (colDatabases != null && cboDatabase.SelectedItem != null)
                {
                    // Reads the item at the combo's SelectedIndex from colDatabases, so the
                    // displayed order must match the list order; choosing the blank entry gives
                    // its path and title.
                    NotesItemInfo info = colDatabases[cboDatabase.SelectedIndex];
                    dbInfoPath = info.Path;
                    dbInfoTitle = info.Title;

                    // The views depend on the chosen database, so they are reloaded on every
                    // database change.
                    loadViews();

                }
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in cboDatabase_SelectedIndexChanged:" + ex.Message);
            }
        }

        private void cboViews_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Writes the choice straight into pluginSettings.Mapping; it is persisted only if
                // OK later saves.
                if (comboViews.SelectedItem != null)
                {
                    String viewName = ((NotesItemInfo)comboViews.SelectedItem).Name;
                    pluginSettings.Mapping.DatabaseView = viewName;
                }
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in cboViews_SelectedIndexChanged:" + ex.Message);
            }
        }

        /// <summary>
        /// Lists every missing required field and lets the user save anyway; returns false only on
        /// No or on an exception.
        /// </summary>
        private bool validateForm()
        {
            bool ret = false;
            try
            {
                string message = string.Empty;
                if (string.IsNullOrEmpty(txtServer.Text))
                    message += "Domino Server Address" + CARRIAGE_RETURN;
                if (string.IsNullOrEmpty(txtPasswd.Text))
                    message += "Lotus Notes Password" + CARRIAGE_RETURN;
                if (string.IsNullOrEmpty(dbInfoPath))
                    message += "Resource Database Name" + CARRIAGE_RETURN;
                // Only the field for the selected method is checked, e.g. view mode with no
                // database and no view lists "Resource Database Name" and "Document Selection
                // View".
                if (radioSelectFromView.Checked && comboViews.SelectedItem == null)
                    message += "Document Selection View" + CARRIAGE_RETURN;
                else if (radioFormula.Checked && string.IsNullOrEmpty(txtMappingFormula.Text.Trim()))
                    message += "Document Selection Formula" + CARRIAGE_RETURN;

                if (message.Length > 0)
                {
                    message = "The following required fields have not been set:" + CARRIAGE_RETURN + message + CARRIAGE_RETURN;
                    message += "If you save an imcomplete plugin configuration, RMS cannot synchronize reservations.  Continue?";

                    // Yes accepts an incomplete configuration, so closeDialog goes on to save it.
                    if (MessageBox.Show(message, "Saving Settings", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        ret = false;
                    else
                        ret = true;
                }
                else
                    ret = true;

            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in Testing Mapping:" + ex.Message);
                ret = false;
            }
            return ret;
        }

        private void radioSelectFromView_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons are wired here; refreshing re-enables whichever input, view list
            // or formula, belongs to the new choice.
            refreshConnectionStatus();
        }

        private void btnViewMapping_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The mapping dialog receives the same pluginSettings and session, so the current
                // control values are pushed into the mapping first.
                updateMappingData();
                MappingDialog dlg = new MappingDialog(pluginHost, plugin, pluginSettings, server);
                // Modal; the wait cursor stays on this form until MappingDialog closes.
                dlg.ShowDialog(this);
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                pluginHost.DebugPost(RMSDebugMessageType.ERROR, "Exception in btnViewMapping_Click:" + ex.Message);
            }
        }

        private void comboDatabaseForView_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadViews();
        }



        #endregion
    }
}
