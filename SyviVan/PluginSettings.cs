/*
 * Keeps the plugin-wide settings in fields that mirror keys in the host's settings store, reached
 * through the RMSPluginHost given to the constructor. LoadSettings reads the server, password,
 * blackout window, mailbox root and notification method, then calls LoadGlobalColumnMappings to
 * fill a NotesMapping with column names, formulas and view names, each with a default when nothing
 * is stored. SaveGlobalColumnMappings writes part of that mapping back to the store. Both load
 * methods catch their own exceptions and post them to the host's debug log, so one bad stored
 * value ends the load and leaves the later fields at their earlier values.
 */
using System;
using AMX.RMS.Plugin;
using AMX.RMS.Plugin.Scheduling;

namespace SyviVan
{
	/// <summary>
	/// Holds the plugin-wide settings, read from and written to the host's settings store through
	/// pluginHost.
	/// </summary>
	public class PluginSettings : PluginCommon
	{
		private string				serverAddress = string.Empty;
		private string              password = string.Empty;	
		private bool				blackoutEnabled = false;
		private DateTime			blackoutStartTime = new DateTime();
		private DateTime			blackoutEndTime = new DateTime();
		/// <summary>
		/// Until LoadSettings assigns it, this holds the enum's zero value, as any unassigned enum
		/// field does in C#.
		/// </summary>
		private enumNotificationMethod	notificationMethod;
		private RMSPluginHost		pluginHost = null;
        private string              mailboxRoot = string.Empty;
        /// <summary>
        /// These three strings are separate from mapping.DateTimeFormat, mapping.DateFormat and
        /// mapping.LocationEnv, which LoadGlobalColumnMappings fills from the store; in the shown
        /// code only their property setters change these fields.
        /// </summary>
        private string              dateTimeFormat = string.Empty;
        private string              dateFormat = string.Empty;
        private string              locationEnv = string.Empty;
        private bool                verifyLotusInstalled = true;
        private string              lotusRegistryKey = string.Empty;

        /// <summary>
        /// Starts as a fresh NotesMapping, so a SaveGlobalColumnMappings call before any load
        /// writes whatever values a new NotesMapping holds.
        /// </summary>
        private NotesMapping        mapping = new NotesMapping();

		/// <summary>
		/// Only stores the host; nothing is read here, so every property keeps its field
		/// initializer until LoadSettings is called.
		/// </summary>
		public PluginSettings(RMSPluginHost pluginHost)
		{
			this.pluginHost = pluginHost;
		}

		public string ServerAddress
		{
			get
			{
				return this.serverAddress;
			}
			set
			{
				this.serverAddress = value;
			}
		}
		public string Password
		{
			get
			{
				return this.password;
			}
			set
			{
                this.password = value;
			}
		}
		public bool BlackoutEnabled
		{
			get
			{
				return this.blackoutEnabled;
			}
			set
			{
				this.blackoutEnabled = value;
			}
		}
		public DateTime BlackoutStartTime
		{
			get
			{
				return this.blackoutStartTime;
			}
			set
			{
				this.blackoutStartTime = value;
			}
		}
		public DateTime BlackoutEndTime
		{
			get
			{
				return this.blackoutEndTime;
			}
			set
			{
				this.blackoutEndTime = value;
			}
		}
		public enumNotificationMethod NotificationMethod
		{
			get
			{
				return this.notificationMethod;
			}
			set
			{
				this.notificationMethod = value;
			}
		}

		public string MailboxRoot
		{
			get
			{
				return this.mailboxRoot;
			}
			set
			{
				this.mailboxRoot = value;
			}
		}

        public string DateTimeFormat
        {
            get
            {
                return this.dateTimeFormat;
            }
            set
            {
                this.dateTimeFormat = value;
            }
        }
        public string DateFormat
        {
            get
            {
                return this.dateFormat;
            }
            set
            {
                this.dateFormat = value;
            }
        }
        public string LocationEnv
        {
            get
            {
                return locationEnv;
            }
            set
            {
                locationEnv = value;
            }
        }

        /// <summary>
        /// The getter hands out the same instance this class saves, so edits made through it are
        /// what SaveGlobalColumnMappings writes. After a failed LoadGlobalColumnMappings it returns
        /// null.
        /// </summary>
        public NotesMapping Mapping
        {
            get
            {
                return mapping;
            }
            set
            {
                mapping = value;
            }
        }

        public bool VerifyLotusInstalled
        {
            get
            {
                return verifyLotusInstalled;
            }
            set
            {
                verifyLotusInstalled = value;
            } 
        }
        public string LotusRegistryKey
        {
            get
            {
                return lotusRegistryKey;
            }
            set
            {
                lotusRegistryKey = value;
            }
        }

		/// <summary>
		/// The settings are read in a fixed order, and a failure stops the reads that follow it.
		/// The server address and password are read first, so they are loaded even when a later
		/// value is bad.
		/// </summary>
		public void LoadSettings ()
		{
			try
			{
				// An empty string is returned when no address is stored, and nothing here checks
				// it.
				this.serverAddress = this.pluginHost.LoadSetting(SERVER_ADDRESS, "");

                // The third argument, true, asks the host for its protected form of this setting.
                this.password = this.pluginHost.LoadSetting(PASSWORD, "", true);

                // The default string is "True", so blackout is on when nothing is stored. A stored
                // value that does not parse, such as "yes", makes TryParse set the field to false,
                // which turns blackout off.
                Boolean.TryParse(this.pluginHost.LoadSetting(BLACKOUT_ENABLED, true.ToString()), out blackoutEnabled);
				// A stored time that fails to parse becomes DateTime.MinValue (midnight), and the
				// remaining settings are still loaded.
				DateTime.TryParse(this.pluginHost.LoadSetting(BLACKOUT_START_TIME, "11:00:00 PM"), out this.blackoutStartTime);
				// A time-only string parses to the current date at that time, so with the defaults
				// the end (5 AM) is earlier in the day than the start (11 PM) and the window runs
				// over midnight.
				DateTime.TryParse(this.pluginHost.LoadSetting(BLACKOUT_END_TIME, "5:00:00 AM"), out this.blackoutEndTime);

                mailboxRoot = this.pluginHost.LoadSetting(MAILBOX_ROOT, MAILBOX_ROOT_VALUE);
                // A null or empty root skips the check and is stored unchanged.
                if (!(string.IsNullOrEmpty(mailboxRoot)))
                {
                    // ".", "/" and "\" are all treated as the root and stored as an empty string.
                    // For example, "mail" stays "mail" and "/" becomes "".
                    if ((mailboxRoot == ".") || (mailboxRoot == "/") || (mailboxRoot == "\\")) mailboxRoot = "";
                }

				// The default is 2. A value that is not a number throws and skips the rest of this
				// method.
				this.notificationMethod = (enumNotificationMethod)int.Parse(this.pluginHost.LoadSetting(NOTIFICATION_METHOD, "2"));
                // Only logs the chosen method. A number that matches none of these three cases is
                // still kept in notificationMethod and posts nothing.
                switch (notificationMethod)
                {
                    case enumNotificationMethod.notificationNOTES:
                        this.pluginHost.DebugPost(AMX.RMS.Plugin.RMSDebugMessageType.Message, LOG_PREFIX + " (INIT) Notification Method=NOTES");
                        break;
                    case enumNotificationMethod.notificationSMTP:
                        this.pluginHost.DebugPost(AMX.RMS.Plugin.RMSDebugMessageType.Message, LOG_PREFIX + " (INIT) Notification Method=SMTP");
                        break;
                    case enumNotificationMethod.notificationNONE:
                        this.pluginHost.DebugPost(AMX.RMS.Plugin.RMSDebugMessageType.Message, LOG_PREFIX + " (INIT) Notification Method=NONE");
                        break;
                }

                // This runs last, so it is skipped whenever an earlier setting fails to load.
                LoadGlobalColumnMappings();

			}
			catch(Exception ex)
			{
				this.pluginHost.DebugPost(RMSDebugMessageType.Error, LOG_PREFIX + " Exception in LoadSettings" + ex.Message);
			}
		}

        /// <summary>
        /// Being public, it can also be called alone to reload only the mapping. It writes straight
        /// into the existing mapping object, so values set before a failure remain on that object
        /// for anyone who already holds a reference to it.
        /// </summary>
        public void LoadGlobalColumnMappings()
        {
            try
            {
                // Each call falls back to the given default when no value is stored under the key.
                mapping.ApptUNIDColumn          = pluginHost.LoadSetting(APPLICATIONID_COLUMN, APPLICATIONID_COLUMN_DEFAULT);
                mapping.AttendingColumn         = pluginHost.LoadSetting(MAPPING_ATTEND_COLUMN, MAPPING_ATTEND_COLUMN_DEFAULT);
                mapping.DetailsColumn           = pluginHost.LoadSetting(MAPPING_DETAIL_COLUMN, "");
                mapping.LocationColumn          = pluginHost.LoadSetting(MAPPING_LOCATION_COLUMN, MAPPING_LOCATION_COLUMN_DEFAULT);
                mapping.OrganizerAddressColumn  = pluginHost.LoadSetting(MAPPING_ORGANIZER_EMAIL_COLUMN, MAPPING_ORGANIZER_EMAIL_COLUMN_DEFAULT);
                mapping.OrganizerColumn         = pluginHost.LoadSetting(MAPPING_ORGANIZER_COLUMN, MAPPING_ORGANIZER_COLUMN_DEFAULT);
                mapping.StartDateTimeColumn     = pluginHost.LoadSetting(MAPPING_STARTTIME_COLUMN, MAPPING_STARTTIME_COLUMN_DEFAULT);
                mapping.StartDateColumn         = pluginHost.LoadSetting(MAPPING_STARTDATE_COLUMN, MAPPING_STARTDATE_COLUMN_DEFAULT);
                mapping.EndDateTimeColumn       = pluginHost.LoadSetting(MAPPING_ENDTIME_COLUMN, MAPPING_ENDTIME_COLUMN_DEFAULT);
                mapping.EndDateColumn           = pluginHost.LoadSetting(MAPPING_ENDDATE_COLUMN, MAPPING_ENDDATE_COLUMN_DEFAULT);
                mapping.PurposeColumn           = pluginHost.LoadSetting(MAPPING_SUBJECT_COLUMN, MAPPING_SUBJECT_COLUMN_DEFAULT);
                // Subject and purpose always share one column. Neither has its own stored key.
                mapping.SubjectColumn           = mapping.PurposeColumn;
                mapping.ReservedByColumn        = pluginHost.LoadSetting(MAPPING_RESERVEDBY_COLUMN, MAPPING_RESERVEDBY_COLUMN_DEFAULT);
                mapping.ReservedForColumn       = pluginHost.LoadSetting(MAPPING_RESERVEDFOR_COLUMN, MAPPING_RESERVEDFOR_COLUMN_DEFAULT);
                mapping.ResourceFormula         = pluginHost.LoadSetting(DEFAULT_RESOURCE_FORMULA_NAME, DEFAULT_RESOURCE_FORMULA_VALUE);

                mapping.DateTimeFormat          = pluginHost.LoadSetting(DATE_TIME_FORMAT_NAME, string.Empty);
                mapping.DateFormat              = pluginHost.LoadSetting(DATE_FORMAT_NAME, string.Empty);
                mapping.DateTimeSpecifier       = pluginHost.LoadSetting(DATE_TIME_SPECIFIER_NAME, string.Empty);
                mapping.DateSpecifier           = pluginHost.LoadSetting(DATE_SPECIFIER_NAME, string.Empty);
                mapping.LocationEnv             = pluginHost.LoadSetting(LOCATION_ENV_NAME, LOCATION_ENV_VALUE);

                //integration - not stored with other settings
                mapping.DocumentSelectionMethod           = int.Parse(pluginHost.LoadSetting(DOCUMENT_SELECTION, DOCUMENT_SELECTION_DEFAULT));
                mapping.ResourceDB                        = pluginHost.LoadSetting(RESOURCE_DB, "");
                mapping.ResourceDBTitle                   = pluginHost.LoadSetting(RESOURCE_DB_TITLE, ""); 
                
                mapping.ResourceAppointmentSearchFormula  = pluginHost.LoadSetting(DEFAULT_RESOURCE_APPOINTMENT_NAME, DEFAULT_RESOURCE_APPOINTMENT_VALUE);

                mapping.SelectionFormula                  = pluginHost.LoadSetting(MAPPING_SELECTION_FORMULA, MAPPING_SELECTION_FORMULA_DEFAULT);
                mapping.DatabaseView                      = pluginHost.LoadSetting(DATABASE_VIEW, DATABASE_VIEW_DEFAULT);

                //appointment conflict formula
                mapping.ResourceApptConflictSearchFormula   = pluginHost.LoadSetting(DEFAULT_RESOURCE_APPT_CONFLICT_NAME, DEFAULT_RESOURCE_APPT_CONFLICT_VALUE);
                mapping.ResourceConflictDifferentDayFormula = pluginHost.LoadSetting(DEFAULT_RESOURCE_APPT_CONFLICT_DIFFDAY_NAME, DEFAULT_RESOURCE_APPT_CONFLICT_DIFFDAY_VALUE);

                //name search
                mapping.NameSearchFormula         = pluginHost.LoadSetting(DEFAULT_NAME_SEARCH, DEFAULT_NAME_SEARCH_VALUE);

                //lotus notes
                mapping.DeletedReservationName    = pluginHost.LoadSetting(DELETED_RESERVATION_NAME, DELETED_RESERVATION_VALUE);
                mapping.RoomListView              = pluginHost.LoadSetting(ROOM_LIST_VIEW_NAME, ROOM_LIST_VIEW_VALUE);

                // This is the last read and the second int.Parse in this method, so a bad stored
                // count also ends in the catch after all the other mapping values were set.
                mapping.Max_UnIndexed_Allowed     = int.Parse(pluginHost.LoadSetting(MAX_UNINDEX_DOC_NAME, MAX_UNINDEX_DOC_VALUE));
            }
            catch (Exception ex)
            {
                // Mapping is null after any failure. The Mapping property then returns null, and
                // SaveGlobalColumnMappings does nothing.
                mapping = null;
                this.pluginHost.DebugPost(RMSDebugMessageType.Error, LOG_PREFIX + " Exception in LoadGlobalColumnMappings" + ex.Message);
            }
        }

        /// <summary>
        /// Writes the listed mapping values to the store under the same keys
        /// LoadGlobalColumnMappings reads, so a save followed by a load gives back these values.
        /// </summary>
        public void SaveGlobalColumnMappings()
        {
            // A null mapping is left by a failed load; returning here means nothing is written in
            // that case.
            if (mapping == null) return;

            try
            {
                // Only these keys are written. Start and end date, reserved-by, reserved-for, the
                // formulas and the other mapping values keep whatever the store already holds, or
                // their defaults.
                pluginHost.SaveSetting(APPLICATIONID_COLUMN, mapping.ApptUNIDColumn);
                // The calls run one by one. If one throws, the keys written before it stay saved
                // and the later keys keep their old stored values.
                pluginHost.SaveSetting(MAPPING_ATTEND_COLUMN, mapping.AttendingColumn);
                pluginHost.SaveSetting(MAPPING_DETAIL_COLUMN, mapping.DetailsColumn);
                pluginHost.SaveSetting(MAPPING_LOCATION_COLUMN, mapping.LocationColumn);
                pluginHost.SaveSetting(MAPPING_ORGANIZER_EMAIL_COLUMN, mapping.OrganizerAddressColumn);
                pluginHost.SaveSetting(MAPPING_ORGANIZER_COLUMN, mapping.OrganizerColumn);
                pluginHost.SaveSetting(MAPPING_STARTTIME_COLUMN, mapping.StartDateTimeColumn);
                pluginHost.SaveSetting(MAPPING_ENDTIME_COLUMN, mapping.EndDateTimeColumn);
                pluginHost.SaveSetting(MAPPING_SUBJECT_COLUMN, mapping.PurposeColumn);
                // Saved as decimal text, which int.Parse in LoadGlobalColumnMappings reads back;
                // for example, 3 is stored as "3".
                pluginHost.SaveSetting(DOCUMENT_SELECTION, mapping.DocumentSelectionMethod.ToString());
                pluginHost.SaveSetting(RESOURCE_DB, mapping.ResourceDB);
                pluginHost.SaveSetting(RESOURCE_DB_TITLE, mapping.ResourceDBTitle);
                pluginHost.SaveSetting(MAPPING_SELECTION_FORMULA, mapping.SelectionFormula);
                pluginHost.SaveSetting(DATABASE_VIEW, mapping.DatabaseView);
            }
            catch  (Exception ex)
            {
                this.pluginHost.DebugPost(RMSDebugMessageType.Error, LOG_PREFIX + " Exception in SaveGlobalColumnMappings" + ex.Message);
            }

        }

	}
}
