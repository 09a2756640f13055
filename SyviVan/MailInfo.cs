/*
 * Holds one mail's details: an organizer with two address forms, a mail server and mail file, a
 * subject and details. Each property reads and writes its own backing field with no checks, so a
 * caller fills an instance field by field after constructing it.
 */
using log4net;
using log4net.Config;
namespace SyviVan
{
    // Holds information about a Notes mail
    public class MailInfo
    {
        /// <summary>
        /// These fields have no initializer, unlike those in NotesItemInfo, so every getter returns
        /// null until a caller assigns a value.
        /// </summary>
        private string organizer;
        private string organizerAddress;
        private string organizerInternetAddress;
        private string mailServer;
        private string mailFile;
        private string subject;
        private string details;

        public MailInfo()
        {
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
        public string Organizer
        {
            get { return organizer; }
            set { organizer = value; }
        }

        public string MailServer
        {
            get { return mailServer; }
            set { mailServer = value; }
        }

        public string MailFile
        {
            get { return mailFile; }
            set { mailFile = value; }
        }
        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        public string Details
        {
            get { return details; }
            set { details = value; }
        }

        /// <summary>
        /// One static logger, shared by all instances and looked up by a fixed name string.
        /// </summary>
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger("MailInfo");
    }

}
