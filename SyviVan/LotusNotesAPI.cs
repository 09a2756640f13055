/*
 * Wraps a Domino COM session to list Notes databases, views and room resources, to book or change
 * room reservations, and to pull new, changed and deleted reservations for synchronisation. Most
 * database access goes through openDatabase, which calls openSession to lazily create and
 * initialise the one shared NotesSession, while disconnect drops the session and the cached
 * resource and names databases. Sync runs processAppointmentsByFormula or
 * processAppointmentsByView per room, grouping occurrences by appointment ID into
 * AppointmentShallows, then a deleted-appointment pass that reuses currentOpenedDB and, on the
 * formula route, searchResultDocCol. Organizer internet addresses found during sync are cached in
 * internetAddressMap, which sendNotification later needs to address mail. Failures are caught,
 * logged and left in errorDescription, and methods report them by returning false, null or an
 * error code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Domino;
using Microsoft.Win32;
using log4net;

namespace SyviVan
{
  public class LotusNotesAPI
  {
    /// <summary>
    /// Text of the most recent failure; catch blocks and most early exits overwrite it, and nothing
    /// in this class clears it on success, so read it only right after a call returns false, null
    /// or a failing code.
    /// </summary>
    private string errorDescription = string.Empty;
    /// <summary>
    /// One static logger named LotusAPI is shared by all instances; the (TROL), (ADDA) and (MODA)
    /// prefixes in messages tell the sync, add and modify paths apart in the log.
    /// </summary>
    protected static readonly ILog log = LogManager.GetLogger("LotusAPI");

    /// <summary>
    /// Selection formula for getResources_Original: documents whose Type is Resource and whose
    /// ResourceType, converted to a number, equals 1, the same room type that addPostedAppointment
    /// writes as RESOURCETYPE_ROOM.
    /// </summary>
    public const string NOTES_FORMULA_ROOM_RESOURCES = " SELECT Type=\"Resource\" & @TextToNumber(ResourceType) = 1;";
    public const string NOTES_RESOURCE_COMMON_NAME = "CommonNameResourceName";
    public const string NOTES_RESOURCE_SITE = "Site";
    public const string NOTES_RESOURCE_NAME = "ResourceName";
    /// <summary>
    /// Item holding a resource's busy name; getResources reads it into NotesItemInfo.BusyName, and
    /// that value is then the key for the view lookups and the %%BusyName%% formula placeholder
    /// used for the room.
    /// </summary>
    public const string NOTES_BUSY_NAME = "$BusyName";
    public const string INTERNET_ADDRESS = "InternetAddress";
    public const string RESERVATION = "Reservation";
    /// <summary>
    /// Default request status written on new reservations; after saving, the stored status is read
    /// back and QRSTATUS_REJECTED makes the add or modify report failure.
    /// </summary>
    public const string RQ_STATUS_DEFAULT = "A";
    public const string NOTICE_TYPE = "A";
    public const string LOCATION_ENV = "Location";
    public const string LOCATIONS_VIEW = "Locations";
    /// <summary>
    /// Names database opened by getMailBoxInfo to read Location documents; organizer lookups use
    /// nameDatabasePath instead, which defaults to the lowercase names.nsf.
    /// </summary>
    public const string NAMES_DB = "NAMES.NSF";
    public const string MAIL_SERVER = "MailServer";
    public const string MAIL_FILE = "MailFile";
    public const string MAIL_TYPE = "MailType";
    public const string FORM = "Form";
    public const string SUBJECT = "Subject";
    public const string SENDTO = "SendTo";
    public const string BODY = "Body";
    public const string MEMO = "Memo";
    public const string QRSTATUS_ACCEPTED = "A";
    public const string QRSTATUS_TENTATIVE = "T";
    public const string QRSTATUS_REJECTED = "R";
    /// <summary>
    /// Return codes of connect: 1 is success, 0 means the session could not be created or threw,
    /// and the negative codes separate a failed Initialize from an unreachable or empty server
    /// directory.
    /// </summary>
    public const int CONNECT_RESULT_SUCCESS = 1;
    public const int CONNECT_RESULT_SESSION_FAILED = 0;
    public const int CONNECT_RESULT_PASSWORD_FAILED = -1;
    public const int CONNECT_RESULT_SERVER_FAILED = -2;
    /// <summary>
    /// Written into the mapped appointment type item of every reservation created by
    /// addPostedAppointment.
    /// </summary>
    public const int MEETING_TYPE = 3;

    public const string RESOURCETYPE_ROOM = "1";


    /// <summary>
    /// Default server for openDatabase when no server name is given; set by the constructor and by
    /// connect, which only overwrites it after a successful connection.
    /// </summary>
    private string serverAddress = string.Empty;
    private string password = string.Empty;
    private string commonUserName = string.Empty;
    /// <summary>
    /// The one Domino session used by every call; null means none exists, createSession makes it
    /// lazily, and destroySession or a failed openSession set it back to null.
    /// </summary>
    public NotesSession session;

    private string userName = string.Empty;
    private string notesVersion = string.Empty;
    private string notesBuildVersion = string.Empty;
    //Global object file and dll file
    private string objectFile = string.Empty;
    private string dllFile = string.Empty;
    private string objectPath = string.Empty;
    /// <summary>
    /// True once session.Initialize has run on the current session object, so openSession
    /// initialises it only once; createSession resets it whenever it makes a new session.
    /// </summary>
    private bool sessionOpened = false;
    /// <summary>
    /// Set only by connect on success; destroySession and a failing connect clear it. No other
    /// method here checks it before working.
    /// </summary>
    private bool isConnected = false;
    /// <summary>
    /// Server and file of the mail database held in mailDB; sendNotification reopens mailDB only
    /// when either differs from the organizer's mail location.
    /// </summary>
    private string lastKnownMailServer = string.Empty;
    private string lastKnownMailFile = string.Empty;
    private string lastKnownMailType = string.Empty;
    private string lastKnownOrganizer = string.Empty;

    /// <summary>
    /// Filled by getMailBoxInfo from the first Location document matching the current location
    /// name; left unchanged when no document matches.
    /// </summary>
    private string preferredMailServer = string.Empty;
    private string preferredMailFile = string.Empty;
    private string preferredMailType = string.Empty;

    /// <summary>
    /// Opened on first use by getOrganizerAddress and kept until destroySession; a failed open
    /// leaves it null, so the next lookup tries again.
    /// </summary>
    private NotesDatabase nameDB = null;
    /// <summary>
    /// Used by the conflict checks and by add and modify; opened lazily when null, replaced by
    /// every getResources call and cleared by destroySession.
    /// </summary>
    private NotesDatabase resourceDB = null; //Resource DataBase
    private string nameDatabasePath = "names.nsf";
    private string resourceDatabasePath = "";

    private NotesDatabase mailDB = null;
    /// <summary>
    /// Database the sync and deleted-appointment methods work on; it is reopened whenever
    /// serverAddress or the room's path differs from m_LastKnownServer and m_LastKnownDatabase,
    /// which record what it was opened for.
    /// </summary>
    private NotesDatabase currentOpenedDB = null;
    /// <summary>
    /// Shared between calls: processAppointmentsByFormula leaves the full sync-window search here
    /// only when the deleted-reservations view is missing, and getDeletedAppointmentListforFormula
    /// reads it afterwards, so that order of calls matters.
    /// </summary>
    private NotesDocumentCollection searchResultDocCol = null;
    private string m_LastKnownServer = string.Empty;
    private string m_LastKnownDatabase = string.Empty;

    //For calendar, we need a internetaddress and mail server, mail file    
    private Dictionary<string, MailInfo> internetAddressMap = new Dictionary<string, MailInfo>();

    /// <summary>
    /// Only stores settings; no session is created until a method needs one. The password is used
    /// by openSession when none is passed, and dbPath becomes the resource database path.
    /// </summary>
    public LotusNotesAPI(string url = "", string password = "", string dbPath = "Resource.nsf")
    {
      this.password = password;
      serverAddress = url;
      resourceDatabasePath = dbPath;
    }

    #region properties

    public string ErrorDescription
    {
      get { return errorDescription; }
      set { errorDescription = value; }
    }
    public string ServerAddress
    {
      get { return serverAddress; }
      set { serverAddress = value; }
    }
    public string UserName
    {
      get { return userName; }
      set { userName = value; }
    }
    public string NotesVersion
    {
      get { return notesVersion; }
      set { notesVersion = value; }
    }
    public string NotesBuildVersion
    {
      get { return notesBuildVersion; }
      set { notesBuildVersion = value; }
    }

    /// <summary>
    /// Callers can set it, but within the class it only reflects the last connect and
    /// destroySession.
    /// </summary>
    public bool IsConnected
    {
      get { return isConnected; }
      set { isConnected = value; }
    }
    /// <summary>
    /// Lotus Notes Resource DataBase Path
    /// </summary>
    public string ResourceDatabasePath
    {
      get { return resourceDatabasePath; }
      set { resourceDatabasePath = value; }
    }
    /// <summary>
    /// Lotus Notes NAMES database path
    /// </summary>
    public string NameDatabasePath
    {
      get { return nameDatabasePath; }
      set { nameDatabasePath = value; }
    }
    /// <summary>
    /// Used by openSession when it is called without a password; connect replaces it with the
    /// password that succeeded.
    /// </summary>
    public string Password
    {
      get { return password; }
      set { password = value; }
    }
    public string CommonUserName
    {
      get { return commonUserName; }
      set { commonUserName = value; }
    }
    /// <summary>
    /// Empty until connect has run getMailBoxInfo and found a matching Location document.
    /// </summary>
    public string PreferredMailServer
    {
      get { return preferredMailServer; }
      set { preferredMailServer = value; }
    }
    public string PreferredMailFile
    {
      get { return preferredMailFile; }
      set { preferredMailFile = value; }
    }

    public string PreferredMailType
    {
      get { return preferredMailType; }
      set { preferredMailType = value; }
    }
    #endregion //end of property

    #region utility function
    //Get left x chars of a string
    private string left(string str, int count)
    {
      // Returns empty for null, empty or a count below 1, and the whole string when count exceeds
      // its length; for mail\a.nsf and 4 it gives mail.
      if (string.IsNullOrEmpty(str) || count < 1)
      {
        return string.Empty;
      }
      int len = Math.Min(count, str.Length);
      return str.Substring(0, len);
    }

    //function to get organizer's address as well managing organizer's address mapping
    private string getOrganizerAddress(string organizerAddress, string nameDatabase, string organizer, NotesMapping mapping)
    {
      // Resolves the internet address of an organizer: a cached entry in internetAddressMap wins,
      // otherwise the names database is searched with the mapping's NameSearchFormula and a hit is
      // cached together with the organizer's mail server and file for sendNotification. Whatever
      // cannot be resolved falls back to the notes address or name passed in; an exception returns
      // empty.
      try
      {
        string orgAddress = organizerAddress;
        // With neither an address nor a name there is nothing to look up or cache.
        if (string.IsNullOrEmpty(organizerAddress) && string.IsNullOrEmpty(organizer))
        {
          return string.Empty;
        }
        if (string.IsNullOrEmpty(organizerAddress))
        {
          // The name is used as the key when the address is empty, so the cache lookup, the stored
          // entry and the fallback result all use the same string.
          orgAddress = organizer;
        }

        // Cache hits skip the names database; organizers whose search found no internet address
        // are never cached and are searched again on every call.
        if (internetAddressMap != null && internetAddressMap.ContainsKey(orgAddress))
        {
          return internetAddressMap[orgAddress].OrganizerInternetAddress;
        }
        // Opens the names database on the configured server; if it cannot be opened the lookup
        // degrades to returning the key unchanged.
        if (nameDB == null)
        {
          nameDB = openDatabase(nameDatabase, this.ServerAddress);
          if (nameDB == null)
          {
            return orgAddress;
          }
        }
        // Only a name can be substituted into the search formula, so an address without a name is
        // returned as it is.
        if (string.IsNullOrEmpty(organizer))
        {
          return orgAddress;
        }
        string selectionFormula = mapping.NameSearchFormula;
        // %%FullName%% in the mapping's formula is replaced with the organizer name exactly as
        // read from the appointment.
        selectionFormula = selectionFormula.Replace("%%FullName%%", organizer);
        log.Info("name search formula: [" + selectionFormula + "]");
        NotesDocumentCollection documentCol = nameDB.Search(selectionFormula, null, 0);
        if (documentCol != null)
        {
          NotesDocument doc = documentCol.GetFirstDocument();
          if (doc != null)
          {
            MailInfo mailInfo = new MailInfo();

            // Only the first value of each item is used. The entry is cached, and the internet
            // address returned, only when InternetAddress is non-empty; otherwise the original key
            // is returned and nothing is stored.
            String rawValue = doc.GetItemValue(INTERNET_ADDRESS)[0];
            mailInfo.OrganizerInternetAddress = rawValue;

            mailInfo.MailServer = doc.GetItemValue(MAIL_SERVER)[0];
            mailInfo.MailFile = doc.GetItemValue(MAIL_FILE)[0];
            log.Info("Opened Mail Server: [" + mailInfo.MailServer + "] Mail File=[" + mailInfo.MailFile + "]");
            if (!string.IsNullOrEmpty(rawValue))
            {
              mailInfo.OrganizerAddress = orgAddress;
              internetAddressMap[orgAddress] = mailInfo;
              orgAddress = rawValue;
            }

          }
          else
          {
            log.Debug("name search document is null ");
          }
        }
        else
        {
          log.Debug("name search result is null ");
        }

        return orgAddress;
      }
      catch (Exception ex)
      {
        // Callers get empty on failure, not the fallback key, so an organizer can end up with no
        // address at all for this sync.
        errorDescription = "Exception in getOrganizerAddress." + ex.Message;
        log.Error(errorDescription);
        return string.Empty;
      }

    }

    /// <summary>
    /// Get Notes Mail In information from server
    /// </summary>
    /// <returns></returns> 
    private bool getMailBoxInfo(NotesSession notesSession, string serverURL)
    {
      // Starts as true, so the method reports success when the location was read but no Location
      // document matched; only a missing session, an empty server, an empty location or an
      // exception give false.
      bool hasResult = true;
      if (notesSession == null || string.IsNullOrEmpty(serverURL))
      {
        return false;
      }
      try
      {
        string location = notesSession.GetEnvironmentString(LOCATION_ENV, true);
        if (string.IsNullOrEmpty(location))
        {
          log.Debug("empty string is returned in GetEnvironmentString().");
          // connect treats this false as a server failure even though the session itself opened.
          return false;
        }
        //Right now Min/Max Location profiles are not supported
        int pos = location.IndexOf(",");
        if (pos >= 0)
        {
          // Keeps the text before the first comma; a value such as Office,xyz becomes Office,
          // which is then the view key.
          location = location.Substring(0, pos);
        }
        if (!string.IsNullOrEmpty(location))
        {
          // Opens NAMES.NSF on the given server without creating it; a null database simply leaves
          // the preferred values as they were.
          NotesDatabase db = session.GetDatabase(serverURL, NAMES_DB, false);
          if (db != null)
          {
            NotesView view = db.GetView(LOCATIONS_VIEW);
            if (view != null)
            {
              // The key lookup is not exact-match, and only the first document of the collection
              // supplies MailServer, MailFile and MailType.
              NotesDocumentCollection col = view.GetAllDocumentsByKey(location, false);
              if (col != null)
              {
                NotesDocument doc = col.GetFirstDocument();
                if (doc != null)
                {
                  this.preferredMailServer = doc.GetItemValue(MAIL_SERVER)[0];
                  this.PreferredMailFile = doc.GetItemValue(MAIL_FILE)[0];
                  this.preferredMailType = doc.GetItemValue(MAIL_TYPE)[0];
                }
              }
            }
          }
        }

      }
      catch (Exception ex)
      {
        hasResult = false;
        errorDescription = "Exception in getMailBoxInfo: " + ex.Message;
        log.Error(errorDescription);
      }
      return hasResult;
    }

    /// <summary>
    /// Debug helper that logs the name and text of every item on a document; exceptions are logged
    /// and swallowed.
    /// </summary>
    private void printDocumentItemValue(NotesDocument doc)
    {
      try
      {
        if (doc == null)
        {
          return;
        }

        foreach (object obj in doc.Items)
        {
          NotesItem myItem = obj as NotesItem;
          log.Debug("name = [" + myItem.Name + "] text = [" + myItem.Text + "]");
        }

      }
      catch (Exception ex)
      {
        errorDescription = "Exception in printDocumentItemValue: " + ex.Message;
        log.Error(errorDescription);
      }
    }
    /// <summary>
    /// get version information 
    /// </summary>
    /// <param name="name"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    private string ReadRegistry(string name, string key)
    {
      // Reads a value under HKEY_LOCAL_MACHINE; a missing subkey gives empty, and a missing value
      // makes ToString throw, which the catch also turns into empty. The key handle is closed in
      // finally either way.
      RegistryKey localKey = null;
      String val = String.Empty;
      try
      {
        RegistryKey rk = Registry.LocalMachine;
        localKey = rk.OpenSubKey(name);
        if (localKey != null)
        {
          val = localKey.GetValue(key).ToString();
        }
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in ReadRegistry: " + ex.Message;
        log.Error(errorDescription);
        val = string.Empty;
      }
      finally
      {
        if (localKey != null)
          localKey.Close();
      }
      return val;
    }

    /// <summary>
    /// Looks for conflicting appointments on the resource DB for an AppointmentShallow that has been recognized.
    /// This function is needed to make sure that the new appointment does not conflict with ones that already exist.
    /// If the GUID on the new appointment is not null, then we will ignore any conflicts for the GUID.
    /// The GUID would only be there on an 'RE' recognized when the user opens an existing appointment to modify it.
    /// </summary>
    /// <param name="itemInfo"></param>
    /// <returns></returns>
    private bool checkForConflictingAppointments(AppointmentShallow itemInfo, NotesMapping mapping)
    {
      // Searches the resource database for reservations overlapping the new time range and returns
      // true on any overlap. Null arguments, a database that will not open and any exception all
      // count as a conflict, so add and modify refuse to save in those cases.
      bool conflict = false;
      try
      {
        if (itemInfo == null || mapping == null)
        {
          return true;
        }

        // The range is shrunk inward, one minute at the start and one second at the end, so
        // meetings that only touch it do not clash. For a 10:00-11:00 booking the window is 10:01
        // to 10:59:59: an existing 09:00-10:00 meeting passes none of the tests below, while
        // 10:30-11:30 hits the start-inside test.
        DateTime startDate = itemInfo.StartTime.AddMinutes(1);
        DateTime endDate = itemInfo.EndTime.AddSeconds(-1);
        bool bSameGUID = false;
        String sStartDate = startDate.ToString(mapping.DateFormat);
        // The end date text is built from the unshrunk end time and is only substituted when the
        // booking spans two days.
        String sEndDate = itemInfo.EndTime.ToString(mapping.DateFormat);
        String selectionFormula = String.Empty;

        if (resourceDB == null)
        {
          resourceDB = openDatabase(ResourceDatabasePath, string.Empty, false);
          if (resourceDB == null)
          {
            return true;
          }
        }

        // Resource bookings search by busy name; mailbox bookings search by the session user in
        // %%From%%. Both substitute the start date, and a booking whose start and end have
        // different day numbers uses the different-day formula, which also takes %%EndDate%%.
        if (itemInfo.IsResource)
        {
          if (!itemInfo.EndTime.Day.Equals(itemInfo.StartTime.Day))
          {
            selectionFormula = mapping.ResourceConflictDifferentDayFormula;
            selectionFormula = selectionFormula.Replace("%%EndDate%%", sEndDate);
          }
          else
          {
            selectionFormula = mapping.ResourceApptConflictSearchFormula;
          }
          selectionFormula = selectionFormula.Replace("%%BusyName%%", itemInfo.BusyName);
          selectionFormula = selectionFormula.Replace("%%StartDate%%", sStartDate);
        }
        else
        {
          if (!itemInfo.EndTime.Day.Equals(itemInfo.StartTime.Day))
          {
            selectionFormula = mapping.MailboxConflictDifferentDayFormula;
            selectionFormula = selectionFormula.Replace("%%EndDate%%", sEndDate);
          }
          else
          {
            selectionFormula = mapping.MailboxApptConflictSearchFormula;
          }
          selectionFormula = selectionFormula.Replace("%%From%%", this.session.UserName);
          selectionFormula = selectionFormula.Replace("%%StartDate%%", sStartDate);
        }
        log.Debug("LOT.NOTES: Conflict Appt.SelectionFormula = " + selectionFormula);

        // Search with no cutoff date and 0 as the document limit, so every matching document is
        // returned for the overlap checks.
        NotesDocumentCollection documentCol = resourceDB.Search(selectionFormula, null, 0);
        if (documentCol == null)
        {
          log.Debug("LOT.NOTES: No conflicting appointment is found.");
          return false;
        }
        log.Debug("LOT.NOTES: Existing Appts. Total = [" + documentCol.Count + "] on [" + sStartDate + "]");
        NotesDocument doc = documentCol.GetFirstDocument();
        while (doc != null)
        {
          bSameGUID = false;
          //If the GUID on the new appointment equals the GUID from the list of documents on the database, then we can skip the conflict
          if (!string.IsNullOrEmpty(itemInfo.GUID) && doc.UniversalID.Equals(itemInfo.GUID))
          {
            bSameGUID = true;
          }
          if (!bSameGUID)
          {
            // Times come from the first value of the mapped start and end items. The four tests
            // below cover an existing meeting inside the window, ending inside it, starting inside
            // it, and enclosing it; any one of them is a conflict.
            DateTime start = doc.GetItemValue(mapping.StartDateTimeColumn)[0];
            DateTime end = doc.GetItemValue(mapping.EndDateTimeColumn)[0];
            //Handle different Appointment Types
            if ((start >= startDate) && (end <= endDate))
            {
              conflict = true;
            }
            else if ((end >= startDate) && (end <= endDate))
            {
              conflict = true;
            }
            else if ((start >= startDate) && (start <= endDate))
            {
              conflict = true;
            }
            else if ((start <= startDate) && (end >= endDate))
            {
              conflict = true;
            }
            // Returns at the first overlap; the rest of the collection is not read.
            if (conflict)
            {
              //Cleanup
              doc = null;
              documentCol = null;
              return conflict;
            }
          }
          doc = documentCol.GetNextDocument(doc);

        }

        //Turn pointers to objects, and note memory will be freed on GC
        conflict = false;
        doc = null;
        documentCol = null;

      }
      catch (Exception exc)
      {
        errorDescription = "Exception in checkForConflictingAppointments: " + exc.Message;
        log.Error(errorDescription);
        // An exception is reported as a conflict, so the caller does not save.
        conflict = true;
      }
      return conflict;
    }

    /// <summary>
    /// View-based variant used when the mapping does not select documents by formula: it takes the
    /// room's documents from mapping.DatabaseView by exact busy name, narrows them with a full-text
    /// search on the start date, and applies the same shrunk-window overlap tests. Null arguments,
    /// a database that will not open and exceptions count as a conflict.
    /// </summary>
    private bool checkForConflictingAppointmentsForView(AppointmentShallow itemInfo, NotesMapping mapping)
    {
      bool conflict = false;
      try
      {
        if (itemInfo == null || mapping == null)
          return true;
        DateTime startDate = itemInfo.StartTime.AddMinutes(1);
        DateTime endDate = itemInfo.EndTime.AddSeconds(-1);

        bool sameGUID = false;
        // Date format falls back from DateFormat to DateSpecifier to the standard short date
        // pattern d; the full-text query compares dates as text in that format.
        String dateFormat = "d";
        if (!string.IsNullOrEmpty(mapping.DateFormat))
          dateFormat = mapping.DateFormat;
        else if (!string.IsNullOrEmpty(mapping.DateSpecifier))
          dateFormat = mapping.DateSpecifier;
        String startDateStr = startDate.ToString(dateFormat);
        String endDateStr = itemInfo.EndTime.ToString(dateFormat);

        if (this.resourceDB == null)
        {
          this.resourceDB = openDatabase(this.ResourceDatabasePath, string.Empty, false);
          if (this.resourceDB == null)
            return true;
        }
        NotesView view = this.resourceDB.GetView(mapping.DatabaseView);
        if (view == null)
        {
          this.errorDescription = "(TROL)::Can't open view " + mapping.DatabaseView;
          log.Error(this.errorDescription);
        }
        else
        {
          NotesDocumentCollection documentCol = view.GetAllDocumentsByKey(itemInfo.BusyName, true);
          if (documentCol.Count > 0)
          {
            string selectionFormula = string.Empty;
            // For a booking spanning two days the query matches documents starting on the start
            // date or ending on the end date; otherwise only the start date. FTSearch narrows
            // documentCol in place, so the loop below sees only those hits.
            if (!itemInfo.EndTime.Day.Equals(itemInfo.StartTime.Day))
               selectionFormula = "FIELD " + mapping.StartDateColumn + " = " + startDateStr + " OR FIELD " + mapping.EndDateColumn + " = " + endDateStr;
            else
               selectionFormula = "FIELD " + mapping.StartDateColumn + " = " + startDateStr;

            log.DebugFormat("(TROL)::Conflict appointments FTSearch [" + selectionFormula + "]");
            documentCol.FTSearch(selectionFormula, 0);
          }
          // No documents for the room, or none left after the full-text search, means no conflict.
          if(documentCol == null || documentCol.Count == 0)
          {
            log.Debug("LOT.NOTES: No conflicting appointment is found.");
            return false;
          }
          NotesDocument doc = documentCol.GetFirstDocument();
          while (doc != null)
          {
            sameGUID = false;
            //If the GUID on the new appointment equals the GUID from the list of documents on the database, then we can skip the conflict
            if (!string.IsNullOrEmpty(itemInfo.GUID) && doc.UniversalID.Equals(itemInfo.GUID))
            {
              sameGUID = true;
            }
            if (!sameGUID)
            {
              DateTime start = doc.GetItemValue(mapping.StartDateTimeColumn)[0];
              DateTime end = doc.GetItemValue(mapping.EndDateTimeColumn)[0];
              //Handle different Appointment Types
              if ((start >= startDate) && (end <= endDate))
              {
                conflict = true;
              }
              else if ((end >= startDate) && (end <= endDate))
              {
                conflict = true;
              }
              else if ((start >= startDate) && (start <= endDate))
              {
                conflict = true;
              }
              else if ((start <= startDate) && (end >= endDate))
              {
                conflict = true;
              }
              
              if (conflict)
              {
                //Cleanup
                doc = null;
                documentCol = null;
                return conflict;
              }
            }
            doc = documentCol.GetNextDocument(doc);
          }
          //Turn pointers to objects, and note memory will be freed on GC
          conflict = false;
          doc = null;
          documentCol = null;
        }
      }
      catch (Exception exc)
      {
        this.errorDescription = "Exception in checkForConflictingAppointmentsForView: " + exc.Message;
        log.Error(errorDescription);
        conflict = true;
      }
      return conflict;
    }
    #endregion //End of Utility functions

    #region API
    /// <summary>
    /// check if notes is installed on client machine.
    /// </summary>
    /// <param name="lotusKey"></param>
    /// <param name="lotusValue"></param>
    /// <param name="minimumVersion"></param>
    /// <returns></returns>
    public bool NotesInstalled(string lotusKey, string lotusValue, string minimumVersion)
    {
      // Creates a session to prove the Notes COM objects load, then compares the registry version
      // with minimumVersion. The session is destroyed at the end whatever the outcome, which also
      // clears isConnected and the cached databases.
      bool valid = false;
      try
      {
        valid = createSession();
        if (valid)
        {
          // An empty or unreadable registry value counts as not installed.
          string installedVersion = ReadRegistry(lotusKey, lotusValue);
          if (!string.IsNullOrEmpty(installedVersion))
          {
            //if the version number is greater than minimumVersion, return true; both are padded
            //with leading zeros to one length so that, e.g., "10" is not taken as older than "9"
            valid = installedVersion.PadLeft(minimumVersion.Length, '0').CompareTo(minimumVersion.PadLeft(installedVersion.Length, '0')) >= 0;
            if (!valid)
            {
              log.Debug("Lotus Notes Client installed on client machine Version=" + installedVersion);
              log.Debug("RMS Lotus Notes Plugin Supports mininum Version=" + minimumVersion);
            }
          }
          else
          {
            valid = false;
          }
        }
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in NotesInstalled. " + ex.Message;
        log.Error(errorDescription);
        valid = false;
      }
      destroySession();
      return valid;
    }
    /// <summary>
    /// create notes session
    /// </summary>
    /// <returns></returns>
    public bool createSession()
    {
      // Only creates the NotesSession object; it is not usable until openSession calls Initialize.
      // An existing session is kept as is, so repeated calls do nothing.
      try
      {
        if (session == null)
        {
          //Setup Notes environment.
          session = new NotesSession();
          sessionOpened = false;
        }
      }
      catch (Exception e)
      {
        errorDescription = "Exception in createSession. " + e.Message;
        log.Error(errorDescription);
        session = null;
      }
      return (session != null);
    }

    /// <summary>
    /// destroy notes session
    /// </summary>
    /// <returns></returns>
    public bool destroySession()
    {
      // Drops the session reference and resets the connection flags and the cached resource and
      // names databases so they are reopened under the next session. currentOpenedDB and mailDB
      // are not cleared here; they are replaced when their remembered server or path no longer
      // matches.
      bool destroyed = false;
      try
      {
        if (session != null)
        {
          session = null;
        }
        destroyed = true;
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in DestroySession. " + ex.Message;
        log.Error(errorDescription);
      }
      this.isConnected = false;
      this.sessionOpened = false;
      this.resourceDB = null;
      this.nameDB = null;
      return destroyed;
    }

    /// <summary>
    /// Creates the session if needed and initialises it once, with the given password or else the
    /// Password property, then copies user name, common name and version details from it. It
    /// returns whether a session object exists, so it also returns true for a session already
    /// initialised; a failed Initialize nulls the session so the next call starts fresh.
    /// </summary>
    public bool openSession(string sessionPassword = "")
    {
      try
      {
        createSession();
        if (session != null && !sessionOpened)
        {
          if (!string.IsNullOrEmpty(sessionPassword))
          {
            session.Initialize(sessionPassword);
          }
          else
          {
            session.Initialize(this.Password);
          }
          sessionOpened = true;
          //Fill out object from notes structure
          this.CommonUserName = session.CommonUserName;
          this.UserName = session.UserName;
          this.NotesVersion = session.NotesVersion;
          this.NotesBuildVersion = session.NotesBuildVersion.ToString();
        }

      }
      catch (Exception ex)
      {
        errorDescription = "Exception in openSession. " + ex.Message;
        log.Error(errorDescription);
        session = null;
        sessionOpened = false;
      }
      return (session != null);
    }
    
    /// <summary>
    /// Lists every database whose path starts with mailroot, including ones in deeper subfolders,
    /// sorted by title.
    /// </summary>
    public List<NotesItemInfo> getMailboxes(string mailroot)
    {
      return getDatabases(mailroot, false, true);
    }

    /// <summary>
    /// Lists room resources by walking a view of the resource database instead of running a
    /// selection formula. The database is reopened on every call with creation allowed, replacing
    /// the cached resourceDB. Returns null on any failure, otherwise a possibly empty list.
    /// </summary>
    public List<NotesItemInfo> getResources(bool extendedDebug = false, string resourceViewName = "($Rooms)")
    {
      List<NotesItemInfo> databaseList = null;
      //In this function we grab the room resources with the super fast method using the $rooms view instead of the limited
      //search formula.
      try
      {
        log.Debug("Getting Resources from [" + ResourceDatabasePath + "]...");
        if (!string.IsNullOrEmpty(this.ResourceDatabasePath))
        {
          resourceDB = openDatabase(ResourceDatabasePath, ServerAddress, true);
          if (resourceDB == null)
          {
            errorDescription = "Failed to open resource database: " + ResourceDatabasePath;
            log.Error(errorDescription);
            return databaseList;
          }
        }
        else
        {
          errorDescription = "empty resource database path.";
          log.Error(errorDescription);
          return databaseList;
        }
        databaseList = new List<NotesItemInfo>();

        // An empty view name falls back to ($Rooms), the same as the default argument.
        if(string.IsNullOrEmpty(resourceViewName))
        {
          resourceViewName = "($Rooms)";
        }
        log.DebugFormat("Getting resources from database view {0}", resourceViewName);
        NotesView view = resourceDB.GetView(resourceViewName);
        if (view == null)
        {
          errorDescription = "Database view '($Rooms)' is not available.";
          log.Error(errorDescription);
          return null;
        }
        log.DebugFormat("Found {0} docs in view {1}", view.EntryCount, resourceViewName);
        NotesDocument doc = view.GetFirstDocument();
        while (doc != null)
        {
          // Each resource gets its document UNID as GUID; missing items leave Name, Site or
          // BusyName at whatever NotesItemInfo starts with, and DisplayName is Name/Site, for
          // example Room 1/HQ.
          NotesItemInfo info = new NotesItemInfo(string.Empty);
          info.GUID = doc.UniversalID;
          info.IsResource = true;
          if (doc.HasItem(NOTES_RESOURCE_COMMON_NAME))
            info.Name = doc.GetItemValue(NOTES_RESOURCE_COMMON_NAME)[0];
          if (doc.HasItem(NOTES_RESOURCE_SITE))
            info.Site = doc.GetItemValue(NOTES_RESOURCE_SITE)[0];
          info.DisplayName = info.Name + "/" + info.Site;
          if (doc.HasItem(NOTES_BUSY_NAME))
            info.BusyName = doc.GetItemValue(NOTES_BUSY_NAME)[0];
          info.Path = ResourceDatabasePath;

          databaseList.Add(info);
          // With extendedDebug every item of each resource document is logged.
          if (extendedDebug)
          {
            //Dump out all of the information in the note items for the resource record
            IEnumerable items = doc.Items;
            foreach (object item in items)
            {
              NotesItem objItem = item as NotesItem;
              string output = "name = [" + objItem.Name + "] text = [" + objItem.Text + "]";
              log.Debug(output);
            }
          }

          doc = view.GetNextDocument(doc);
        }

      }
      catch (Exception ex)
      {
        errorDescription = "Exception in getResources. " + ex.Message;
        log.Error(errorDescription);
        databaseList = null;
      }
      return databaseList;
    }

    /// <summary>
    /// Formula-based listing of room resources: runs NOTES_FORMULA_ROOM_RESOURCES over the whole
    /// resource database and builds the same NotesItemInfo entries as getResources. Returns null
    /// when the database cannot be opened, the search returns nothing or anything throws.
    /// </summary>
    public List<NotesItemInfo> getResources_Original(bool extendedDebug = false)
    {
      List<NotesItemInfo> databaseList = null;
      //In this function we grab the room resources with the slow method using the search formula
      NotesDocumentCollection webAppsCol = null;
      try
      {
        log.Debug("Getting Resources from [" + ResourceDatabasePath + "]...");
        if (!string.IsNullOrEmpty(this.ResourceDatabasePath))
        {
          resourceDB = openDatabase(ResourceDatabasePath, ServerAddress, true);
          if (resourceDB == null)
          {
            errorDescription = "Failed to open resource database: " + ResourceDatabasePath;
            log.Error(errorDescription);
            return databaseList;
          }
        }
        else
        {
          errorDescription = "empty resource database path.";
          log.Error(errorDescription);
          return databaseList;
        }

        webAppsCol = resourceDB.Search(NOTES_FORMULA_ROOM_RESOURCES, null, 0);
        if (webAppsCol == null)
        {
          errorDescription = "failed to search resources.";
          log.Error(errorDescription);
          return databaseList;
        }

        databaseList = new List<NotesItemInfo>();
        NotesDocument doc = webAppsCol.GetFirstDocument();
        while (doc != null)
        {
          NotesItemInfo info = new NotesItemInfo(string.Empty);
          info.GUID = doc.UniversalID;
          info.IsResource = true;
          if (doc.HasItem(NOTES_RESOURCE_COMMON_NAME))
            info.Name = doc.GetItemValue(NOTES_RESOURCE_COMMON_NAME)[0];
          if (doc.HasItem(NOTES_RESOURCE_SITE))
            info.Site = doc.GetItemValue(NOTES_RESOURCE_SITE)[0];
          info.DisplayName = info.Name + "/" + info.Site;
          if (doc.HasItem(NOTES_BUSY_NAME))
            info.BusyName = doc.GetItemValue(NOTES_BUSY_NAME)[0];
          info.Path = ResourceDatabasePath;

          databaseList.Add(info);
          if (extendedDebug)
          {
            //Dump out all of the information in the note items for the resource record
            IEnumerable items = doc.Items;
            foreach (object item in items)
            {
              NotesItem objItem = item as NotesItem;
              string output = "name = [" + objItem.Name + "] text = [" + objItem.Text + "]";
              log.Debug(output);
            }
          }

          doc = webAppsCol.GetNextDocument(doc);
        }

      }
      catch (Exception ex)
      {
        errorDescription = "Exception in getResources_Original. " + ex.Message;
        log.Error(errorDescription);
        databaseList = null;
      }
      webAppsCol = null;
      return databaseList;
    }

    /// <summary>
    /// Walks the server's database directory and keeps entries whose path starts with path,
    /// compared case-insensitively. With folderOnly an entry in a subfolder yields its folder;
    /// otherwise each entry yields a database item whose Level counts the backslashes in its name
    /// below the folder. Items left with an empty Path are dropped, the list is sorted by Title,
    /// and null is returned on any failure.
    /// </summary>
    public List<NotesItemInfo> getDatabases(string path, bool folderOnly = false, bool allChildren = true)
    {
      List<NotesItemInfo> databaseList = null;
      try
      {
        log.Debug("get Database list...");

        bool isFolder = false;
        string folderName = string.Empty;
        string fileName = string.Empty;
        string rightStr = string.Empty;
        NotesDatabase database = null;
        NotesDbDirectory notesDir = null;
        int index = -1;

        //Open Notes Database
        if (openSession())
        {

          notesDir = session.GetDbDirectory(ServerAddress);
          if (notesDir != null)
          {
            database = notesDir.GetFirstDatabase(DB_TYPES.DATABASE);
            databaseList = new List<NotesItemInfo>();
            while (database != null)
            {
              string filePath = database.FilePath;
              log.Info("file Name=[" + database.FileName + "] path=[" + database.FilePath + "] Title=[" + database.Title + "]");
              // Entries with an empty path are let through along with those matching the prefix.
              if (filePath.Length == 0
                || left(filePath.ToLower(), path.Length) == path.ToLower())
              {
                // The first backslash at or after the prefix length splits folder from file. For
                // path mail and mail\team\a.nsf it is at 4, giving folder mail and file
                // team\a.nsf; with no backslash the whole path becomes the file name.
                index = filePath.IndexOf("\\", path.Length);
                if (index >= 0)
                {
                  isFolder = true;
                  folderName = filePath.Substring(0, index);
                  fileName = filePath.Substring(index + 1);
                }
                else
                {
                  isFolder = false;
                  fileName = filePath.Substring(index + 1);
                }

                NotesItemInfo item = new NotesItemInfo(string.Empty);
                item.IsResource = false;
                // Folder mode only fills in an item when the entry lies in a subfolder.
                if (folderOnly && isFolder != false)
                {
                  item.Name = folderName;
                  item.Title = folderName;
                  item.Path = folderName;
                  item.DisplayName = item.Name;
                  item.IsFolder = true;
                  if (path.Length > 0)
                  {
                    item.Path = path + "\\" + item.Path;
                  }
                  item.Level = 0;
                }
                else if (!folderOnly)
                {
                  item.Name = fileName;
                  item.Title = database.Title;
                  item.Path = filePath;
                  item.Level = 0;
                  item.DisplayName = item.Title + "   (" + item.Path + ")";
                  item.IsFolder = false;
                  // Counts backslashes in the file name: team\a.nsf gives Level 1. When
                  // allChildren is false such nested items get an empty Path and are discarded
                  // below.
                  index = fileName.IndexOf("\\", 0);
                  while (index >= 0)
                  {
                    item.Level = item.Level + 1;
                    index = fileName.IndexOf("\\", index + 1);
                  }
                  if (!allChildren && item.Level > 0)
                  {
                    item.Path = "";
                  }
                }
                if (item.Path.Length > 0)
                {
                  databaseList.Add(item);
                }
                else
                {
                  item = null;
                }
              }

              database = notesDir.GetNextDatabase();
            }
            notesDir = null;
          }
          else
          {
            errorDescription = "Failed to get GetDbDirectory from server [" + ServerAddress + "]";
            log.Error(errorDescription);
            databaseList = null;
          }
        }
        else
        {
          errorDescription = "Failed to create new notes session";
          log.Error(errorDescription);
          databaseList = null;
        }
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in loading notes database: " + ex.Message;
        log.Error(errorDescription);
        databaseList = null;
      }
      try
      {
        if (databaseList != null)
        {
          //sort the list by title
          databaseList.Sort(delegate(NotesItemInfo p1, NotesItemInfo p2)
          {
            // Sorts by Title; if a comparison throws, the catch turns the whole result into null.
            return p1.Title.CompareTo(p2.Title);
          });
        }
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in sorting database: " + ex.Message;
        log.Error(errorDescription);
        databaseList = null;
      }

      return databaseList;
    }

    /// <summary>
    /// Returns the names of all views in a database on the given server, sorted by name; null when
    /// an argument is empty, the session or database cannot be opened, the database has no views,
    /// or anything throws.
    /// </summary>
    public List<NotesItemInfo> openViews(string server, string path)
    {
      List<NotesItemInfo> viewList = null;
      try
      {
        log.Debug("Opening views for database: " + path + "...");

        if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(path))
        {
          errorDescription = "Server address or view path has not been specified.";
          log.Error(errorDescription);
          return viewList;
        }

        if (!openSession())
        {
          errorDescription = "Failed to create new Lotus Notes session.";
          log.Error(errorDescription);
          return viewList;
        }

        NotesDatabase database = session.GetDatabase(server, path, false);
        if (database != null)
        {
          Array views = (Array)database.Views;
          if (views != null && views.Length > 0)
          {
            viewList = new List<NotesItemInfo>();
            for (int i = 0; i < views.Length; i++)
            {
              NotesView view = (NotesView)views.GetValue(i);
              NotesItemInfo item = new NotesItemInfo(view.Name);
              viewList.Add(item);
            }
            //sort by view name
            viewList.Sort(delegate(NotesItemInfo v1, NotesItemInfo v2)
            {
              return v1.Name.CompareTo(v2.Name);
            });
          }
        }
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in openViews. " + ex.Message;
        log.Error(errorDescription);
        viewList = null;
      }
      return viewList;
    }

    /// <summary>
    /// Samples one document to show which items a database holds: with isView the last entry of the
    /// named view, otherwise the last document matched when view is run as a selection formula.
    /// Each item becomes a NotesItemInfo with its name, Notes type and text. Server and path
    /// default to ServerAddress and ResourceDatabasePath; null means nothing was found or an error
    /// occurred.
    /// </summary>
    public List<NotesItemInfo> getDocItems(string view, bool isView, string serverURL = "", string databasePath = "")
    {
      List<NotesItemInfo> itemsList = null;
      try
      {
        log.Debug("get document view items...");

        //Open Notes Session
        if (!openSession())
        {
          errorDescription = "Failed to create new Lotus Notes session.";
          log.Error(errorDescription);
          return itemsList;
        }
        if (string.IsNullOrEmpty(serverURL))
        {
          serverURL = ServerAddress;
        }
        if (string.IsNullOrEmpty(databasePath))
        {
          databasePath = ResourceDatabasePath;
        }
        NotesDatabase database = session.GetDatabase(serverURL, databasePath, false);
        if (database != null)
        {
          if (isView)
          {
            NotesView notesView = database.GetView(view);
            if (notesView != null)
            {
              NotesViewEntryCollection viewColl = notesView.AllEntries;
              if (viewColl != null && viewColl.Count > 0)
              {
                itemsList = new List<NotesItemInfo>();
                // Only the last entry is sampled, so items present only on other documents are not
                // listed.
                NotesViewEntry oneEntry = viewColl.GetLastEntry();
                if (oneEntry != null)
                {
                  NotesDocument doc = oneEntry.Document;
                  System.Array aItems = (System.Array)doc.Items;
                  for (int j = 0; j < aItems.Length; j++)
                  {
                    NotesItem item = (NotesItem)aItems.GetValue(j);
                    log.Info("Column [" + item.Name + "]=" + item.Text + "; Type=[" + item.type.ToString() + "]");
                    NotesItemInfo info = new NotesItemInfo(item.Name, (NOTES_IT_TYPE)item.type, item.Text);
                    itemsList.Add(info);
                  }
                }
              }
            }
          }
          else
          {
            // Here the view argument is a selection formula, searched with no cutoff and no
            // document limit.
            NotesDocumentCollection documentCol = database.Search(view, null, 0);
            if (documentCol != null && documentCol.Count > 0)
            {
              itemsList = new List<NotesItemInfo>();
              NotesDocument doc = documentCol.GetLastDocument();
              if (doc != null)
              {
                System.Array aItems = (System.Array)doc.Items;
                for (int j = 0; j < aItems.Length; j++)
                {
                  NotesItem item = (NotesItem)aItems.GetValue(j);
                  log.Info("Column [" + item.Name + "]=" + item.Text + "; Type=[" + item.type.ToString() + "]");
                  NotesItemInfo info = new NotesItemInfo(item.Name, (NOTES_IT_TYPE)item.type, item.Text);
                  itemsList.Add(info);
                }
              }
            }

          }
        }
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in getDocViewItems. " + ex.Message;
        log.Error(errorDescription);
        itemsList = null;
      }
      return itemsList;
    }

    /// <summary>
    ///  Connect to Lotus Notes Server
    /// </summary>
    /// <param name="sessionPassword"></param>
    /// <param name="serverURL"></param>
    /// <returns></returns>
    public int connect(string sessionPassword, string serverURL)
    {
      // Starts from server failure, then steps through session creation, Initialize with the given
      // password, a read of the server's database directory and getMailBoxInfo. Only when all
      // succeed are isConnected, Password and ServerAddress updated; an exception after the
      // session opened destroys the session.
      int nResult = CONNECT_RESULT_SERVER_FAILED;
      this.isConnected = false;
      try
      {
        log.Debug("Connect to server :" + serverURL + "...");
        //create session
        if (!createSession())
        {
          // A failed createSession or openSession returns at once; openSession leaves the session
          // null on a bad password, so the next call retries from scratch.
          return nResult = CONNECT_RESULT_SESSION_FAILED;
        }
        //initialize session, log on to server using password
        if (!openSession(sessionPassword))
        {
          return nResult = CONNECT_RESULT_PASSWORD_FAILED;
        }
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in connect: " + ex.Message;
        log.Error(errorDescription);
        // Creating or opening the session threw, so the session is torn down before reporting the
        // failure.
        destroySession();
        return CONNECT_RESULT_SESSION_FAILED;
      }

      NotesDatabase database = null;
      NotesDbDirectory notesDir = null;
      try
      {
        notesDir = session.GetDbDirectory(serverURL);
        if (notesDir != null)
        {
          database = notesDir.GetFirstDatabase(DB_TYPES.DATABASE);
        }
        // A directory with no first database is treated as an unreachable server.
        if (database == null)
        {
          nResult = CONNECT_RESULT_SERVER_FAILED;
        }
        else if (getMailBoxInfo(session, serverURL))
        {
          // Reaching here means getMailBoxInfo also filled the preferred mail server, file and
          // type when a Location document matched.
          nResult = CONNECT_RESULT_SUCCESS;
          this.isConnected = true;
          this.Password = sessionPassword;
          this.ServerAddress = serverURL;
        }
        database = null;
        notesDir = null;
        log.Debug("Connected to Lotus Notes Server " + serverURL + " successfully.");

      }
      catch (Exception ex)
      {
        errorDescription = "Exception in connect: " + ex.Message;
        log.Error(errorDescription);
        nResult = CONNECT_RESULT_SERVER_FAILED;
        database = null;
        notesDir = null;
        destroySession();
        this.isConnected = false;
      }
      return nResult;
    }

    public void disconnect()
    {
      destroySession();
    }

    /// <summary>
    /// Opens a database through the shared session, defaulting to ServerAddress when no server is
    /// given; creationOnFail is passed straight to GetDatabase. Returns null on an empty name, a
    /// failed session, a missing database or an exception, with errorDescription set.
    /// </summary>
    public NotesDatabase openDatabase(string databaseName, string serverName = "", bool creationOnFail = false)
    {
      NotesDatabase database = null;
      try
      {
        if (string.IsNullOrEmpty(databaseName))
        {
          errorDescription = "Database name can't be empty.";
          log.Error(errorDescription);
          return database;
        }
        if (string.IsNullOrEmpty(serverName))
        {
          serverName = this.ServerAddress;
        }
        if (openSession())
        {
          database = session.GetDatabase(serverName, databaseName, creationOnFail);
          if (database == null)
          {
            errorDescription = "Failed to open Resource database: " + databaseName;
            log.Error("Failed to open Resource database: " + databaseName);
          }
        }
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in openDatabase [" + databaseName + "] " + ex.Message;
        log.Error("Exception in openDatabase [" + databaseName + "] " + ex.Message);
      }
      return database;
    }
    /// <summary>
    ///  
    /// </summary>
    /// <param name="itemInfo"></param>
    /// <param name="mapping"></param>
    /// <returns></returns>
    public bool addPostedAppointment(NotesMapping mapping, ref AppointmentShallow itemInfo, bool bypassConflictCheck)
    {
      // Creates a room reservation in the resource database after an optional conflict check, then
      // reads back the saved document to fill itemInfo's GUID, appointment ID, last-modified time,
      // location and organizer fields. Returns false when inputs are null, the database will not
      // open, there is a conflict, the document cannot be created or saved, or the saved request
      // status is rejected.
      bool added = false;
      try
      {
        if (itemInfo == null || mapping == null)
        {
          return added;
        }
        if (resourceDB == null)
        {
          resourceDB = openDatabase(ResourceDatabasePath, this.ServerAddress);
          if (resourceDB == null)
          {
            return false;
          }
        }
        bool conflict = false;
        if (!bypassConflictCheck)
        {
          log.Debug("(ADDA)::Checking for conflicts with new appointment");
          // The conflict check follows how the mapping selects documents: formula search, or the
          // view with full-text search.
          if (mapping.DocumentSelectionMethod == NotesMapping.DOCUMENT_SELECTION_METHOD_FORMULA)
            conflict = checkForConflictingAppointments(itemInfo, mapping);
          else
            conflict = checkForConflictingAppointmentsForView(itemInfo, mapping);
        }
        else
          log.Debug("(ADDA)::Bypassing appointment conflict checking");

        if (conflict)
        {
          log.Debug("(ADDA)::Unable to add posted appointment: conflicting appointments.");
          errorDescription = "There are conflicting appointments.";
          added = false;
        }
        else
        {
          log.Debug("(ADDA)::No conflicting appointments. Creat and Populate New Appointment");
          //No conflict create a new appointment with values from the new appointment

          NotesDocument appointment = resourceDB.CreateDocument();

          if (appointment == null)
          {
            errorDescription = "Faield to create document for notes database.";
            log.Error("(ADDA)::Faield to CreateDocument for notes database");
            added = false;
          }
          else
          {
            //All the important columns
            appointment.AppendItemValue(mapping.AppointmentTypeColumn, MEETING_TYPE);//This is required and has to be 3

            // Times are written as text with mapping.DateTimeFormat and parsed back by
            // CreateDateTime, so that format must be one the session can parse. The start also
            // fills the calendar date item and the end also fills the end date item.
            String startdate = itemInfo.StartTime.ToString(mapping.DateTimeFormat);
            NotesDateTime notesTime = session.CreateDateTime(startdate);
            appointment.AppendItemValue(mapping.StartDateTimeColumn, notesTime);
            appointment.AppendItemValue(mapping.CalendarDateTimeColumn, notesTime);
            appointment.AppendItemValue("$PublicAccess", "1");
            startdate = itemInfo.EndTime.ToString(mapping.DateTimeFormat);
            notesTime = session.CreateDateTime(startdate);
            appointment.AppendItemValue(mapping.EndDateTimeColumn, notesTime);
            appointment.AppendItemValue(mapping.EndDateColumn, notesTime);
            appointment.AppendItemValue(mapping.RQStatusColumn, LotusNotesAPI.RQ_STATUS_DEFAULT);
            appointment.AppendItemValue(mapping.NoticeTypeColumn, LotusNotesAPI.NOTICE_TYPE);
            // The session user is recorded in every people field: reserved by, reserved for,
            // chair, organizer, from and author.
            appointment.AppendItemValue(mapping.ReservedByColumn, session.UserName);
            appointment.AppendItemValue(mapping.ReservedForColumn, session.UserName);
            appointment.AppendItemValue(mapping.ChairColumn, session.UserName);
            appointment.AppendItemValue(mapping.OrganizerColumn, session.UserName);
            appointment.AppendItemValue(mapping.FromColumn, session.UserName);
            appointment.AppendItemValue(mapping.AuthorColumn, session.UserName);
            // The document's own UNID is written as the appointment UNID, which is later read back
            // as itemInfo.AppointmentID and is the key sync uses to group occurrences.
            appointment.AppendItemValue(mapping.ApptUNIDColumn, appointment.UniversalID);
            appointment.AppendItemValue(mapping.FormColumn, LotusNotesAPI.RESERVATION);
            appointment.AppendItemValue(mapping.ResourceTypeColumn, RESOURCETYPE_ROOM);
            appointment.AppendItemValue(mapping.BusyNameColumn, itemInfo.BusyName);
            if (!string.IsNullOrEmpty(mapping.ResourceNameColumn))
              appointment.AppendItemValue(mapping.ResourceNameColumn, itemInfo.BusyName);
            appointment.AppendItemValue(mapping.FindResourceStyleColumn, "1");
            appointment.AppendItemValue(mapping.SequenceNumColumn, 1);
            appointment.AppendItemValue(mapping.SiteColumn, itemInfo.Site);
            // An empty subject leaves the subject, topic and purpose items absent rather than
            // empty.
            if (!string.IsNullOrEmpty(itemInfo.Subject))
            {
              appointment.AppendItemValue(mapping.SubjectColumn, itemInfo.Subject);
              appointment.AppendItemValue(mapping.TopicColumn, itemInfo.Subject);
              appointment.AppendItemValue(mapping.PurposeColumn, itemInfo.Subject);
            }
            log.Debug("(ADDA)::Saving new appointment.");
            // Save(true, false, false) forces the save; afterwards the request status item is
            // re-read, and a value of R turns a saved document into a failure.
            added = appointment.Save(true, false, false);
            if (added)
            {
              string rqStatus = appointment.GetItemValue(mapping.RQStatusColumn)[0];
              if (!string.IsNullOrEmpty(rqStatus))
              {
                if (rqStatus == LotusNotesAPI.QRSTATUS_REJECTED)
                {
                  added = false;
                }
              }
            }
            if (added)
            {
              log.Debug("(ADDA):the new appointment has been saved to Domino Server.");
              itemInfo.GUID = appointment.UniversalID;
              itemInfo.AppointmentID = appointment.GetItemValue(mapping.ApptUNIDColumn)[0];
              itemInfo.LastModified = appointment.LastModified;
              if (!string.IsNullOrEmpty(mapping.LocationColumn))
              {
                itemInfo.Location = appointment.GetItemValue(mapping.LocationColumn)[0];
              }
              if (!string.IsNullOrEmpty(mapping.OrganizerColumn))
              {
                string organizer = appointment.GetItemValue(mapping.OrganizerColumn)[0];
                // The organizer read back is passed through AppointmentShallow.processOrganizer;
                // an empty organizer address item falls back to that result.
                itemInfo.Organizer = AppointmentShallow.processOrganizer(organizer);
              }
              if (!string.IsNullOrEmpty(mapping.OrganizerAddressColumn))
              {
                itemInfo.OrganizerAddress = appointment.GetItemValue(mapping.OrganizerAddressColumn)[0];
                if (string.IsNullOrEmpty(itemInfo.OrganizerAddress))
                {
                  itemInfo.OrganizerAddress = itemInfo.Organizer;
                }
              }
            }
            else
            {
              log.Debug("(ADDA):Failed to save the new appointment to Domino Server.");
              errorDescription = "Unable to create the new appointment.";
            }
          }
        }
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in AddPostedAppointment: " + ex.Message;
        log.Error(errorDescription);
        added = false;
      }
      return added;
    }

    public bool modifyPostedAppointment(NotesMapping mapping, ref AppointmentShallow itemInfo, bool bypassConflictCheck)
    {
      // Updates an existing reservation found by itemInfo.GUID: only the start, calendar, end and
      // end-date items and, when given, subject, topic and purpose are replaced. The conflict
      // check skips the reservation's own document because its GUID is set, a saved status of R
      // again counts as failure, and only LastModified is copied back into itemInfo.
      bool modified = false;
      try
      {
        if (itemInfo == null || mapping == null)
        {
          return modified;
        }
        if (resourceDB == null)
        {
          resourceDB = openDatabase(ResourceDatabasePath, this.ServerAddress);
          if (resourceDB == null)
          {
            return false;
          }
        }

        bool conflict = false;
        if (!bypassConflictCheck)
        {
          log.Debug("(MODA)::Checking for conflicts with modified appointment");
          if (mapping.DocumentSelectionMethod == NotesMapping.DOCUMENT_SELECTION_METHOD_FORMULA)
            conflict = checkForConflictingAppointments(itemInfo, mapping);
          else
            conflict = checkForConflictingAppointmentsForView(itemInfo, mapping);
        }
        else
          log.Debug("(MODA)::Bypassing appointment conflict checking");

        if (conflict)
        {
          errorDescription = "There are conflicting appointments.";
          log.Debug("(MODA)::Unable to modify posted appointment: conflicting appointments ");
        }
        else
        {
          log.Debug("(MODA)::No conflicting appointment.  GetDocumentByUNID=" + itemInfo.GUID);
          //no conflict proceed to modify appointment 
          NotesDocument appointment = resourceDB.GetDocumentByUNID(itemInfo.GUID);
          // A GUID that no longer exists in the resource database gives a null document and the
          // call fails without saving.
          if (appointment == null)
          {
            errorDescription = "Faield to fetch document By UNID from the notes databse";
            log.Error("(MODA)::Faield to GetDocumentByUNID from the notes databse.");
          }
          else
          {
            String startdate = itemInfo.StartTime.ToString(mapping.DateTimeFormat);
            NotesDateTime notesTime = session.CreateDateTime(startdate);
            appointment.ReplaceItemValue(mapping.StartDateTimeColumn, notesTime);
            appointment.ReplaceItemValue(mapping.CalendarDateTimeColumn, notesTime);
            startdate = itemInfo.EndTime.ToString(mapping.DateTimeFormat);
            notesTime = session.CreateDateTime(startdate);
            appointment.ReplaceItemValue(mapping.EndDateTimeColumn, notesTime);
            appointment.ReplaceItemValue(mapping.EndDateColumn, notesTime);
            if (!string.IsNullOrEmpty(itemInfo.Subject))
            {
              appointment.ReplaceItemValue(mapping.SubjectColumn, itemInfo.Subject);
              appointment.ReplaceItemValue(mapping.TopicColumn, itemInfo.Subject);
              appointment.ReplaceItemValue(mapping.PurposeColumn, itemInfo.Subject);
            }
            modified = appointment.Save(true, false, false);
            if (modified)
            {
              string rqStatus = appointment.GetItemValue(mapping.RQStatusColumn)[0];
              if(!string.IsNullOrEmpty(rqStatus))
              {
                if(rqStatus == LotusNotesAPI.QRSTATUS_REJECTED)
                {
                  modified = false;
                }
              }
            }
            if (modified)
            {
              //Update item appointment to reflect true saved change after save on server
              log.Debug("(MODA):the modified appointment has been saved.");
              itemInfo.LastModified = appointment.LastModified;
            }
            else
            {
              log.Debug("(MODA):Failed to save the modified appointment.");
              errorDescription = "Unable to modify the appointment.";
            }
          }
        }
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in ModifyPostedAppointment: " + ex.Message;
        log.Error(errorDescription);
        modified = false;
      }
      return modified;
    }

    public bool processAppointmentsByFormula(NotesMapping mapping, ref NotesItemInfo itemInfo, ref Dictionary<string, AppointmentShallows> newModifiedAppointments, out int searchCount,
                                          ref bool supportDeletedView, ref List<string> deletedAppointmentIds, bool extendedDebug = false)
    {
      // Formula-based sync for one room: collects new and modified reservations into
      // newModifiedAppointments grouped by appointment ID, then finds deletions either from the
      // deleted-reservations view or, if that view is absent, by running the sync-window search
      // again for getDeletedAppointmentListforFormula. supportDeletedView tells the caller which
      // route was taken; searchCount is only set on the fallback route.
      bool processed = false;
      searchCount = 0;
      NotesView view = null;
      try
      {
        if (itemInfo == null || mapping == null)
        {
          errorDescription = "(TROL)::Mapping or NoteItem is Null.";
          log.Error(errorDescription);
          return processed;
        }
        // Mailbox rooms are refused here; only resource databases are synchronised.
        if (!itemInfo.IsResource)
        {
          errorDescription = "(TROL)::Getting appointments through Mailbox type is not supported in this release.";
          log.Warn(errorDescription);
          return processed;
        }
        // currentOpenedDB is reused across rooms in the same database and reopened when the server
        // or path changes.
        if (this.serverAddress != m_LastKnownServer || itemInfo.Path != m_LastKnownDatabase)
        {
          this.currentOpenedDB = null;
        }
        if (this.currentOpenedDB == null)
        {
          m_LastKnownServer = this.serverAddress;
          m_LastKnownDatabase = itemInfo.Path;
          log.Debug("(TROL)::Opening Lotus Notes Database: [" + serverAddress + "::" + itemInfo.Path + "]");
          this.currentOpenedDB = openDatabase(itemInfo.Path, this.serverAddress);
        }
        if (this.currentOpenedDB == null)
        {
          errorDescription = "(TROL)::ProcessAppointments, Notes DB is not valid: [" + serverAddress + "::" + itemInfo.Path + "]";
          log.Error(errorDescription);
          return processed;
        }
        // Date-time text falls back from DateTimeFormat to DateTimeSpecifier to the general
        // pattern G; both the sync start and the last-modified cutoff are rendered with it.
        DateTime syncStart = itemInfo.SyncStart;
        String dateTimeFormat = "G";
        if (!String.IsNullOrEmpty(mapping.DateTimeFormat))
          dateTimeFormat = mapping.DateTimeFormat;
        else if (!string.IsNullOrEmpty(mapping.DateTimeSpecifier))
          dateTimeFormat = mapping.DateTimeSpecifier;
        string syncStartString = syncStart.ToString(dateTimeFormat);
        string lastModifiedString = itemInfo.LastModified.ToString(dateTimeFormat);

        //Extract Information from NotesMapping
        string dateFormattedFormula = mapping.ResourceAppointmentSearchFormula;
        if (string.IsNullOrEmpty(dateFormattedFormula))
        {
          dateFormattedFormula = "@ALL";
        }

        //Formula to pick up Appointment from Resource DB
        dateFormattedFormula = dateFormattedFormula.Replace("%%BusyName%%", itemInfo.BusyName);
        dateFormattedFormula = dateFormattedFormula.Replace("%%SyncStart%%", syncStartString);
        // %%SyncStartFormula%% expands to a clause requiring the mapped end item to be later than
        // the sync start, so a formula carrying that placeholder drops reservations that finished
        // before the window.
        dateFormattedFormula = dateFormattedFormula.Replace("%%SyncStartFormula%%",
          " & (" + mapping.EndDateTimeColumn + " > @TextToTime(\"" + syncStartString + "\"))");

        // The last-modified time becomes a Notes date used as the search cutoff.
        NotesDateTime lastTroll = session.CreateDateTime(lastModifiedString);
        log.Debug("(TROL)::Get Appointments Formula : [" + dateFormattedFormula + "]");
        log.Debug("(TROL)::Cutoff time (local) : [" + lastModifiedString + "]");

        //Find & Handle all modified documents
        searchResultDocCol = null;
        // Once a room has been synced before (Trolled), only documents modified since the cutoff
        // are returned; on the first pass everything the formula matches is.
        if (itemInfo.Trolled) //Retrieve only new or modified appointments
          searchResultDocCol = this.currentOpenedDB.Search(dateFormattedFormula, lastTroll, 0);
        else
          searchResultDocCol = this.currentOpenedDB.Search(dateFormattedFormula, null, 0);

        if (searchResultDocCol != null)
        {
          log.Debug("(TROL)::[" + searchResultDocCol.Count + "] new/modified appointments returned");
          int i = 1;
          NotesDocument doc = searchResultDocCol.GetFirstDocument();
          while (doc != null)
          {
            // Each document becomes an AppointmentShallow and its organizer address is resolved,
            // which also fills internetAddressMap for later notifications.
            AppointmentShallow appt = new AppointmentShallow(doc, mapping, true);
            appt.OrganizerInternetAddress = this.getOrganizerAddress(appt.OrganizerAddress, NameDatabasePath, appt.Organizer, mapping);

            if(extendedDebug)
            {
              log.Debug(i + ":   " + appt.StartTime.ToString("yyyy-MM-ddTHH:mm:ss") + " - " + appt.EndTime.ToString("yyyy-MM-ddTHH:mm:ss") + " " + appt.GUID + " [" + appt.Subject + "]");
            }
            i++;
            // Documents sharing an appointment ID are occurrences of one series: the first creates
            // the group, later ones are added and widen its UTC range. Occurrences at 09:00-10:00
            // on two days give a range from the first start to the last end.
            if (!newModifiedAppointments.ContainsKey(appt.AppointmentID))
            {
              AppointmentShallows newAppts = new AppointmentShallows();
              newAppts.UtcRecurStartTime = appt.StartTime.ToUniversalTime();
              newAppts.UtcRecurEndTime = appt.EndTime.ToUniversalTime();
              newAppts.Add(appt);
              newModifiedAppointments[appt.AppointmentID] = newAppts;
            }
            else
            {
              AppointmentShallows addedAppts = newModifiedAppointments[appt.AppointmentID];
              if (addedAppts != null)
              {
                if (appt.StartTime.ToUniversalTime() < addedAppts.UtcRecurStartTime)
                {
                  addedAppts.UtcRecurStartTime = appt.StartTime.ToUniversalTime();
                }
                if (appt.EndTime.ToUniversalTime() > addedAppts.UtcRecurEndTime)
                {
                  addedAppts.UtcRecurEndTime = appt.EndTime.ToUniversalTime();
                }
                addedAppts.Add(appt);
              }
            }
            doc = searchResultDocCol.GetNextDocument(doc);
          }
        }
        // The modified-document collection is discarded so that searchResultDocCol holds nothing
        // unless the fallback below fills it.
        searchResultDocCol = null;

        //Process deleted Appointments
        string deletedReservationsView = mapping.DeletedReservationName;

        log.DebugFormat("(TROL)::Getting the deleted appointments using View : {0}", deletedReservationsView);
        // Deleted reservations come from the view named in the mapping when the database has it.
        view = this.currentOpenedDB.GetView(deletedReservationsView);
        if (view == null)
        {
          supportDeletedView = false;
          log.Warn("(TROL)::Customized Deleted Reservation View is not supported for this Domino Server. We will use default formula search to get deleted appointments, the performance is slower.");
          searchResultDocCol = null;
          DateTime searchStart = DateTime.UtcNow;
          // Fallback: the same formula without a cutoff returns every reservation in the sync
          // window; getDeletedAppointmentListforFormula later treats known IDs missing from it as
          // deletion candidates.
          searchResultDocCol = this.currentOpenedDB.Search(dateFormattedFormula, null, 0);
          log.Info("(TROL)::Lotus Notes formula Search Total duration: " + (DateTime.UtcNow - searchStart));
          if (searchResultDocCol != null)
          {
            searchCount = searchResultDocCol.Count;
            log.Debug("(TROL)::[" + searchCount + "] total appointments within sync window returned");
          }
        }
        else
        {
          supportDeletedView = true;
          log.DebugFormat("(TROL)::{0} View has {1} deleted reservations.", deletedReservationsView, view.EntryCount);
          // Only documents keyed exactly by the room's busy name are examined.
          NotesDocumentCollection docCol = view.GetAllDocumentsByKey(itemInfo.BusyName, true);
          log.DebugFormat("(TROL)::Reduced view down to {0} reservations for BusyName: '{1}'", docCol.Count, itemInfo.BusyName);
          if (docCol.Count > 0)
          {
            NotesDocument doc = docCol.GetFirstDocument();
            while (doc != null)
            {
              //The document was modified within the last troll
              //And not a new appointment that already has been handled
              if (doc.LastModified >= itemInfo.LastModified)
              {
                // Reached only for deleted entries modified at or after the room's last sync time.
                string lotusUNID = doc.UniversalID;
                string appointmentID = "";

                // The mapped appointment UNID item is preferred as the ID and the document UNID is
                // used when it is empty; with no mapped column the ID stays empty.
                if (!string.IsNullOrEmpty(mapping.ApptUNIDColumn))
                {
                  //This is usually more accurate for webapps since the document itself can be brought up in a browser and the 
                  //ApptUNIDColumn contains that UNID of the document that is supposed to be opened
                  appointmentID = doc.GetItemValue(mapping.ApptUNIDColumn)[0];
                  if (string.IsNullOrEmpty(appointmentID))
                  {
                    appointmentID = lotusUNID;
                  }
                }

                //See if we already handled this as it was just created or modified
                if (newModifiedAppointments != null && newModifiedAppointments.Keys.Contains(appointmentID))
                {
                  log.DebugFormat("Doc GUID = {0} / appointmentID = {1} was just modified, so don't perform the delete.", lotusUNID, appointmentID);
                  doc = docCol.GetNextDocument(doc);
                  continue;
                }

                // A whole-series delete is reported by ID alone. When RescheduleStartDateTimes or,
                // failing that, RepeatInstanceDates holds dates, each becomes its own ID of the
                // form DELETED-OCCURRENCE,id,UTC ticks; for ID ABC and ticks 638000000000000000
                // that is DELETED-OCCURRENCE,ABC,638000000000000000.
                object appointmentsDeleted = doc.GetItemValue("RescheduleStartDateTimes");
                if (appointmentsDeleted == null)
                {
                  deletedAppointmentIds.Add(appointmentID);
                  log.DebugFormat("(TROL)::Delete GUID = {0}, appointmentID = {1}", lotusUNID, appointmentID);
                }
                else
                {
                  List<DateTime> deletedAppts = getDeletedAppointments(appointmentsDeleted);
                  if (deletedAppts != null)
                  {
                    for (int i = 0; i < deletedAppts.Count; i++)
                    {
                      string apptID = "DELETED-OCCURRENCE," + appointmentID + "," + deletedAppts[i].Ticks;
                      log.Debug("(TROL)::Delete [" + apptID + "]");
                      deletedAppointmentIds.Add(apptID);
                    }
                  }
                  else
                  {
                    appointmentsDeleted = doc.GetItemValue("RepeatInstanceDates");
                    if (appointmentsDeleted == null)
                    {
                      deletedAppointmentIds.Add(appointmentID);
                      log.DebugFormat("(TROL)::Delete GUID = {0}, appointmentID = {1}", lotusUNID, appointmentID);
                    }
                    else
                    {
                      deletedAppts = getDeletedAppointments(appointmentsDeleted);
                      if (deletedAppts != null)
                      {
                        for (int i = 0; i < deletedAppts.Count; i++)
                        {
                          string apptID = "DELETED-OCCURRENCE," + appointmentID + "," + deletedAppts[i].Ticks;
                          log.Debug("(TROL)::Delete [" + apptID + "]");
                          deletedAppointmentIds.Add(apptID);
                        }
                      }
                      else
                      {
                        deletedAppointmentIds.Add(appointmentID);
                        log.DebugFormat("(TROL)::Delete GUID = {0}, appointmentID = {1}", lotusUNID, appointmentID);
                      }
                    }
                  }
                }

              }
              doc = docCol.GetNextDocument(doc);
            }
            docCol = null;
          }
        }
        // Success is reported even when nothing was found; only early exits and exceptions return
        // false.
        processed = true;
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in processAppointmentsByFormula " + ex.Message;
        log.Error(errorDescription);
        view = null;
        // On an exception the caller's dictionary reference is replaced by null and
        // supportDeletedView is cleared, so callers must check the result before using either.
        newModifiedAppointments = null;
        supportDeletedView = false;
        processed = false;
      }
      return processed;
    }

    /// <summary>
    /// This is the main logic that we need to update for your performance.  We use Full Text Indexing to create the biggest reduction
    /// of Notes documents possible and then apply the secondary document search to finally merge the list with the MRC built troll list.
    /// 
    /// NOTE:  Keep in mind that text needs to be indexed properly for the proper view search to work as that is the main thing it depends on.
    /// </summary>
    /// <param name="mapping"></param>
    /// <param name="itemInfo"></param>
    /// <param name="newModifiedAppointments"></param>
    /// <param name="allAppointmentIDs"></param>
    /// <param name="extendedDebug"></param>
    /// <returns></returns>
    public bool processAppointmentsByView(NotesMapping mapping, ref NotesItemInfo itemInfo, ref Dictionary<string, AppointmentShallows> newModifiedAppointments, ref Dictionary<string, string> allAppointmentIDs, bool extendedDebug = false)
    {
      // View-based sync for one room, relying on the database's full-text index: the room's
      // documents are taken from mapping.DatabaseView by busy name, narrowed with a full-text
      // search on end date and, after the first sync, revision date, and each is passed to
      // processAppointmentData. Every surviving document UNID goes into allAppointmentIDs so
      // deletions can be found by comparison later.
      bool processed = false;

      NotesDocumentCollection documentCol = null;
      try
      {
        if (itemInfo == null || mapping == null)
        {
          errorDescription = "(TROL)::Mapping or NoteItem is Null.";
          log.Error(errorDescription);
          return processed;
        }
        if (string.IsNullOrEmpty(mapping.DatabaseView))
        {
          errorDescription = "(TROL)::Database View is not specified.";
          log.Error(errorDescription);
          return processed;
        }
        if (!itemInfo.IsResource)
        {
          errorDescription = "(TROL)::Getting Appointments through View by Mailbox type is not supported yet.";
          log.Warn(errorDescription);
          return processed;
        }

        //See if we already have a currentOpenedDB so we don't have to re-open this DB each time
        if (this.serverAddress != m_LastKnownServer || itemInfo.Path != m_LastKnownDatabase)
        {
          //Need to force a re-open
          this.currentOpenedDB = null;
        }
        if (this.currentOpenedDB == null)
        {
          m_LastKnownServer = this.serverAddress;
          m_LastKnownDatabase = itemInfo.Path;
          log.Debug("(TROL)::Opening Lotus Notes Database: [" + serverAddress + "::" + itemInfo.Path + "]");
          this.currentOpenedDB = openDatabase(itemInfo.Path, this.serverAddress);
        }

        if (this.currentOpenedDB == null)
        {
          errorDescription = "(TROL)::processAppointmentsByView, Notes DB is not valid: [" + serverAddress + "::" + itemInfo.Path + "]";
          log.Error(errorDescription);
          return processed;
        }
        // Without a full-text index the FTSearch below cannot narrow anything, so the sync stops
        // here.
        if (this.currentOpenedDB.IsFTIndexed == false)
        {
          errorDescription = "Database {" + itemInfo.Path + "} does not have Full-Text Indexing enabled.  Cannot synchronize appointments.  Aborting...";
          log.ErrorFormat(errorDescription);
          return processed;
        }

        // When the database changed after its last index update, the documents modified since then
        // are examined; if there are more than Max_UnIndexed_Allowed, or any of them belongs to
        // this room, the cycle is aborted because the full-text search would miss them.
        if (this.currentOpenedDB.LastModified > this.currentOpenedDB.LastFTIndexed)
        {
          //We need to check if there's any unindex document that's modified after the appointment's last sync period
          String dateTimeFormat = "G";
          if (!String.IsNullOrEmpty(mapping.DateTimeFormat))
            dateTimeFormat = mapping.DateTimeFormat;
          else if (!string.IsNullOrEmpty(mapping.DateTimeSpecifier))
            dateTimeFormat = mapping.DateTimeSpecifier;
          string lastFTIndexedString = this.currentOpenedDB.LastFTIndexed.ToString(dateTimeFormat);
          // The index time is turned into a Notes date through text formatted like the other sync
          // times.
          NotesDateTime lastFTIndexed = this.session.CreateDateTime(lastFTIndexedString);
          log.DebugFormat("Searching the DB for records created/modified since {0}.", lastFTIndexedString);
          NotesDocumentCollection unIndexedDocument = this.currentOpenedDB.GetModifiedDocuments(lastFTIndexed, DBMOD_TYPES.DBMOD_DOC_DATA);
          if (unIndexedDocument != null)
          {
            bool noConflict = true;
            if (unIndexedDocument.Count <= mapping.Max_UnIndexed_Allowed)
            {
              NotesDocument doc = unIndexedDocument.GetFirstDocument();
              while (doc != null)
              {
                string busyName = doc.GetItemValue(mapping.BusyNameColumn)[0];
                if (!string.IsNullOrEmpty(busyName) && busyName == itemInfo.BusyName)
                {
                  log.DebugFormat("found unIndexed documents in this room [" + itemInfo.BusyName + "]");
                  noConflict = false;
                  break;
                }
                doc = unIndexedDocument.GetNextDocument(doc);
              }
            }
            else
              noConflict = false;
            if (!noConflict)
            {
              log.ErrorFormat("{0} documents are not indexed or up-to-date", unIndexedDocument.Count);
              log.ErrorFormat("The database {0} was last modified {1} but its FTI was last updated {2}.  Aborting this troll cycle...", itemInfo.Path, this.currentOpenedDB.LastModified, this.currentOpenedDB.LastFTIndexed);
              this.errorDescription = "Notes documents are not indexed or up-to-date";
              return false;
            }
          }
          else
            log.DebugFormat("No unindexed documents to handle");

        }

        //We're now pretty confident that we have the FTI for everything past the last rigger time, besides maybe one or two documents.
        //We could use a list to detect the BusyName, Subject, associated values, and create a queue to re-process that list again after
        //the regular troll.  However, we don't know what Domino Server it's running on and won't know how fast the indexing is.  If 
        //the indexing is does quick and we detect it was never indexed, then we can just grab those documents too.

        log.Debug("(TROL)::Get Appointments Using View : [" + mapping.DatabaseView + "]");
        NotesView docView = this.currentOpenedDB.GetView(mapping.DatabaseView);
        if (docView == null)
        {
          this.errorDescription = "(TROL)::Can't open view " + mapping.DatabaseView;
          log.Error(errorDescription);
          processed = false;
        }
        else
        {
          log.DebugFormat("(TROL)::Reservation view has {0} reservations", docView.EntryCount);
          // Exact-match key lookup on busy name against the view's first sorted column.
          documentCol = docView.GetAllDocumentsByKey(itemInfo.BusyName, true);
          log.DebugFormat("(TROL)::Reduced view down to {0} reservations for room {1}", documentCol.Count, itemInfo.BusyName);
          if (documentCol.Count > 0)
          {
            string dateFormat = "d";
            if (!string.IsNullOrEmpty(mapping.DateFormat))
              dateFormat = mapping.DateFormat;
            else if (!string.IsNullOrEmpty(mapping.DateSpecifier))
              dateFormat = mapping.DateSpecifier;
            // The sync start is moved back a day because the query compares date-only text: a
            // window starting in the afternoon of some day still keeps reservations ending earlier
            // that day. After the first sync the revision date clause limits hits to documents
            // changed on or after the last-modified date.
            string syncStartString = itemInfo.SyncStart.AddDays(-1).ToString(dateFormat);
            string lastModifiedString = itemInfo.LastModified.ToString(dateFormat); 
            string selectionFormula = "FIELD " + mapping.EndDateColumn + " > " + syncStartString;
            if (itemInfo.Trolled)
            {
              selectionFormula += " AND FIELD _RevisionDate >= " + lastModifiedString;
            }
            log.DebugFormat("(TROL)::FTSearch [" + selectionFormula + "]");
            documentCol.FTSearch(selectionFormula, 0);
            log.DebugFormat("(TROL)::Doc collection has been further reduced with FTSearch down to {0}", documentCol.Count);
          }
          if (documentCol.Count > 0)
          {
            log.DebugFormat("(TROL)::Attempting to limit collection further by last troll date/time {0}", itemInfo.LastModified);
            NotesDocument doc = documentCol.GetFirstDocument();
            int i = 0;
            bool noConflict = true;
            // Stops at the first document processAppointmentData fails on and returns false;
            // documents older than the last sync are not reprocessed but are still recorded in
            // allAppointmentIDs.
            while (doc != null && noConflict != false)
            {
              if (!itemInfo.Trolled || doc.LastModified >= itemInfo.LastModified)
              {
                noConflict = processAppointmentData(doc, mapping, ref newModifiedAppointments);
              }
              if (noConflict)
              {
                //Add all appts even if they have been processed to identify 'Deleted' appointments later on
                allAppointmentIDs[doc.UniversalID] = doc.UniversalID;
                doc = documentCol.GetNextDocument(doc);
              }
              else
              {
                this.errorDescription = "(TROL)::Error process new/modified appointment";
                log.Error(this.errorDescription);
                processed = false;
                return processed;
              }
            }
            log.Debug("(TROL)::total Appointments returned = [" + allAppointmentIDs.Count + "] New/Modified appointment=[" + i + "]");
          }
          else
          {
            log.DebugFormat("(TROL)::No new/modified appointments to return.");
          }
        }
        processed = true;

      }
      catch (Exception ex)
      {
        errorDescription = "Exception in processAppointmentsByView() " + ex.Message;
        log.Error(errorDescription);
        // On an exception both caller references are replaced by null.
        allAppointmentIDs = null;
        newModifiedAppointments = null;
      }
      return processed;
    }

    //For kiosk mode, we need send appointment object for further handling
    public bool processAppointmentData(NotesDocument doc, NotesMapping mapping, ref Dictionary<string, AppointmentShallows> newModifiedAppointments)
    {
      // Converts one document into an AppointmentShallow, resolves its organizer's internet
      // address and merges it into newModifiedAppointments under its appointment ID, widening the
      // group's UTC start and end. Documents without an appointment ID are skipped but still count
      // as success; only an exception returns false.
      try
      {
        AppointmentShallow appt = new AppointmentShallow(doc, mapping, true);
        //Get variable Organizer Address
        appt.OrganizerInternetAddress = getOrganizerAddress(appt.OrganizerAddress, this.NameDatabasePath, appt.Organizer, mapping);

        log.Debug(appt.StartTime.ToString("yyyy-MM-ddTHH:mm:ss") + " - " + appt.EndTime.ToString("yyyy-MM-ddTHH:mm:ss") + " " + appt.GUID + " [" + appt.Subject + "]");
        if (!string.IsNullOrEmpty(appt.AppointmentID))
        {
          if (!newModifiedAppointments.ContainsKey(appt.AppointmentID))
          {
            AppointmentShallows newAppts = new AppointmentShallows();
            newAppts.UtcRecurStartTime = appt.StartTime.ToUniversalTime();
            newAppts.UtcRecurEndTime = appt.EndTime.ToUniversalTime();
            newAppts.Add(appt);
            newModifiedAppointments[appt.AppointmentID] = newAppts;
          }
          else
          {
            AppointmentShallows addedAppts = newModifiedAppointments[appt.AppointmentID];
            if (addedAppts != null)
            {
              if (appt.StartTime.ToUniversalTime() < addedAppts.UtcRecurStartTime)
              {
                addedAppts.UtcRecurStartTime = appt.StartTime.ToUniversalTime();
              }
              if (appt.EndTime.ToUniversalTime() > addedAppts.UtcRecurEndTime)
              {
                addedAppts.UtcRecurEndTime = appt.EndTime.ToUniversalTime();
              }
              addedAppts.Add(appt);
            }
          }
        }
        return true;
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in processAppointmentData() " + ex.Message;
        log.Error(errorDescription);
        return false;
      }
    }


    /// <summary>
    /// Return a list of all modified/new appointments
    /// </summary>
    /// <param name="mapping"></param>
    /// <param name="itemInfo"></param>
    /// <param name="newModifiedAppointments"></param>
    /// <param name="allAppointmentIDs"></param>
    /// <returns></returns>
    public bool processAppointmentsByView_Original(NotesMapping mapping, ref NotesItemInfo itemInfo, ref Dictionary<string, AppointmentShallows> newModifiedAppointments, ref Dictionary<string, string> allAppointmentIDs, bool extendedDebug = false)
    {
      // View-based sync that runs a full-text search on the view itself for documents whose
      // $BusyName contains both the room name and site and whose EndDateTime is after the day
      // before sync start, then walks the view's entries. It does not check the index state first,
      // and uses the same grouping and allAppointmentIDs bookkeeping as processAppointmentsByView.
      bool processed = false;
      try
      {
        if (itemInfo == null || mapping == null)
        {
          errorDescription = "(TROL)::Mapping or NoteItem is Null.";
          log.Error(errorDescription);
          return processed;
        }
        if (string.IsNullOrEmpty(mapping.DatabaseView))
        {
          errorDescription = "(TROL)::Database View is not specified.";
          log.Error(errorDescription);
          return processed;
        }
        if (!itemInfo.IsResource)
        {
          errorDescription = "(TROL)::Getting Appointments through View by Mailbox type is not supported yet.";
          log.Warn(errorDescription);
          return processed;
        }
        if (this.serverAddress != m_LastKnownServer || itemInfo.Path != m_LastKnownDatabase)
        {
          this.currentOpenedDB = null;
        }
        if (this.currentOpenedDB == null)
        {
          m_LastKnownServer = this.serverAddress;
          m_LastKnownDatabase = itemInfo.Path;
          log.Debug("(TROL)::Opening Lotus Notes Database: [" + serverAddress + "::" + itemInfo.Path + "]");
          currentOpenedDB = openDatabase(itemInfo.Path, this.serverAddress);
        }
        if (this.currentOpenedDB == null)
        {
          errorDescription = "(TROL)::ProcessAppointments, Notes DB is not valid: [" + serverAddress + "::" + itemInfo.Path + "]";
          log.Error(errorDescription);
          return processed;
        }
        string selectionFormula = string.Empty;
        log.Debug("(TROL)::Get Appointments Using View : [" + mapping.DatabaseView + "]");
        NotesView view = this.currentOpenedDB.GetView(mapping.DatabaseView);

        if (view == null)
        {
          this.errorDescription = "(TROL)::Can't open view " + mapping.DatabaseView;
          log.Error(errorDescription);
          processed = false;
        }
        else
        {
          // Placeholders are replaced with the room's name and site and with the sync start moved
          // back one day, formatted as a date.
          selectionFormula = "FIELD $BusyName Contains \"%%ResourceName%%\" AND FIELD $BusyName Contains \"%%Site%%\" AND FIELD EndDateTime > %%SyncStart%%";
          selectionFormula = selectionFormula.Replace("%%ResourceName%%", itemInfo.Name);
          selectionFormula = selectionFormula.Replace("%%Site%%", itemInfo.Site);
          
          string dateFormat = "d";
          if (!string.IsNullOrEmpty(mapping.DateFormat))
            dateFormat = mapping.DateFormat;
          else if (!string.IsNullOrEmpty(mapping.DateSpecifier))
            dateFormat = mapping.DateSpecifier;
          string syncStartString = itemInfo.SyncStart.AddDays(-1).ToString(dateFormat);
          selectionFormula = selectionFormula.Replace("%%SyncStart%%", syncStartString);
          selectionFormula = selectionFormula.Replace("%%SyncStartFormula%%", " AND FIELD " + mapping.EndDateColumn + " > " + syncStartString);
          log.Debug("(TROL)::View Search Formula: [" + selectionFormula + "]");
          // After FTSearch the view's entries are restricted to the hits, and the returned hit
          // count guards the walk.
          int retFTResults = view.FTSearch(selectionFormula, 0);

          if (retFTResults > 0 && view.AllEntries != null && view.AllEntries.Count>0)
          {
            //Process on a single document level
            NotesViewEntryCollection dbDocs = view.AllEntries;
            NotesViewEntry docEntry = dbDocs.GetFirstEntry();
            int i = 0;
            while (docEntry != null)
            {
              if (docEntry.Document != null)
              {
                NotesDocument doc = docEntry.Document;
                if (!itemInfo.Trolled || doc.LastModified >= itemInfo.LastModified)
                {
                  AppointmentShallow appt = new AppointmentShallow(doc, mapping, true);
                  //Get variable Organizer Address
                  appt.OrganizerInternetAddress = this.getOrganizerAddress(appt.OrganizerAddress, this.NameDatabasePath, appt.Organizer, mapping);

                  i++;

                  if (extendedDebug)
                  {
                    log.Debug(i + ":   " + appt.StartTime.ToString("yyyy-MM-ddTHH:mm:ss") + " - " + appt.EndTime.ToString("yyyy-MM-ddTHH:mm:ss") + " " + appt.GUID + " [" + appt.Subject + "]");
                  }
                  if (!string.IsNullOrEmpty(appt.AppointmentID))
                  {
                    if (!newModifiedAppointments.ContainsKey(appt.AppointmentID))
                    {
                      AppointmentShallows newAppts = new AppointmentShallows();
                      newAppts.UtcRecurStartTime = appt.StartTime.ToUniversalTime();
                      newAppts.UtcRecurEndTime = appt.EndTime.ToUniversalTime();
                      newAppts.Add(appt);
                      newModifiedAppointments[appt.AppointmentID] = newAppts;
                    }
                    else
                    {
                      AppointmentShallows addedAppts = newModifiedAppointments[appt.AppointmentID];
                      if (addedAppts != null)
                      {
                        if (appt.StartTime.ToUniversalTime() < addedAppts.UtcRecurStartTime)
                        {
                          addedAppts.UtcRecurStartTime = appt.StartTime.ToUniversalTime();
                        }
                        if (appt.EndTime.ToUniversalTime() > addedAppts.UtcRecurEndTime)
                        {
                          addedAppts.UtcRecurEndTime = appt.EndTime.ToUniversalTime();
                        }
                        addedAppts.Add(appt);
                      }
                    }
                  }
                }

                //Add all appts even if they have been processed to identify 'Deleted' appointments later on
                allAppointmentIDs[doc.UniversalID] = doc.UniversalID;
              }
              docEntry = dbDocs.GetNextEntry(docEntry);
              
            }
            log.Debug("(TROL)::total Appointments returned = [" + allAppointmentIDs.Count + "] New/Modified appointment=[" + i + "]");
          }
          else
          {
            log.Debug("(TROL)::No appointments are returned");
          }
          processed = true;
        } //End of View is not null
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in processAppointmentsByView() " + ex.Message;
        log.Error(errorDescription);
        allAppointmentIDs = null;
        newModifiedAppointments = null;
      }
      return processed;
    }

    /// <summary>
    ///   This uses the modified "SearchResultDocCol" to compare the appointmentIDs returned to what is being sent in.
    ///   The search can possibly return deleted appointments that used to be in the window.  Since we only want to get the
    ///   deleted appointments, we need to see which ones are still alive and get their appointmentID.  If they are missing
    ///   in the document collection SearchResultDocCol then they must be deleted and should not get returned.
    /// </summary>
    /// <param name="appointmentIDList"></param>
    /// <param name="deletedList"></param>
    /// <returns></returns>
    public bool getDeletedAppointmentListforFormula(ref List<string> appointmentIDList, ref List<string> deletedList, bool extendedDebug = false)
    {
      // Compares the caller's known appointment IDs with the UNIDs in searchResultDocCol left by
      // processAppointmentsByFormula; IDs not in that set are looked up by UNID and reported as
      // deleted only when the document is gone. An empty or missing collection reports every known
      // ID as deleted.
      bool processed = true;
      try
      {
        if(this.searchResultDocCol == null || this.searchResultDocCol.Count == 0)
        {
          deletedList.AddRange(appointmentIDList);
          return processed;
        }
        Dictionary<string, string> returnedUNIDs = new Dictionary<string, string>();
        int i = 1;
        NotesDocument docTemp = this.searchResultDocCol.GetFirstDocument();
        while (docTemp != null)
        {
          returnedUNIDs[docTemp.UniversalID] = docTemp.UniversalID;
          if (extendedDebug)
          {
            // Debug output reads the fixed Topic, StartDateTime and EndDateTime items rather than
            // the mapping's columns.
            string subject = docTemp.GetItemValue("Topic")[0];
            DateTime apptStart = docTemp.GetItemValue("StartDateTime")[0];
            DateTime apptEnd = docTemp.GetItemValue("EndDateTime")[0];
            log.Debug(i + ". " + docTemp.UniversalID + " [" + subject + "] ");
            log.Debug(" start=" + apptStart.ToString("s")
                   + " end=" + apptEnd.ToString("s"));
            i++;
          }
          docTemp = this.searchResultDocCol.GetNextDocument(docTemp);
        }
        //Now clean out all of the UNIDs that were found and we should have left over the UNIDs that don't exist anymore
        if(returnedUNIDs.Count == 0)
        {
          return processed;
        }
        //If we haven't opened a valid DB - lets do that
        if (this.currentOpenedDB == null)
        {
          // Falls back to the resource database when no sync method has opened one.
          this.currentOpenedDB = openDatabase(this.ResourceDatabasePath, this.ServerAddress);
          if (this.currentOpenedDB == null)
          {
            return false;
          }
        }

        foreach (string appointmentID in appointmentIDList)
        {
          if (!returnedUNIDs.ContainsKey(appointmentID))
          {
            //This is no good because we don't know if it was deleted, or the modification time is outside of stuff
            //So instead, we go ahead and use the GetDocumentByUNID instead.  That works because we know the valid
            //UNID of that document still in the resource DB if NULL is returned on the open, then we know that the
            //appointmentID (document UNID) in the resource DB doesn't exist anymore.

            NotesDocument docTemp2 = this.currentOpenedDB.GetDocumentByUNID(appointmentID);
            // A null result means the document no longer exists, so the ID is reported; IDs whose
            // document still exists are left out of the deleted list.
            if (docTemp2 == null)
            {
              deletedList.Add(appointmentID);
            }
          }
        }
      }
      catch (Exception exp)
      {
        errorDescription = "Exception in getDeletedAppointmentListforFormula() " + exp.Message;
        log.Error(errorDescription);
        deletedList = null;
        processed = false;
      }
      return processed;
    }

    //THIS IS THE NEW DELETED FUNCTION
    public bool getDeletedAppointmentsForRoom(NotesMapping mapping, ref NotesItemInfo itemInfo,
                                               ref List<string> deletedAppointmentIds, ref Dictionary<string, AppointmentShallows> newModifiedAppointments)
    {
      // Reads the deleted-reservations view for one room and reports deletions changed since the
      // last sync, skipping IDs present in newModifiedAppointments. Whole-series deletes are
      // reported by ID; deleted occurrences become DELETED-OCCURRENCE entries built from
      // RescheduleStartDateTimes or RepeatInstanceDates, as in processAppointmentsByFormula.
      bool processed = false;
      try
      {
        if (itemInfo == null || mapping == null)
        {
          errorDescription = "(TROL)::NotesMapping or NotesItemInfo is null.";
          log.Error(errorDescription);
          return processed;
        }
        if (this.serverAddress != m_LastKnownServer || itemInfo.Path != m_LastKnownDatabase)
        {
          this.currentOpenedDB = null;
        }
        if (this.currentOpenedDB == null)
        {
          m_LastKnownServer = this.serverAddress;
          m_LastKnownDatabase = itemInfo.Path;
          log.Debug("(TROL)::Opening Lotus Notes Database: [" + serverAddress + "::" + itemInfo.Path + "]");
          currentOpenedDB = openDatabase(itemInfo.Path, this.serverAddress);
        }
        if (this.currentOpenedDB == null)
        {
          errorDescription = "(TROL)::getDeletedAppointmentsForRoom, Notes DB is not valid: [" + serverAddress + "::" + itemInfo.Path + "]";
          log.Error(errorDescription);
          return processed;
        }


        //We need to get the deleted list by name from the mapping which will be set to "deletedReservations" or "deletedReservationsByRMS"
        //Different mailrooms maybe using different names for their Deleted Reservations view, so we need to support that.
        string deletedReservationsView = mapping.DeletedReservationName;

        //In the future, we can also optimize this with the Full-Text indexing functionality, but the deleted reservations view is much
        //smaller than the entire mail.nsf or resource.nsf database, we already get huge performance optimization with it and don't yet
        //need to have the FTI put into it.  This deleted reservation view is a smaller subset of documents that also has our BusyName
        //in the view column for us to better identify what items we're looking at.  That's all reduced down to the room we're checking
        //as well, so it's very fast and shouldn't be too bad

        log.DebugFormat("(TROL)::Getting the deleted appointments for room {0} using View : {1}", itemInfo.BusyName, deletedReservationsView);
        NotesView deletedView = this.currentOpenedDB.GetView(deletedReservationsView);
        if (deletedView == null)
        {
          this.errorDescription = "(TROL)::Can't open view " + deletedReservationsView;
          log.Error(this.errorDescription);
          processed = false;
        }
        else
        {
          log.DebugFormat("(TROL)::{0} View has {1} deleted reservations.", deletedReservationsView, deletedView.EntryCount);
          NotesDocumentCollection documentCol = deletedView.GetAllDocumentsByKey(itemInfo.BusyName, true);
          log.DebugFormat("(TROL)::Reduced view down to {0} reservations for BusyName: '{1}'", documentCol.Count, itemInfo.BusyName);
          if (documentCol.Count > 0)
          {
            NotesDocument doc = documentCol.GetFirstDocument();
            while (doc != null)
            {
              //The document was modified within the last troll
              //And not a new appointment that already has been handled
              if (doc.LastModified >= itemInfo.LastModified)
              {
                string lotusUNID = doc.UniversalID;
                string appointmentID = "";

                // The ID comes only from the mapped appointment UNID item; without one it stays
                // empty.
                if (!string.IsNullOrEmpty(mapping.ApptUNIDColumn))
                {
                  //This is usually more accurate for webapps since the document itself can be brought up in a browser and the 
                  //ApptUNIDColumn contains that UNID of the document that is supposed to be opened
                  appointmentID = doc.GetItemValue(mapping.ApptUNIDColumn)[0];
                }

                //See if we already handled this as it was just created or modified
                if (newModifiedAppointments.Keys.Contains(appointmentID))
                {
                  // A reservation that was created or changed in this cycle is not reported as
                  // deleted.
                  log.DebugFormat("Doc GUID = {0} / appointmentID = {1} was just modified, so don't perform the delete.", lotusUNID, appointmentID);
                  doc = documentCol.GetNextDocument(doc);
                  continue;
                }

                //Now handle the delete
                object deletedField = doc.GetItemValue("RescheduleStartDateTimes");
                if (deletedField == null)
                {
                  deletedAppointmentIds.Add(appointmentID);
                  log.DebugFormat("(TROL)::Delete GUID = {0}, appointmentID = {1}", lotusUNID, appointmentID);
                }
                else
                {
                  // list of instance dates
                  List<DateTime> deletedAppts = getDeletedAppointments(deletedField);
                  // Each occurrence date gives its own ID; a field with no usable dates falls
                  // through to RepeatInstanceDates and then to a whole-series delete.
                  if (deletedAppts != null)
                  {
                    for (int i = 0; i < deletedAppts.Count; i++)
                    {
                      string apptID = "DELETED-OCCURRENCE," + appointmentID + "," + deletedAppts[i].Ticks;
                      log.Debug("(TROL)::Delete [" + apptID + "]");
                      deletedAppointmentIds.Add(apptID);
                    }
                  }
                  else
                  {
                    deletedField = doc.GetItemValue("RepeatInstanceDates");
                    if (deletedField == null)
                    {
                      deletedAppointmentIds.Add(appointmentID);
                      log.DebugFormat("(TROL)::Delete GUID = {0}, appointmentID = {1}", lotusUNID, appointmentID);
                    }
                    else
                    {
                      deletedAppts = getDeletedAppointments(deletedField);
                      if (deletedAppts != null)
                      {
                        for (int i = 0; i < deletedAppts.Count; i++)
                        {
                          string apptID = "DELETED-OCCURRENCE," + appointmentID + "," + deletedAppts[i].Ticks;
                          log.Debug("(TROL)::Delete [" + apptID + "]");
                          deletedAppointmentIds.Add(apptID);
                        }
                      }
                      else
                      {
                        deletedAppointmentIds.Add(appointmentID);
                        log.DebugFormat("(TROL)::Delete GUID = {0}, appointmentID = {1}", lotusUNID, appointmentID);
                      }
                    }
                  }
                }
              }
              doc = documentCol.GetNextDocument(doc);
            }
            documentCol = null;
          }
        }
        processed = true;
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in getDeletedAppointmentsForRoom() " + ex.Message;
        log.Error(errorDescription);
      }
      return processed;
    }

    //Lotus notes returns a variant object which could be an array of DateTime or a DateTime.
    private List<DateTime> getDeletedAppointments(object obj)
    {
      // Turns an item value into UTC DateTimes: a single DateTime gives one entry, an array gives
      // one entry per DateTime element with other elements skipped. Null, a value of any other
      // type, or a result with no dates returns null, which callers read as a cue to try the next
      // field; an array holding just an empty string therefore yields null.
      List<DateTime> dateTimes = null;
      if (null == obj)
        return null;
      try
      {
        if (obj.GetType().IsArray || obj is System.DateTime)
        {
          dateTimes = new List<DateTime>();

          Array dt = obj as System.Array;
          if (null != dt)     // is array
          {
            foreach (Object o in dt)
            {
              if (null != o && o is System.DateTime)
              {
                dateTimes.Add(((System.DateTime)o).ToUniversalTime());
              }
            }
          }
          else
          {
            dateTimes.Add(((System.DateTime)obj).ToUniversalTime());
          }
          if (null != dateTimes)
          {
            if (0 == dateTimes.Count)
            {
              dateTimes = null;
            }
          }
        }
      }
      catch (Exception ex)
      {
        log.Error("Exception in getDeletedAppointments: " + ex.Message);
        dateTimes = null;
      }
      return dateTimes;
    }


    /// <summary>
    /// Reports IDs from the caller's list that are missing from lotusAppointmentIDs and whose
    /// documents can no longer be opened by UNID in currentOpenedDB, opening the resource database
    /// first if nothing is open. Any exception nulls deletedList and returns false.
    /// </summary>
    public bool getDeletedAppointmentListforView_Original(ref List<string> rmsAppointmentIDList, ref Dictionary<string, string> lotusAppointmentIDs, ref List<string> deletedList)
    {
      log.DebugFormat("(TROL)::getDeletedAppointmentListForView()");
      bool processed = true;
      try
      {
        //If we haven't opened a valid DB - lets do that
        if (this.currentOpenedDB == null)
        {
          this.currentOpenedDB = openDatabase(this.ResourceDatabasePath, this.ServerAddress);
          if (this.currentOpenedDB == null)
          {
            return false;
          }
        }
        foreach (string rmsAppointmentID in rmsAppointmentIDList)
        {
          if (!lotusAppointmentIDs.ContainsKey(rmsAppointmentID))
          {
            //This is no good because we don't know if it was deleted, or the modification time is outside of stuff
            //So instead, we go ahead and use the GetDocumentByUNID instead.  That works because we know the valid
            //UNID of that document still in the resource DB if NULL is returned on the open, then we know that the
            //appointmentID (document UNID) in the resource DB doesn't exist anymore.
            NotesDocument docTemp2 = this.currentOpenedDB.GetDocumentByUNID(rmsAppointmentID);
            if (docTemp2 == null)
            {
              deletedList.Add(rmsAppointmentID);
            }
          }
        }
      }
      catch (Exception exp)
      {
        errorDescription = "Exception in getDeletedAppointmentListforView() " + exp.Message;
        log.Error(errorDescription);
        deletedList = null;
        processed = false;
      }
      return processed;
    }

    public bool sendNotification(MailInfo info)
    {
      // Mails a notice to an organizer whose internet address was cached during sync; organizers
      // not in internetAddressMap get no mail and false. The memo is created in the organizer's
      // own mail database, opened on their mail server and reused while the server and file stay
      // the same.
      bool sent = false;
      try
      {
        if (info == null)
        {
          return sent;
        }
        String destMailAddress = string.Empty;
        MailInfo mailInfo = null;
        if (internetAddressMap != null && internetAddressMap.ContainsKey(info.OrganizerAddress))
        {
          mailInfo = internetAddressMap[info.OrganizerAddress];
          if (mailInfo != null)
            destMailAddress = mailInfo.OrganizerInternetAddress;
        }
        if (string.IsNullOrEmpty(destMailAddress))
        {
          errorDescription = "  LOT.NOTES: Organizer's internet address is empty.";
          log.Error(errorDescription);
          return false;
        }
        // Without a mail file and server for the organizer nothing is sent and false is returned,
        // without setting errorDescription.
        if (!string.IsNullOrEmpty(mailInfo.MailFile) && !string.IsNullOrEmpty(mailInfo.MailServer))
        {
          if (mailDB == null || lastKnownMailServer != mailInfo.MailServer || lastKnownMailFile != mailInfo.MailFile)
          {
            mailDB = openDatabase(mailInfo.MailFile, mailInfo.MailServer);
          }
          // A failed open leaves mailDB null and returns false; the last-known server and file are
          // only updated after a successful open.
          if (mailDB == null)
          {
            errorDescription = "Could not open mail dabatase.  A general error occured or you didn't enter a correct password.";
            log.Error(errorDescription);
          }
          else
          {
            lastKnownMailServer = mailInfo.MailServer;
            lastKnownMailFile = mailInfo.MailFile;

            //Create a "Memo" instead of using "Notice"
            NotesDocument mailDoc = mailDB.CreateDocument();
            // Builds a Memo with Subject and SendTo set to the organizer's internet address, plus
            // a rich-text Body holding the details.
            mailDoc.AppendItemValue(FORM, MEMO);
            mailDoc.AppendItemValue(SUBJECT, info.Subject);
            mailDoc.AppendItemValue(SENDTO, destMailAddress);
            NotesRichTextItem body = mailDoc.CreateRichTextItem(BODY);
            if (body != null)
            {
              body.AppendText(info.Details);
            }
            object oRecipients = "";
            // Sends without attaching the form; the empty recipients object leaves SendTo as the
            // addressee list.
            mailDoc.Send(false, ref oRecipients);
            sent = true;
          }
        }
      }
      catch (Exception ex)
      {
        errorDescription = "Exception in sendNotification():" + ex.Message;
        log.Error(errorDescription);
        sent = false;
      }
      return sent;
    }
    #endregion //End of API Section

  }
}
