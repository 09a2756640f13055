/*
 * Maps logical reservation, resource and appointment fields onto the column or item names to read.
 * It also holds the formulas, views, database names and date formats used to query them. Every
 * setting is a get/set property over a field with a preset default, so an instance is usable as
 * soon as it is built and callers override only what differs. Nothing validates or cross-checks
 * the values: column names, formulas and the selection method are stored exactly as given. Public
 * constants supply fixed view names, the two selection-method codes and fallback date formats.
 */
using log4net;
using log4net.Config;
namespace SyviVan
{
    public class NotesMapping
    {
        #region static class fields
        /// <summary>
        /// The parentheses belong to the name itself, in the same style as the room list default
        /// further down.
        /// </summary>
        public const string NOTES_CALENDAR_VIEW = "($Calendar)";
        public const string NOTE_RESOURCE_DEFAULT = "Resource default";
        public const string NOTES_RESERVATION_VIEW = "Reservations by Resource";
        public const string NOTES_RESOURCE_VIEW = "Resources";

        /// <summary>
        /// Codes for DocumentSelectionMethod: 0 selects documents by formula and 1 by view.
        /// </summary>
        public const int DOCUMENT_SELECTION_METHOD_FORMULA = 0;
        public const int DOCUMENT_SELECTION_METHOD_VIEW = 1;

        /// <summary>
        /// A custom .NET pattern: four-digit year, month and day, a literal T, then 24-hour hours,
        /// minutes and seconds, all zero-padded.
        /// </summary>
        public const string DEFAULT_DATETIME_FORMAT = "yyyy-MM-ddTHH:mm:ss";
        public const string DEFAULT_DATE_FORMAT = "yyyy-MM-dd";
        /// <summary>
        /// Standard .NET specifiers: G is general date with long time and d is short date, and both
        /// follow the current culture rather than a fixed pattern.
        /// </summary>
        public const string DEFAULT_DATETIME_FORMAT_SPECIFIER = "G";
        public const string DEFAULT_DATE_FORMAT_SPECIFIER = "d";
        #endregion

        #region Notes Mapping Fields

        /// <summary>
        /// Defaults to false, so a new mapping stays disabled until Enabled is set.
        /// </summary>
        bool enabled;
        string name = string.Empty;

        /// <summary>
        /// Each column name starts at a fixed item name and can be overridden on its own through
        /// its property.
        /// </summary>
        string startDateTimeColumn = "StartDateTime";
        string startDateColumn = "StartDate";
        string endDateTimeColumn = "EndDateTime";
        string endDateColumn = "EndDate";
        string lastModifiedColumn = "Modified";
        string resourceNameColumn = "ResourceName";

        /// <summary>
        /// Shares its default text with reservedByColumn but is a separate field, so changing
        /// OrganizerAddressColumn leaves ReservedByColumn unchanged.
        /// </summary>
        string organizerAddressColumn = "ReservedBy";
        string organizerColumn = "Principal";
        string locationColumn = "Location";
        string subjectColumn = "Subject";
        string topicColumn = "Topic";
        string purposeColumn = "Purpose";
        string detailsColumn = "Body";
        string attendingColumn = "RequiredAttendees";
        string apptUNIDColumn = "ApptUNID";
        string isRecurringColumn = "Repeats";
        string recurringCountColumn = "txtNum";
        string recurringEndDateColumn = "LastDate";
        string repeatInstanceDatesColumn = "RepeatInstanceDates";
        string calendarDateTimeColumn = "CalendarDateTime";
        string formColumn = "Form";
        string authorColumn = "Author";

        string reservedByColumn = "ReservedBy";
        string reservedForColumn = "ReservedFor";
        string resourceTypeColumn = "ResourceType";
        /// <summary>
        /// The leading dollar sign is part of the item name and is kept as written.
        /// </summary>
        string busyNameColumn = "$BusyName";
        string findResourceStyleColumn = "FindResourceStyle";
        string sequenceNumColumn = "SequenceNum";
        string siteColumn = "Site";
        string fromColumn = "From";
        string chairColumn = "Chair";
        string appointmentTypeColumn = "AppointmentType";
        string rQStatusColumn = "RQStatus";
        string noticeTypeColumn = "NoticeType";

        /// <summary>
        /// These four start empty, not at the DEFAULT_ constants, and nothing in this class
        /// substitutes those constants when a value is empty.
        /// </summary>
        string dateTimeFormat = string.Empty;
        string dateFormat = string.Empty;
        string dateTimeSpecifier = string.Empty;
        string dateSpecifier = string.Empty;

        /// <summary>
        /// Has the same default text as locationColumn but is stored separately, so the two can
        /// differ.
        /// </summary>
        string locationEnv = "Location";
        string resourceFormula = string.Empty;

        /// <summary>
        /// Starts at the view method, code 1.
        /// </summary>
        int documentSelectionMethod = NotesMapping.DOCUMENT_SELECTION_METHOD_VIEW;
        /// <summary>
        /// Database names, titles, formulas and the database view all start empty and stay empty
        /// unless set.
        /// </summary>
        string resourceDB = string.Empty;
        string resourceDBTitle = string.Empty;
        string resourceAppointmentSearchFormula = string.Empty;
        string mailboxAppointmentSearchFormula = string.Empty;
        string selectionFormula = string.Empty;
        string databaseView = string.Empty;
        string resourceApptConflictSearchFormula = string.Empty;
        string mailboxApptConflictSearchFormula = string.Empty;
        string resourceConflictDifferentDayFormula = string.Empty;
        string mailboxConflictDifferentDayFormula = string.Empty;
        string nameSearchFormula = string.Empty;
        /// <summary>
        /// The only view-name field with a non-empty default.
        /// </summary>
        string roomListView = "($Rooms)";
        /// <summary>
        /// A plain name, without the parentheses used by the view defaults.
        /// </summary>
        string deletedReservationName = "DeletedReservations";

        /// <summary>
        /// Preset to 250.
        /// </summary>
        int max_UnIndexed_Allowed = 250;

        /// <summary>
        /// Static logger shared by every instance, looked up by a fixed name.
        /// </summary>
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger("NotesMapping");
        #endregion
        /// <summary>
        /// Does nothing; every default comes from the field initializers above.
        /// </summary>
        public NotesMapping()
        {
        }

        #region Properties
        public string Name
        {
            set { name = value; }
            get { return name; }
        }
        public bool Enabled
        {
            set { enabled = value; }
            get { return enabled; }
        }
        /// <summary>
        /// Each property below passes straight through to its field, and assigning null is allowed
        /// and replaces the default.
        /// </summary>
        public string ResourceNameColumn
        {
            set { resourceNameColumn = value; }
            get { return resourceNameColumn; }
        }

        public string StartDateTimeColumn
        {
            set { startDateTimeColumn = value; }
            get { return startDateTimeColumn; }
        }

        public string StartDateColumn
        {
            set { startDateColumn = value; }
            get { return startDateColumn; }
        }

        public string EndDateTimeColumn
        {
            set { endDateTimeColumn = value; }
            get { return endDateTimeColumn; }
        }

        public string EndDateColumn
        {
            set { endDateColumn = value; }
            get { return endDateColumn; }
        }

        public string LastModifiedColumn
        {
            set { lastModifiedColumn = value; }
            get { return lastModifiedColumn; }
        }

        public string LocationColumn
        {
            set { locationColumn = value; }
            get { return locationColumn; }
        }
        public string SubjectColumn
        {
            set { subjectColumn = value; }
            get { return subjectColumn; }
        }

        public string PurposeColumn
        {
            set { purposeColumn = value; }
            get { return purposeColumn; }
        }

        public string TopicColumn
        {
            set { topicColumn = value; }
            get { return topicColumn; }
        }

        public string DetailsColumn
        {
            set { detailsColumn = value; }
            get { return detailsColumn; }
        }
        public string AttendingColumn
        {
            set { attendingColumn = value; }
            get { return attendingColumn; }
        }
        public string ApptUNIDColumn
        {
            set { apptUNIDColumn = value; }
            get { return apptUNIDColumn; }
        }
        public string CalendarDateTimeColumn
        {
            set { calendarDateTimeColumn = value; }
            get { return calendarDateTimeColumn; }
        }
        public string FormColumn
        {
            set { formColumn = value; }
            get { return formColumn; }
        }
        public string AuthorColumn
        {
            set { authorColumn = value; }
            get { return authorColumn; }
        }
        public string ReservedByColumn
        {
            set { reservedByColumn = value; }
            get { return reservedByColumn; }
        }
        public string ReservedForColumn
        {
            set { reservedForColumn = value; }
            get { return reservedForColumn; }
        }
        public string ResourceTypeColumn
        {
            set { resourceTypeColumn = value; }
            get { return resourceTypeColumn; }
        }
        public string BusyNameColumn
        {
            set { busyNameColumn = value; }
            get { return busyNameColumn; }
        }
        public string FindResourceStyleColumn
        {
            set { findResourceStyleColumn = value; }
            get { return findResourceStyleColumn; }
        }
        public string SequenceNumColumn
        {
            set { sequenceNumColumn = value; }
            get { return sequenceNumColumn; }
        }
        public string SiteColumn
        {
            set { siteColumn = value; }
            get { return siteColumn; }
        }
        public string FromColumn
        {
            set { fromColumn = value; }
            get { return fromColumn; }
        }
        public string ChairColumn
        {
            set { chairColumn = value; }
            get { return chairColumn; }
        }
        public string AppointmentTypeColumn
        {
            set { appointmentTypeColumn = value; }
            get { return appointmentTypeColumn; }
        }
        public string OrganizerColumn
        {
            set { organizerColumn = value; }
            get { return organizerColumn; }
        }
        /// <summary>
        /// Writes only organizerAddressColumn; ReservedByColumn keeps its own value even though
        /// both start at the same name.
        /// </summary>
        public string OrganizerAddressColumn
        {
            set { organizerAddressColumn = value; }
            get { return organizerAddressColumn; }
        }
        public string RQStatusColumn
        {
            set { rQStatusColumn = value; }
            get { return rQStatusColumn; }
        }
        public string RepeatInstanceDatesColumn
        {
            set { repeatInstanceDatesColumn = value; }
            get { return repeatInstanceDatesColumn; }
        }
        public string IsRecurringColumn
        {
            set { isRecurringColumn = value; }
            get { return isRecurringColumn; }
        }
        public string RecurringCountColumn
        {
            set { recurringCountColumn = value; }
            get { return recurringCountColumn; }
        }
        public string RecurringEndDateColumn
        {
            set { recurringEndDateColumn = value; }
            get { return recurringEndDateColumn; }
        }
        public string NoticeTypeColumn
        {
            set { noticeTypeColumn = value; }
            get { return noticeTypeColumn; }
        }
        public string ResourceFormula
        {
            set { resourceFormula = value; }
            get { return resourceFormula; }
        }

        public string DateTimeFormat
        {
            set { dateTimeFormat = value; }
            get { return dateTimeFormat; }
        }

        public string DateFormat
        {
            set { dateFormat = value; }
            get { return dateFormat; }
        }

        public string DateTimeSpecifier
        {
            // Stored apart from DateTimeFormat, so one mapping can hold a custom pattern and a
            // standard specifier at the same time.
            set { dateTimeSpecifier = value; }
            get { return dateTimeSpecifier; }
        }

        public string DateSpecifier
        {
            set { dateSpecifier = value; }
            get { return dateSpecifier; }
        }

        public string LocationEnv
        {
            set { locationEnv = value; }
            get { return locationEnv; }
        }

        public string SelectionFormula
        {
            set { selectionFormula = value; }
            get { return selectionFormula; }
        }

        /// <summary>
        /// The setter does not limit the value to the two DOCUMENT_SELECTION_METHOD_ codes, so any
        /// int is stored unchanged.
        /// </summary>
        public int DocumentSelectionMethod
        {
            set { documentSelectionMethod = value; }
            get { return documentSelectionMethod; }
        }
        public string ResourceAppointmentSearchFormula
        {
            set { resourceAppointmentSearchFormula = value; }
            get { return resourceAppointmentSearchFormula; }
        }
        public string MailboxAppointmentSearchFormula
        {
            set { mailboxAppointmentSearchFormula = value; }
            get { return mailboxAppointmentSearchFormula; }
        }
        public string ResourceConflictDifferentDayFormula
        {
            set { resourceConflictDifferentDayFormula = value; }
            get { return resourceConflictDifferentDayFormula; }
        }
        public string MailboxConflictDifferentDayFormula
        {
            set { mailboxConflictDifferentDayFormula = value; }
            get { return mailboxConflictDifferentDayFormula; }
        }
        public string ResourceApptConflictSearchFormula
        {
            set { resourceApptConflictSearchFormula = value; }
            get { return resourceApptConflictSearchFormula; }
        }
        public string MailboxApptConflictSearchFormula
        {
            set { mailboxApptConflictSearchFormula = value; }
            get { return mailboxApptConflictSearchFormula; }
        }
        public string NameSearchFormula
        {
            set { nameSearchFormula = value; }
            get { return nameSearchFormula; }
        }
        /// <summary>
        /// ResourceDB and ResourceDBTitle are separate settings, and setting one does not fill in
        /// the other.
        /// </summary>
        public string ResourceDB
        {
            set { resourceDB = value; }
            get { return resourceDB; }
        }
        public string ResourceDBTitle
        {
            set { resourceDBTitle = value; }
            get { return resourceDBTitle; }
        }
        public string DatabaseView
        {
            set { databaseView = value; }
            get { return databaseView; }
        }
        /// <summary>
        /// Returns the parenthesized default until overwritten; an assigned empty string is
        /// returned as it is.
        /// </summary>
        public string RoomListView
        {
            set { roomListView = value; }
            get { return roomListView; }
        }
        public string DeletedReservationName
        {
            set { deletedReservationName = value; }
            get { return deletedReservationName; }
        }
        /// <summary>
        /// No range check: zero or negative values are stored and returned unchanged.
        /// </summary>
        public int Max_UnIndexed_Allowed
        {
            set { max_UnIndexed_Allowed = value; }
            get { return max_UnIndexed_Allowed; }
        }
        #endregion
    }
}
