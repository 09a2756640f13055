/*
 * Holds one item read from a mail database, such as a view, form, folder or appointment. It
 * carries the item's kind, its name, title, path and parent path, its level, its sync times, and
 * its appointment and organizer fields. Both constructors set the name, and the second also sets
 * the kind and text. Everything else is set afterwards through pass-through properties that do no
 * validation. String fields start as empty strings, so a getter returns null only if a caller
 * stored null.
 */
using System;
using log4net;
using log4net.Config;
namespace SyviVan
{
    // Holds information about a Notes document item such as a View or Form
    public class NotesItemInfo
    {
        /// <summary>
        /// Left at its default value by the first constructor; only the second constructor assigns
        /// it.
        /// </summary>
        private NOTES_IT_TYPE type;
        private bool isFolder;
        /// <summary>
        /// Neither constructor sets this, so it stays zero until assigned.
        /// </summary>
        private int level;

        /// <summary>
        /// All three timestamps start at DateTime.MinValue, the default for DateTime, until a
        /// caller assigns them.
        /// </summary>
        private DateTime lastModified;
        private DateTime syncStart;
        private DateTime syncEnd;

        private bool trolled;
        /// <summary>
        /// Starting at the empty string means string operations on an untouched instance do not
        /// meet null.
        /// </summary>
        private string name = string.Empty;
        private string title = string.Empty;
        private string path = string.Empty;
        private string subject = string.Empty;
        private string text = string.Empty;
        private string displayName = string.Empty;
        private string site = string.Empty;
        private string busyName = string.Empty;
        private string parentPath = string.Empty;
        private string appointmentID = string.Empty;
        private string guid = string.Empty;
        /// <summary>
        /// The only flag that starts true: a new item counts as a resource until a caller sets it
        /// to false.
        /// </summary>
        private bool isResource = true;
        private string location = string.Empty;
        private string organizer = string.Empty;
        private string organizerInternetAddress = string.Empty;
        private string organizerAddress = string.Empty;

        /// <summary>
        /// The optional parameter makes this the parameterless constructor as well. Passing null
        /// stores null and overrides the empty-string default. Title is set again to the empty
        /// value it already holds.
        /// </summary>
        public NotesItemInfo(string name = "")
        {
            this.name = name;
            title = "";
        }
        /// <summary>
        /// Text defaults to the empty string when omitted, so new NotesItemInfo(n, t) gives Text
        /// equal to "".
        /// </summary>
        public NotesItemInfo(string name, NOTES_IT_TYPE type, string text = "")
        {
            this.name = name;
            this.type = type;
            this.text = text;
            title = "";
        }

        #region ItemInfo Properties
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string AppointmentID
        {
            get { return appointmentID; }
            set { appointmentID = value; }
        }
        public string GUID
        {
            get { return guid; }
            set { guid = value; }
        }
        public NOTES_IT_TYPE Type
        {
            get { return type; }
            set { type = value; }
        }
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        public string Site
        {
            get { return site; }
            set { site = value; }
        }
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        public string BusyName
        {
            get { return busyName; }
            set { busyName = value; }
        }
        public int Level
        {
            get { return level; }
            set { level = value; }
        }
        public bool Trolled
        {
            get { return trolled; }
            set { trolled = value; }
        }
        public bool IsResource
        {
            get { return isResource; }
            set { isResource = value; }
        }
        public string Path
        {
            get { return path; }
            set { path = value; }
        }
        public bool IsFolder
        {
            get { return isFolder; }
            set { isFolder = value; }
        }
        public string ParentPath
        {
            get { return parentPath; }
            set { parentPath = value; }
        }
        public DateTime LastModified
        {
            get { return lastModified; }
            set { lastModified = value; }
        }
        public DateTime SyncStart
        {
            get { return syncStart; }
            set { syncStart = value; }
        }
        public DateTime SyncEnd
        {
            get { return syncEnd; }
            set { syncEnd = value; }
        }
        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }
        public string Location
        {
            get { return location; }
            set { location = value; }
        }
        public string Organizer
        {
            get { return organizer; }
            set { organizer = value; }
        }
        public string OrganizerAddress
        {
            get { return organizerAddress; }
            set { organizerAddress = value; }
        }
        public string OrganizerInternetAddress
        {
            get { return organizerInternetAddress; }
            set { organizerInternetAddress = value; }
        }
        #endregion
        /// <summary>
        /// Static logger shared by all instances, looked up by a fixed name.
        /// </summary>
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger("NotesItemInfo");
    }
}
