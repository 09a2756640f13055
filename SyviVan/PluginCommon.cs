/*
 * Holds shared string and integer constants. Most are setting-name keys paired with a default
 * value under a _DEFAULT or _VALUE name. The defaults are strings, even numeric ones such as "1"
 * and "250", to match string-valued settings storage. Several defaults are selection formulas and
 * a view query that carry %%Name%% placeholder tokens. This class only defines those tokens and
 * does no substitution itself. RoomSettings uses the ROOM_SETTING_ keys to store each room's
 * values.
 */
using System;

namespace SyviVan
{
    public class PluginCommon
    {
        public const string PASSWORD = "Password";
        public const string SERVER_ADDRESS = "DefaultServer";                    //Lotus Notes Server
        public const string RESOURCE_DB = "ResourceDB";
        public const string RESOURCE_DB_TITLE = "ResourceDB.Title";
        public const string BLACKOUT_ENABLED = "BlackoutEnabled";
        public const string BLACKOUT_START_TIME = "BlackoutStart";
        public const string BLACKOUT_END_TIME = "BlackoutEnd ";
        public const string MAILBOX_ROOT = "MailboxRoot";
        public const string MAILBOX_ROOT_VALUE = "mail";
        public const string NOTIFICATION_METHOD = "NotificationMethod";

        public const string DOCUMENT_SELECTION = "DocumentSelectionMethod";
        /// <summary>
        /// Numeric choice kept as text, like every other default here.
        /// </summary>
        public const string DOCUMENT_SELECTION_DEFAULT = "1";
        
        public const string DATABASE_VIEW = "MappingDatabaseView";
        /// <summary>
        /// View name passed as text; the parentheses and $ are part of the name.
        /// </summary>
        public const string DATABASE_VIEW_DEFAULT = "($Reservations)";
        public const string MAPPING_SELECTION_FORMULA = "MappingSelectionFormula";
        /// <summary>
        /// Picks documents whose Form is "Reservation" and that lack a $CSBlocker item.
        /// </summary>
        public const string MAPPING_SELECTION_FORMULA_DEFAULT = "SELECT Form = \"Reservation\" & @IsUnavailable($CSBlocker)";

        public const string APPLICATIONID_COLUMN = "MappingAppointmentIDColumn";
        /// <summary>
        /// The item that holds an appointment's identifier in the default mapping.
        /// </summary>
        public const string APPLICATIONID_COLUMN_DEFAULT = "ApptUNID";

        public const string MAPPING_ATTEND_COLUMN = "MappingAttendingColumn";
        public const string MAPPING_ATTEND_COLUMN_DEFAULT = "";

        public const string MAPPING_DETAIL_COLUMN = "MappingDetailsColumn";

        public const string MAPPING_LOCATION_COLUMN = "MappingLocationColumn";
        public const string MAPPING_LOCATION_COLUMN_DEFAULT = "";
        
        public const string MAPPING_ORGANIZER_COLUMN = "MappingOrganizerColumn";
        /// <summary>
        /// Organizer name and organizer e-mail come from different items by default, Principal and
        /// ReservedBy.
        /// </summary>
        public const string MAPPING_ORGANIZER_COLUMN_DEFAULT = "Principal";
        public const string MAPPING_ORGANIZER_EMAIL_COLUMN = "MappingOrganizerEmailColumn";
        public const string MAPPING_ORGANIZER_EMAIL_COLUMN_DEFAULT = "ReservedBy";

        public const string MAPPING_STARTTIME_COLUMN = "MappingStartDateTimeColumn";
        /// <summary>
        /// Start and end each have a date-time item and a date-only item; the conflict formulas
        /// below compare the date-only StartDate and EndDate items.
        /// </summary>
        public const string MAPPING_STARTTIME_COLUMN_DEFAULT = "StartDateTime";
        public const string MAPPING_STARTDATE_COLUMN = "MappingStartDateColumn";
        public const string MAPPING_STARTDATE_COLUMN_DEFAULT = "StartDate";

        public const string MAPPING_ENDTIME_COLUMN = "MappingEndDateTimeColumn";
        public const string MAPPING_ENDTIME_COLUMN_DEFAULT = "EndDateTime";
        public const string MAPPING_ENDDATE_COLUMN = "MappingEndDateColumn";
        public const string MAPPING_ENDDATE_COLUMN_DEFAULT = "EndDate";

        public const string MAPPING_SUBJECT_COLUMN = "MappingSubjectColumn";
        public const string MAPPING_SUBJECT_COLUMN_DEFAULT = "Purpose";

        public const string MAPPING_RESERVEDFOR_COLUMN = "MappingReservedForColumn";
        public const string MAPPING_RESERVEDFOR_COLUMN_DEFAULT = "ReservedFor";

        public const string MAPPING_RESERVEDBY_COLUMN = "MappingReservedByColumn"; //not saving to database
        public const string MAPPING_RESERVEDBY_COLUMN_DEFAULT = "ReservedBy";

        /// <summary>
        /// Registry key path under the local machine software hive, with escaped backslashes.
        /// </summary>
        public const string LOTUS_REGISTRY_NAME_DEFAULT = "SOFTWARE\\Lotus\\Notes";
        public const string LOTUS_REGISTRY_VERSION_DEFAULT = "Version";
        /// <summary>
        /// Kept as a string so the leading zero survives; LOTUS_NOTES_VERSION_MIN below holds the
        /// same text.
        /// </summary>
        public const string LOTUS_REGISTRY_MIN_VERSION_DEFAULT = "0805";

        //Room Settings
        public const string ROOM_SETTING_BUSY_NAME = "BusyName";
        /// <summary>
        /// These four keys are the per-room values that RoomSettings reads and writes.
        /// </summary>
        public const string ROOM_SETTING_DATABASE_TITLE = "DatabaseTitle";
        public const string ROOM_SETTING_DATABASE_PATH = "DatabasePath";
        public const string ROOM_SETTING_SCHEDULE_TYPE = "ScheduleType";

        //Connect Result
        public const int CONNECT_RESULT_SUCCESS				= 1;
        /// <summary>
        /// Success is the only positive code; the failures are 0, -1 and -2.
        /// </summary>
        public const int CONNECT_RESULT_SESSION_FAILED		= 0;
        public const int CONNECT_RESULT_PASSWORD_FAILED		= -1;
        public const int CONNECT_RESULT_SERVER_FAILED		= -2;

        /// <summary>
        /// Text placed before log messages.
        /// </summary>
        public const string LOG_PREFIX = "LotusNotes: ";

		//Debug Levels
		public const int DebugMessage    = 0;
		/// <summary>
		/// Levels run from 0 to 4 and are separate from the host's RMSDebugMessageType used in
		/// RoomSettings.
		/// </summary>
		public const int DebugWarning    = 1;
		public const int DebugError      = 2;
		public const int DebugFunction   = 3;
		public const int DebugAttention  = 4;

        //resource settings
        public const string DEFAULT_RESOURCE_FORMULA_NAME = "DefaultResourceSearchFormula";
        /// <summary>
        /// Selects resource documents whose ResourceType converts to 1; unlike the formulas below,
        /// it ends with a semicolon.
        /// </summary>
        public const string DEFAULT_RESOURCE_FORMULA_VALUE = "SELECT Type=\"Resource\" & @TextToNumber(ResourceType) = 1;";

        public const string DEFAULT_RESOURCE_APPOINTMENT_NAME = "DefaultResourceAppointmentFormula";
        /// <summary>
        /// Matches reservations that have a $BusyName equal to %%BusyName%%, ignoring case, with
        /// ResourceType 1 and an end after %%SyncStart%%. It has no leading SELECT, unlike the
        /// conflict formulas.
        /// </summary>
        public const string DEFAULT_RESOURCE_APPOINTMENT_VALUE = "(@Contains(Form; \"Reservation\")) & (@IsAvailable($BusyName))& (@UpperCase($BusyName)=@UpperCase(\"%%BusyName%%\")) & (@TextToNumber(ResourceType) = 1) & (EndDateTime > @TextToTime(\"%%SyncStart%%\"))";
        //mailbox settings
        public const string DEFAULT_MAILBOX_APPOINTMENT_NAME = "DefaultMailboxAppointmentFormula";
        /// <summary>
        /// The mailbox counterpart: appointment documents with a CalendarDateTime item that end
        /// after %%SyncStart%%.
        /// </summary>
        public const string DEFAULT_MAILBOX_APPOINTMENT_VALUE = "(@Contains(Form; \"Appointment\")) & (@IsAvailable(CalendarDateTime)) & (EndDateTime> @TextToTime(\"%%SyncStart%%\"))";

        //appointment conflict settings
        public const string DEFAULT_RESOURCE_APPT_CONFLICT_NAME = "DefaultResourceApptConflictFormula";
        /// <summary>
        /// Finds reservations for the same busy name whose start falls on the same day as
        /// %%StartDate%%.
        /// </summary>
        public const string DEFAULT_RESOURCE_APPT_CONFLICT_VALUE = "SELECT ( @Contains(Form; \"Reservation\") &  @IsAvailable($BusyName) & @UpperCase($BusyName)=@UpperCase(\"%%BusyName%%\") & @TextToNumber(ResourceType) = 1 & @Date(StartDate) = @Date(@TextToTime(\"%%StartDate%%\")))";
        public const string DEFAULT_RESOURCE_APPT_CONFLICT_DIFFDAY_NAME = "DefaultResourceApptConflictDifferentDayFormula";
        /// <summary>
        /// Widens the same-day test to reservations that either start on %%StartDate%%'s day or end
        /// on %%EndDate%%'s day, for bookings that span days.
        /// </summary>
        public const string DEFAULT_RESOURCE_APPT_CONFLICT_DIFFDAY_VALUE = "SELECT (@Contains(Form; \"Reservation\") & @IsAvailable($BusyName) & @UpperCase($BusyName)=@UpperCase(\"%%BusyName%%\") & @TextToNumber(ResourceType) = 1 & ( (@Date(StartDate) = @Date(@TextToTime(\"%%StartDate%%\"))) | (@Date(EndDate) = @Date(@TextToTime(\"%%EndDate%%\")))))";

        public const string DEFAULT_MAILBOX_APPT_CONFLICT_NAME = "DefaultMailboxApptConflictFormula";
        /// <summary>
        /// Mailbox conflicts also require MeetingType 1 and AppointmentType 3, compared after
        /// text-to-number conversion.
        /// </summary>
        public const string DEFAULT_MAILBOX_APPT_CONFLICT_VALUE = "SELECT ( @Contains(Form; \"Appointment\") & @IsAvailable(CalendarDateTime) & @TextToNumber(MeetingType) = 1 & @TextToNumber(AppointmentType) = 3 & @Date(StartDate) = @Date(@TextToTime(\"%%StartDate%%\")))";
        public const string DEFAULT_MAILBOX_APPT_CONFLICT_DIFFDAY_NAME = "DefaultMailboxApptConflictDifferentDayFormula";
        /// <summary>
        /// The different-day mailbox variant uses the same start-or-end date test as the resource
        /// version above.
        /// </summary>
        public const string DEFAULT_MAILBOX_APPT_CONFLICT_DIFFDAY_VALUE = "SELECT ( @Contains(Form; \"Appointment\") & @IsAvailable(CalendarDateTime) & @TextToNumber(MeetingType) = 1 & @TextToNumber(AppointmentType) = 3  & ( (@Date(StartDate) = @Date(@TextToTime(\"%%StartDate%%\"))) | (@Date(EndDate) = @Date(@TextToTime(\"%%EndDate%%\")))))";

        /// <summary>
        /// Written in FIELD ... Contains query syntax, not the @-formula syntax used above. Its
        /// %%ResourceName%% and %%Site%% tokens match the two parts RoomSettings splits out of the
        /// busy name.
        /// </summary>
        public const string DEFAULT_VIEW_APPOINTMENT_VALUE = "FIELD $BusyName Contains \"%%ResourceName%%\" AND FIELD $BusyName Contains \"%%Site%%\" AND FIELD EndDateTime > %%SyncStart%%";

        //address book
        public const string NAME_DATABASE_NAME = "NameNSF";
        /// <summary>
        /// The default address-book file name.
        /// </summary>
        public const string NAME_DATABASE_VALUE = "names.nsf";
        public const string DEFAULT_NAME_SEARCH = "DefaultNameSearchFormula";
        /// <summary>
        /// Finds Person documents that have both an InternetAddress and a FullName, where FullName
        /// contains %%FullName%%.
        /// </summary>
        public const string DEFAULT_NAME_SEARCH_VALUE = "SELECT @IsAvailable(InternetAddress) & @IsAvailable(FullName) & Type=\"Person\" & @CONTAINS (FullName;\"%%FullName%%\")";

        //date formats
        public const string DATE_TIME_FORMAT_NAME = "DateTimeFormat";
        public const string DATE_FORMAT_NAME = "DateFormat";
        public const string DATE_TIME_SPECIFIER_NAME = "DateTimeSpecifier";
        public const string DATE_SPECIFIER_NAME = "DateSpecifier";
        public const string LOCATION_ENV_NAME = "LocationEnvironment";
        /// <summary>
        /// Default value for the location environment setting.
        /// </summary>
        public const string LOCATION_ENV_VALUE = "Location";

        //lotus notes
        public const string LOTUS_NOTES_VERSION_MIN = "0805";
        public const string DELETED_RESERVATION_NAME = "DeletedReservations";
        /// <summary>
        /// Key and default value are the same text.
        /// </summary>
        public const string DELETED_RESERVATION_VALUE = "DeletedReservations";

        public const string ROOM_LIST_VIEW_NAME = "RoomListView";
        public const string ROOM_LIST_VIEW_VALUE = "($Rooms)";

        public const string MAX_UNINDEX_DOC_NAME = "MaxUnIndexed";
        /// <summary>
        /// Numeric limit held as text, like the other defaults.
        /// </summary>
        public const string MAX_UNINDEX_DOC_VALUE = "250";
    }
}
