using System;
using System.Collections.Generic;
using Domino;
using log4net;

namespace SyviVan
{
    /// <summary>
    /// Lightweight summary of a calendar entry. Every field keeps its initializer when the document
    /// is null or when only identifiers are read.
    /// </summary>
    public class AppointmentShallow
    {
        protected static readonly ILog log = LogManager.GetLogger("AppointmentShallow");
        private string guid = String.Empty;
        private string appointmentID = String.Empty;
        private string subject = String.Empty;
        private string details = String.Empty;
        private string location = String.Empty;
        private string busyName = String.Empty;
        private string site = String.Empty;
        private bool isResource = true;
        private string organizer = String.Empty;
        private string organizerInternetAddress = String.Empty;
        private string organizerAddress = String.Empty;
        private DateTime startTime;
        private DateTime endTime;
        private DateTime creationTime;
        private DateTime lastModified;
        private List<string> attendees;
        private bool isCancelled;
        private bool isAllDay = false;
        private bool isDeleted = false;
        private List<string> repeatInstanceDates;
        public AppointmentShallow()
        {
        }
        /// <summary>
        /// With newModifiedAppointment false, only GUID and AppointmentID are filled. Any exception
        /// is logged and passed on to the caller.
        /// </summary>
        public AppointmentShallow(NotesDocument doc, NotesMapping mapping, bool newModifiedAppointment=false)
        {
            if (doc == null)
            {
                return;
            }

            try
            {
                guid = doc.UniversalID;
                if (!String.IsNullOrEmpty(mapping.ApptUNIDColumn))
                {
                    // GetItemValue is dynamic, so indexing [0] assumes the item returns a
                    // non-empty array. An empty or missing item throws, and the catch below
                    // passes the exception on.
                    appointmentID = doc.GetItemValue(mapping.ApptUNIDColumn)[0];
                    if (string.IsNullOrEmpty(appointmentID))
                    {
                        //if apptUNID column was not filled up, use the unid of the calendar entry itself (this will be needed for machine rms)
                        appointmentID = guid;
                    }
                }

                // Early exit for the cheap path. Callers that only need identifiers skip every
                // remaining item read.
                if (newModifiedAppointment == false)
                {
                    return;
                }
                // PurposeColumn is read without a mapping check, unlike the other columns. The
                // subject falls back to SubjectColumn only when the purpose is null or empty.
                subject = doc.GetItemValue(mapping.PurposeColumn)[0];
                if (string.IsNullOrEmpty(subject))
                {
                    subject = doc.GetItemValue(mapping.SubjectColumn)[0];
                }
                if (!String.IsNullOrEmpty(mapping.StartDateTimeColumn))
                {
                    // Start and end stay DateTime.MinValue when their column is not mapped.
                    startTime = doc.GetItemValue(mapping.StartDateTimeColumn)[0];
                }
                if (!String.IsNullOrEmpty(mapping.EndDateTimeColumn))
                {
                    endTime = doc.GetItemValue(mapping.EndDateTimeColumn)[0];
                }
                lastModified = doc.LastModified;
                creationTime = doc.Created;
                // Always false here; IsAllDay is only changed through its setter.
                isAllDay = false;
                isDeleted = doc.IsDeleted;
                if (!String.IsNullOrEmpty(mapping.LocationColumn))
                {
                    location = doc.GetItemValue(mapping.LocationColumn)[0];
                }
                if (!String.IsNullOrEmpty(mapping.DetailsColumn))
                {
                    details = doc.GetItemValue(mapping.DetailsColumn)[0];
                }
                if (!String.IsNullOrEmpty(mapping.AttendingColumn))
                {
                    object obj = doc.GetItemValue(mapping.AttendingColumn);
                    // Stays null when the column is unmapped or the value is not an array; see
                    // getAttendeeList.
                    attendees = getAttendeeList(obj);
                }
                if (!String.IsNullOrEmpty(mapping.OrganizerColumn))
                {
                    string orgNotesName = doc.GetItemValue(mapping.OrganizerColumn)[0];
                    organizer = processOrganizer(orgNotesName);
                }
                if (!String.IsNullOrEmpty(mapping.OrganizerAddressColumn))
                {
                    organizerAddress = doc.GetItemValue(mapping.OrganizerAddressColumn)[0];
                    // Fallback uses Organizer, which is only set when OrganizerColumn is mapped,
                    // so the organizer step must run before this one.
                    if (string.IsNullOrEmpty(organizerAddress))
                    {
                        organizerAddress = Organizer;
                    }
                }
                if (!String.IsNullOrEmpty(mapping.RepeatInstanceDatesColumn))
                {
                    object obj = doc.GetItemValue(mapping.RepeatInstanceDatesColumn);
                    // Null when unmapped, not an array, or when no non-blank date remains.
                    RepeatInstanceDates = getRecurringAppointmentList(obj);
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception in AppointmentShallow: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// guid of calendar entry
        /// </summary>
        public string GUID
        {
            get { return guid; }
            set { guid = value; }
        }
        /// <summary>
        /// appointment id as saved in a different calendar entry field (needed for machine rms)
        /// </summary>
        public string AppointmentID
        {
            get { return appointmentID; }
            set { appointmentID = value; }
        }
        /// <summary>
        /// busy name of the resource (log only)
        /// </summary>
        public string BusyName
        {
            get { return busyName; }
            set { busyName = value; }
        }
        /// <summary>
        /// site of the resource (log only)
        /// </summary>
        public string Site
        {
            get { return site; }
            set { site = value; }
        }
        /// <summary>
        /// whether the user doc is of type gdsi or gds (log only)
        /// </summary>
        public bool IsResource
        {
            get { return isResource; }
            set { isResource = value; }
        }
        /// <summary>
        /// purpose field
        /// </summary>
        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }
        /// <summary>
        /// body field
        /// </summary>
        public string Details
        {
            get { return details; }
            set { details = value; }
        }
        /// <summary>
        /// list of dates in which this recurring appointment will occur
        /// </summary>
        public List<string> RepeatInstanceDates
        {
            get { return repeatInstanceDates; }
            set { repeatInstanceDates = value; }
        }

        /// <summary>
        /// display from
        /// </summary>
        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }
        /// <summary>
        /// displayed to
        /// </summary>
        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }
        /// <summary>
        /// date when the calendar entry was made
        /// </summary>
        public DateTime CreationTime
        {
            get { return creationTime; }
            set { creationTime = value; }
        }
        /// <summary>
        /// date when the calendar entry was last modified
        /// </summary>
        public DateTime LastModified
        {
            get { return lastModified; }
            set { lastModified = value; }
        }
        /// <summary>
        /// location field
        /// </summary>
        public string Location
        {
            get { return location; }
            set { location = value; }
        }
        /// <summary>
        /// name of the person who made the calendar entry
        /// </summary>
        public string Organizer
        {
            get { return organizer; }
            set { organizer = value; }
        }
        /// <summary>
        /// email of the people who made the calendar entry
        /// </summary>
        public string OrganizerAddress
        {
            get { return organizerAddress; }
            set { organizerAddress = value; }
        }
        /// <summary>
        /// internet address of the organizer
        /// </summary>
        public string OrganizerInternetAddress
        {
            get { return organizerInternetAddress; }
            set { organizerInternetAddress = value; }
        }
        /// <summary>
        /// list of names of people to be invited
        /// </summary>
        public List<string> Attendees
        {
            get { return attendees; }
            set { attendees = value; }
        }
        /// <summary>
        /// if the appointment is cancelled somehow
        /// </summary>
        public bool IsCancelled
        {
            get { return isCancelled; }
            set { isCancelled = value; }
        }
        /// <summary>
        /// if the appointment is deleted
        /// </summary>
        public bool IsDeleted
        {
            get { return isDeleted; }
            set { isDeleted = value; }
        }

        public bool IsAllDay
        {
            get { return isAllDay; }
            set { isAllDay = value; }
        }
        //parse the organizer name
        public static string processOrganizer(string organizer)
        {
            string organizerName = organizer;
            try
            {
                if (string.IsNullOrEmpty(organizer))
                {
                    return organizerName;
                }
                int i = organizer.IndexOf("=", 0);
                if (i >= 0)
                {
                    int j = organizer.IndexOf("/", i);
                    if (j >= 0)
                    {
                        organizerName = organizer.Substring(i + 1, j - i - 1);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception in processOrganizer: " + ex.Message);
                organizerName = string.Empty;
            }
            return organizerName;
        }
        /// <summary>
        /// Turns an item value into trimmed date strings. Null and blank elements are dropped. The
        /// result is null, never empty, when nothing is left, and also null for non-array input or
        /// on an exception.
        /// </summary>
        private List<string> getRecurringAppointmentList(object obj)
        {
            List<string> repeatInstanceDates = null;

            if (obj == null)
            {
                return null;
            }

            try
            {
                if (obj.GetType().IsArray)
                {
                    repeatInstanceDates = new List<string>();
                    Array arr = (Array)obj;

                    if (arr != null && arr.Length > 0)
                    {
                        foreach (var obj1 in arr)//process the dates 
                        {
                            if (obj1 != null)
                            {
                                String repeatInstanceDate = obj1.ToString().Trim();
                                if (!String.IsNullOrEmpty(repeatInstanceDate))
                                {
                                    repeatInstanceDates.Add(repeatInstanceDate);
                                }
                            }
                        }
                    }
                    // Normalizes an empty list to null so callers only have to test for null.
                    if (repeatInstanceDates != null && repeatInstanceDates.Count == 0)
                    {
                        repeatInstanceDates = null;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception in getRecurringAppointmentList: " + ex.Message);
                repeatInstanceDates = null;
            }
            return repeatInstanceDates;
        }
        /// <summary>
        /// Keeps only the part of each attendee before the first "/". For example, "CN=Jane
        /// Doe/O=Acme" becomes "CN=Jane Doe". Entries without "/" are skipped. The result is sorted
        /// with culture-sensitive string comparison and may be empty.
        /// </summary>
        private List<string> getAttendeeList(object obj)
        {
            List<string> attendeeList = null;

            try
            {
                if (obj == null)
                {
                    return null;
                }
                if (obj.GetType().IsArray)
                {
                    attendeeList = new List<string>();
                    Array arr = (Array)obj;
                    // The foreach casts each element to string, so a non-string element throws,
                    // and a null element throws at IndexOf. Either way the whole list becomes
                    // null.
                    foreach (string val in arr)
                    {
                        int n = val.IndexOf("/");
                        if (n >= 0)
                        {
                            // Always true at this point, because IndexOf has already succeeded on
                            // val.
                            if (!String.IsNullOrEmpty(val))
                            {
                                Console.WriteLine(val);
                                string attendeeName = val.Substring(0, n);
                                attendeeList.Add(attendeeName);
                            }
                        }
                    }
                    if (attendeeList != null && attendeeList.Count > 0)
                    {
                        // Ordinal order is not used here. CompareTo follows the current culture.
                        attendeeList.Sort((s1, s2) => { return s1.CompareTo(s2); });
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception in getAttendeeList: " + ex.Message);
                attendeeList = null;
            }
            return attendeeList;
        }
    }
}
