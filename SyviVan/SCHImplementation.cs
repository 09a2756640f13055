/*
 * Keeps bookings in step between the room-scheduling plugin host and the calendar back end reached
 * through LotusNotesAPI. Register checks the client install. Login opens a long-lived session in
 * notesServer, which ProcessAppointments and SendNotification need, and Logoff destroys it.
 * AddPostedAppointment and ModifyAppointment each open and destroy their own short session, push
 * one booking out, then copy ids and the document's last-modified time back onto the host
 * appointment. ProcessAppointments pulls documents changed since the room's last update, mirrors
 * each group into the host through processNewModifiedAppointment, then removes host bookings for
 * documents reported deleted; errorDescription holds the last failure message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AMX.RMS.Plugin.Scheduling;
using AMX.RMS.Plugin;
using System.Windows.Forms;

namespace SyviVan
{
    /// <summary>
    /// pluginSettings supplies the server address, the password and the NotesMapping. Its
    /// DocumentSelectionMethod chooses between the formula and view paths, and most operations
    /// below pass the mapping on or branch on it.
    /// </summary>
    public class SCHImplementation : ISCHImplementation
    {
        private RMSPluginHost pluginHost;
        private PluginSettings pluginSettings;
        /// <summary>
        /// Shared session set by Login and set to null when Login throws. ProcessAppointments and
        /// SendNotification return false while it is null; Logoff destroys the session but keeps
        /// the reference.
        /// </summary>
        private LotusNotesAPI notesServer;
        /// <summary>
        /// Result of the last Register call, read through Registered; false until Register has run.
        /// </summary>
        private bool registered;
        /// <summary>
        /// Written only on failure paths, so after a successful call it can still hold the message
        /// from an earlier failure.
        /// </summary>
        private string errorDescription = "";

        /// <summary>
        /// Only stores the two references; no connection is made until Register or Login is called.
        /// </summary>
        public SCHImplementation(RMSPluginHost pluginHost, PluginSettings pluginSettings)
        {
            this.pluginHost = pluginHost;
            this.pluginSettings = pluginSettings;
        }
        /// <summary>
        /// Read by the host after a method returns false; see the field for when it changes.
        /// </summary>
        public string ErrorDescription
        {
            get
            {
                return errorDescription;
            }
        }
        public IRMSPluginHost PluginHost
        {
            get
            {
                return this.pluginHost;
            }
            set
            {
                // The cast to the concrete RMSPluginHost means assigning any other IRMSPluginHost
                // implementation throws InvalidCastException.
                this.pluginHost = (RMSPluginHost)value;
            }
        }

        /// <summary>
        /// Builds a throwaway LotusNotesAPI with empty server and password only to call
        /// NotesInstalled with the PluginCommon registry defaults. When that returns false it sets
        /// errorDescription and shows a modal message box, which waits for the user. An exception
        /// records ex.Message without a box. Either outcome is stored in the registered field
        /// before returning.
        /// </summary>
        public bool Register()
        {
            bool registered = false;
            try
            {
                LotusNotesAPI notesServer = new LotusNotesAPI("", "", "Resource.nsf");
                if (notesServer != null)
                {
                    registered = notesServer.NotesInstalled(PluginCommon.LOTUS_REGISTRY_NAME_DEFAULT, PluginCommon.LOTUS_REGISTRY_VERSION_DEFAULT, PluginCommon.LOTUS_REGISTRY_MIN_VERSION_DEFAULT);
                    if (!registered)
                    {
                        this.errorDescription = "Unable to register plugin. Please make sure Lotus Notes Client 8.5 and above is installed.";
                        MessageBox.Show(errorDescription, "Register Lotus Notes Plugin");
                    }               
                }
                notesServer = null;
            }
            catch (Exception ex)
            {
                this.errorDescription = ex.Message;
                registered = false;
            }
            this.registered = registered;
            return registered;
        }

        /// <summary>
        /// Reports the cached Register result without checking the install again.
        /// </summary>
        public bool Registered
        {
            get
            {
                return this.registered;
            }
        }

        /// <summary>
        /// Opens the shared session used by ProcessAppointments and SendNotification. Success needs
        /// openSession to return true and a non-empty CommonUserName; only then is the mapping's
        /// resource database path applied. Failures are posted to the host debug log. An exception
        /// also sets notesServer to null, so later calls return false until Login succeeds.
        /// </summary>
        public bool Login()
        {
            bool bLogin = false;
            try
            {
                this.notesServer = new LotusNotesAPI(this.pluginSettings.ServerAddress, pluginSettings.Password, "Resource.nsf");
                if (this.notesServer == null)
                {
                    this.errorDescription = "Unable to create Note Session";
                    this.pluginHost.DebugPost(RMSDebugMessageType.Error, this.errorDescription);
                    return false;
                }

                bLogin = (this.notesServer.openSession(this.pluginSettings.Password) && !String.IsNullOrEmpty(notesServer.CommonUserName));
                if (!bLogin)
                {
                    this.errorDescription = "could not connect to Lotus Notes: invalid password.";
                    this.pluginHost.DebugPost(RMSDebugMessageType.Error, this.errorDescription);
                }
                else
                {
                    // The resource database path must be set before the session is used to read or
                    // post appointments.
                    this.notesServer.ResourceDatabasePath = pluginSettings.Mapping.ResourceDB;
                    bLogin = true;
                }
            }
            catch (Exception ex)
            {
                this.pluginHost.DebugPost(RMSDebugMessageType.Error, "Exception in PrimaryLogin:" + ex.Message);
                this.notesServer = null;
                bLogin = false;
            }
            return bLogin;
        }

        /// <summary>
        /// No setup is done for a pass; the try body returns true, so this always reports success.
        /// </summary>
        public bool BeginTroll()
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                errorDescription = ex.ToString();
                return false;
            }
        }
        /// <summary>
        /// Likewise does no teardown and returns true; the shared session stays open until Logoff.
        /// </summary>
        public bool EndTroll()
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                errorDescription = ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// Destroys the shared session when one exists. Returns false only when destroySession
        /// throws, with its message left in errorDescription.
        /// </summary>
        public bool Logoff()
        {
            try
            {
                if (notesServer != null)
                {
                    notesServer.destroySession();
                }
            }
            catch (Exception ex)
            {
                errorDescription = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Posts a host booking to the back end on a private session opened here, so it does not
        /// depend on Login. The finally block destroys that session. A booking whose end is not
        /// after its start is rejected before any connection: equal start and end give duration 0
        /// and return false. Times are sent in local time, and the document's modified time is
        /// converted back to UTC.
        /// </summary>
        public bool AddPostedAppointment(RoomSettings schRoomSettings, RMSRoom rmsRoom, IRMSAppointment rmsAppointment, bool bBypassConflictCheck)
        {
            LotusNotesAPI sourceServer = null;
            bool bResult = false;
            try
            {
                double duration = (rmsAppointment.utcEndTime - rmsAppointment.utcStartTime).TotalMinutes;
                if (duration <= 0)
                {
                    errorDescription = "Meeting Duration is 0";
                    log(RMSDebugMessageType.Error, errorDescription);
                    return bResult;
                }

                sourceServer = new LotusNotesAPI(this.pluginSettings.ServerAddress, this.pluginSettings.Password, "Resource.nsf");
                if (sourceServer == null)
                {
                    errorDescription = "Unable to create Note Session";
                    log(RMSDebugMessageType.Error, errorDescription);
                    return bResult;
                }

                // The connection counts as good only when the session opens and a common user name
                // comes back; otherwise the call stops here with false.
                bResult = (sourceServer.openSession("") && !String.IsNullOrEmpty(sourceServer.CommonUserName));
                if (!bResult)
                {
                    errorDescription = "could not connect to Lotus Notes: invalid password.";
                    log(RMSDebugMessageType.Error, errorDescription);
                    return bResult;
                }
                sourceServer.ResourceDatabasePath = pluginSettings.Mapping.ResourceDB;

                // Only the subject, the local start and end, and the room's busy name, site and
                // resource flag are sent. The GUID, AppointmentID, LastModified, Location and
                // organizer fields read below come from appt after the call, which takes it by
                // ref.
                AppointmentShallow appt = new AppointmentShallow();
                appt.Subject = rmsAppointment.txtSubject;
                appt.StartTime = rmsAppointment.utcStartTime.ToLocalTime();
                appt.EndTime = rmsAppointment.utcEndTime.ToLocalTime();

                appt.BusyName = schRoomSettings.BusyName;
                appt.Site = schRoomSettings.Site;
                appt.IsResource = schRoomSettings.IsResource;

                bResult = sourceServer.addPostedAppointment(pluginSettings.Mapping, ref appt, false);
                if (bResult)
                {
                    DateTime lastModified = appt.LastModified.ToUniversalTime();
                    // The back-end GUID becomes the host's scheduler id; ModifyAppointment later
                    // sends it back as appt.GUID, the only identifier it passes.
                    rmsAppointment.idSCHAppointmentID = appt.GUID;
                    rmsAppointment.txtSCHAuxillary3 = appt.AppointmentID;
                    rmsAppointment.txtSCHAuxillary4 = rmsAppointment.txtSubject;

                    //This is an immediate meeting document.  We need to set all the other values.
                    if (pluginSettings.Mapping.DocumentSelectionMethod == NotesMapping.DOCUMENT_SELECTION_METHOD_VIEW)
                    {
                        log(RMSDebugMessageType.Information, " (ADDA)::Add Appointment to RMS Server...");
                        // In view mode the rest of the host record is filled here, matching the
                        // field set processNewModifiedAppointment writes. With no recurrence data,
                        // utcCreated and dtRecurringEndTime simply reuse this booking's own start
                        // and end.
                        rmsAppointment.utcCreated = rmsAppointment.utcStartTime;
                        rmsAppointment.dtRecurringEndTime = rmsAppointment.utcEndTime;

                        //set the last troll to the current time of the room.  
                        //this prevents it's immediate removal in the subsequent troll
                        rmsAppointment.utcModified = lastModified;
                        rmsAppointment.utcLastTroll = rmsRoom.utcCurrentTroll;
                        log(RMSDebugMessageType.Information, "rmsAppointment.utcLastTroll =" + rmsAppointment.utcLastTroll.ToString("yyyy-MM-ddTHH:mm:ssZ"));

                        TimeSpan timeSpan = rmsAppointment.utcEndTime - rmsAppointment.utcStartTime;
                        // The cast truncates toward zero: a 90.5-minute span is stored as 90.
                        rmsAppointment.nDuration = (int)timeSpan.TotalMinutes;
                        rmsAppointment.bAllDay = false;
                        rmsAppointment.bManuallyEntered = false;

                        rmsAppointment.txtLocation = appt.Location;
                        rmsAppointment.txtOrganizerName = appt.Organizer;
                        // txtSCHAuxillary1 also holds the GUID; getAppointmentIDsByRoom reads it
                        // back when matching host bookings against the back end.
                        rmsAppointment.txtSCHAuxillary1 = appt.GUID;
                        rmsAppointment.txtSCHAuxillary2 = appt.OrganizerAddress;
                        rmsAppointment.nSCHAuxillary2 = 0;
                        rmsAppointment.bRecurring = false;
                        rmsAppointment.bOutdoorActivity = true;
                    }

                    //The Modified Document might have been touched before we get to it.  Lets adjust the room troll to prevent
                    //the document from removal on the next room troll.
                    if (lastModified < rmsRoom.utcScheduleLastUpdated)
                    {
                        log(RMSDebugMessageType.Information, "(ADDA)::ROOM LAST TROLL TIME:" + rmsRoom.utcScheduleLastUpdated.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                        log(RMSDebugMessageType.Information, "(ADDA)::LAST MODIFIED APPT DOC TIME:" + lastModified.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                        log(RMSDebugMessageType.Information, " (ADDA)::Adjusting Room last troll to account for time drift.");
                        // Example: the room's last update is 10:00:05Z and the document was
                        // modified at 10:00:02Z. The time passed to UpdateRoomTrollTime is
                        // 10:00:01Z, one second before the document, so the document's modified
                        // time is strictly later than the room's.
                        this.pluginHost.UpdateRoomTrollTime(rmsRoom, lastModified.AddSeconds(-1));
                    }
                }
                else
                {
                    // Passes on the wrapper's own message; bResult stays false.
                    errorDescription = sourceServer.ErrorDescription;
                }
            }
            catch (Exception ex)
            {
                errorDescription = ex.Message;
                bResult = false;
            }
            finally
            {
                // Runs on every path once the session object exists, including the
                // failed-connection returns, so the private session is always destroyed.
                if (sourceServer != null)
                {
                    sourceServer.destroySession();
                    sourceServer = null;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Follows the same private-session pattern as AddPostedAppointment, but finds the document
        /// through the GUID stored in idSCHAppointmentID and has no duration check. On success only
        /// the subject copy (view mode) and the room troll-time adjustment reach the host.
        /// </summary>
        public bool ModifyAppointment(RoomSettings schRoomSettings, RMSRoom rmsRoom, IRMSAppointment rmsAppointment, bool bBypassConflictCheck)
        {
            LotusNotesAPI sourceServer = null;
            bool bResult = false;
            try
            {
                sourceServer = new LotusNotesAPI(this.pluginSettings.ServerAddress, this.pluginSettings.Password, "Resource.nsf");
                if (sourceServer == null)
                {
                    errorDescription = "Unable to create Note Session";
                    log(RMSDebugMessageType.Error, errorDescription);
                    return bResult;
                }

                bResult = (sourceServer.openSession("") && !String.IsNullOrEmpty(sourceServer.CommonUserName));
                if (!bResult)
                {
                    errorDescription = "could not connect to Lotus Notes: invalid password.";
                    log(RMSDebugMessageType.Error, errorDescription);
                    return bResult;
                }
                sourceServer.ResourceDatabasePath = pluginSettings.Mapping.ResourceDB;

                AppointmentShallow appt = new AppointmentShallow();
                appt.Subject = rmsAppointment.txtSubject;
                appt.StartTime = rmsAppointment.utcStartTime.ToLocalTime();
                appt.EndTime = rmsAppointment.utcEndTime.ToLocalTime();

                appt.BusyName = schRoomSettings.BusyName;
                appt.Site = schRoomSettings.Site;
                appt.IsResource = schRoomSettings.IsResource;
                // idSCHAppointmentID holds the GUID saved by AddPostedAppointment or
                // processNewModifiedAppointment.
                appt.GUID = rmsAppointment.idSCHAppointmentID;

                bResult = sourceServer.modifyPostedAppointment(pluginSettings.Mapping, ref appt, false);
                if (bResult)
                {
                    if (pluginSettings.Mapping.DocumentSelectionMethod == NotesMapping.DOCUMENT_SELECTION_METHOD_VIEW)
                    {
                        rmsAppointment.txtSCHAuxillary4 = rmsAppointment.txtSubject;
                    }
                    DateTime lastModified = appt.LastModified.ToUniversalTime();
                    //The Modified Document might have been touched before we get to it.  Lets adjust the room troll to prevent
                    //the document from removal on the next room troll.
                    if (lastModified < rmsRoom.utcScheduleLastUpdated)
                    {
                        log(RMSDebugMessageType.Information, "(MODA)::ROOM LAST TROLL TIME:" + rmsRoom.utcScheduleLastUpdated.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                        log(RMSDebugMessageType.Information, "(MODA)::LAST MODIFIED APPT DOC TIME:" + lastModified.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                        log(RMSDebugMessageType.Information, " (MODA)::Adjusting Room last troll to account for time drift.");
                        // Uses the same one-second rule as AddPostedAppointment: the room time is
                        // set one second before the document's modified time.
                        this.pluginHost.UpdateRoomTrollTime(rmsRoom, lastModified.AddSeconds(-1));
                    }
                }
                else
                {
                    this.errorDescription = sourceServer.ErrorDescription;
                }
            }
            catch (Exception ex)
            {
                errorDescription = ex.Message;
                log(RMSDebugMessageType.Information, " Exception happened in ModifyAppointment():" + errorDescription);
                bResult = false;
            }
            finally
            {
                if (sourceServer != null)
                {
                    sourceServer.destroySession();
                    sourceServer = null;
                }
            }
            return bResult;
        }


        /// <summary>
        /// Mirrors one grouped list of back-end documents into the host for a room. Each entry's
        /// UTC creation and modification times are compared with the room's utcScheduleLastUpdated.
        /// A document created after that time becomes a new host booking. A document modified after
        /// it updates the existing booking, or a fresh one if the host has none with that GUID.
        /// Returns false for a null or empty list or on an exception; ProcessAppointments does not
        /// read the result, so failures show only in errorDescription and the log.
        /// </summary>
        private bool processNewModifiedAppointment(AppointmentShallows apptList, IRMSRoom rmsRoom, bool extendedDebug = false)
        {
            try
            {
                if (apptList == null || apptList.Count == 0)
                {
                    return false;
                }
                for (int i = 0; i < apptList.Count; i++)
                {
                    RMSAppointment rmsAppointment = null;
                    AppointmentShallow appt = apptList[i];

                    DateTime apptCreation = appt.CreationTime.ToUniversalTime();
                    DateTime apptLastModified = appt.LastModified.ToUniversalTime();

                    // Example: the room was last updated at 09:00Z. A document created at 09:30Z
                    // counts as new; one created at 08:00Z and modified at 09:15Z counts as
                    // modified.
                    if (apptCreation > rmsRoom.utcScheduleLastUpdated)
                    {
                        //brand new appointment
                        rmsAppointment = (RMSAppointment)pluginHost.CreateAppointment();
                    }
                    else if (apptLastModified > rmsRoom.utcScheduleLastUpdated)
                    {
                        //modified appointment

                        rmsAppointment = (RMSAppointment)pluginHost.GetAppointment(appt.GUID, rmsRoom.idRoomID);
                        // A fallback booking created here is still saved through ModifyAppointment
                        // below, because that choice repeats the time test rather than checking
                        // this lookup.
                        if (rmsAppointment == null)
                        {
                            rmsAppointment = (RMSAppointment)pluginHost.CreateAppointment();
                        }
                    }

                    rmsAppointment.idSCHAppointmentID = appt.GUID;
                    rmsAppointment.idRoomID = rmsRoom.idRoomID;
                    rmsAppointment.utcStartTime = appt.StartTime.ToUniversalTime();
                    rmsAppointment.utcEndTime = appt.EndTime.ToUniversalTime();
                    // utcCreated and dtRecurringEndTime take the list-wide recurrence window, so
                    // every instance in one list gets the same two values.
                    rmsAppointment.utcCreated = apptList.UtcRecurStartTime;
                    rmsAppointment.dtRecurringEndTime = apptList.UtcRecurEndTime;

                    if (extendedDebug)
                    {
                        log(RMSDebugMessageType.Information, "rmsAppointment.utcStartTime =" + rmsAppointment.utcStartTime.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                        log(RMSDebugMessageType.Information, "rmsAppointment.utcEndTime =" + rmsAppointment.utcEndTime.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                        log(RMSDebugMessageType.Information, "rmsAppointment.utcRecurStart =" + rmsAppointment.utcCreated.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                        log(RMSDebugMessageType.Information, "rmsAppointment.utcRecurEnd =" + rmsAppointment.dtRecurringEndTime.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                        log(RMSDebugMessageType.Information, "rmsAppointment.dtStartTime(local) =" + rmsAppointment.dtStartTime);
                        log(RMSDebugMessageType.Information, "rmsAppointment.dtEndTime(local) =" + rmsAppointment.dtEndTime);
                    }
                    // Each added or updated booking is stamped with the room's current pass time.
                    rmsAppointment.utcModified = apptLastModified;
                    rmsAppointment.utcLastTroll = rmsRoom.utcCurrentTroll;

                    // Duration comes from the local times before conversion, truncated to whole
                    // minutes, so 44.9 minutes becomes 44.
                    TimeSpan timeSpan = appt.EndTime - appt.StartTime;
                    rmsAppointment.nDuration = (int)timeSpan.TotalMinutes;
                    rmsAppointment.bAllDay = false;
                    rmsAppointment.bManuallyEntered = false;

                    rmsAppointment.txtLocation = appt.Location;
                    rmsAppointment.txtSubject = appt.Subject;
                    rmsAppointment.memDetails = appt.Details;
                    rmsAppointment.txtSCHAuxillary4 = appt.Subject;
                    rmsAppointment.memSCHAuxillary1 = appt.Details;
                    rmsAppointment.txtOrganizerName = appt.Organizer;
                    rmsAppointment.txtOrganizerAddress = appt.OrganizerInternetAddress;
                    // Joins attendees with "; " and adds no separator after the last one. Example:
                    // A, B, C becomes "A; B; C". It replaces any list the booking held before.
                    rmsAppointment.memAttending = "";
                    // The null test sits in the loop condition, so a null Attendees list leaves
                    // memAttending as the empty string.
                    for (int j = 0; appt.Attendees != null && j < appt.Attendees.Count; j++)
                    {
                        rmsAppointment.memAttending += appt.Attendees[j] + (j != appt.Attendees.Count - 1 ? "; " : "");
                    }

                    // The GUID is stored in txtSCHAuxillary1 and also in idSCHAppointmentID above.
                    rmsAppointment.txtSCHAuxillary1 = appt.GUID;
                    rmsAppointment.txtSCHAuxillary2 = appt.OrganizerAddress;
                    rmsAppointment.txtSCHAuxillary3 = appt.AppointmentID;

                    //Recurring Appointments
                    if (appt.RepeatInstanceDates == null || appt.RepeatInstanceDates.Count == 0)
                    {
                        // nSCHAuxillary2 holds the number of instance dates: five repeat dates
                        // give 5 with bRecurring true, and none give 0 with false.
                        rmsAppointment.nSCHAuxillary2 = 0;
                        rmsAppointment.bRecurring = false;
                    }
                    else
                    {
                        rmsAppointment.nSCHAuxillary2 = appt.RepeatInstanceDates.Count;
                        rmsAppointment.bRecurring = true;
                    }
                    

                    //the first recurring appt in the list only has the txtSCHAuxillary1 ,the recurring appts
                    //don't have the information.  They are required for the other appt fields.
                    if (i == apptList.Count - 1 || rmsAppointment.bRecurring == false)
                    {
                        // With a three-entry list of recurring instances, only the entry at index
                        // 2 gets the flag; a non-recurring entry gets it wherever it sits.
                        rmsAppointment.bOutdoorActivity = true;
                    }

                    if (apptCreation > rmsRoom.utcScheduleLastUpdated)
                    {
                        //brand new appointment
                        pluginHost.AddAppointment(rmsAppointment);
                    }
                    else if (apptLastModified > rmsRoom.utcScheduleLastUpdated)
                    {
                        // The trailing 9 is the extended debug level passed through to DebugPost.
                        log(RMSDebugMessageType.Information, string.Format("(TROL)::Appointment {0} has changed.  Updating.", rmsAppointment.idSCHAppointmentID), 9);
                        pluginHost.ModifyAppointment(rmsAppointment);
                    }
                }
            }
            catch (Exception ex)
            {
                errorDescription = "Exception in processNewModifiedAppointment() " + ex.Message;
                log(RMSDebugMessageType.Error, errorDescription);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Drops the message when no host is set; the three-argument overload below does the same.
        /// </summary>
        public void log(RMSDebugMessageType MessageType, string Message)
        {
            if (this.pluginHost != null)
            {
                pluginHost.DebugPost(MessageType, Message);
            }
        }
        /// <summary>
        /// Forwards the extended level to DebugPost; callers in this class pass 1 or 9.
        /// </summary>
        public void log(RMSDebugMessageType MessageType, string Message, int extendedLevel)
        {
            if (this.pluginHost != null)
            {
                pluginHost.DebugPost(MessageType, Message, extendedLevel);
            }
        }


        /// <summary>
        /// Asks a COM object created from its ProgID for the room's host bookings in the window.
        /// Each item's txtSCHAuxillary1, where the GUID was stored, is appended to appointmentIDs.
        /// Items are fetched by index from 1 up to the count that GetAppointments returns. An
        /// exception goes back to the caller after the finally block releases the COM object.
        /// </summary>
        private void getAppointmentIDsByRoom(DateTime startDate, DateTime endDate, int roomID, ref List<string> appointmentIDs)
        {
            log(RMSDebugMessageType.Information, string.Format("(TROL)::getAppointmentIDsByRoom {0} from RMS Server", roomID), 9);
            
            object interfaceObject = null;
            try
            {
                // Passing true makes GetTypeFromProgID throw when the ProgID is not registered,
                // instead of returning null.
                Type comType = Type.GetTypeFromProgID("RMSApptInterface.RMSAppointmentMgr", true);
                interfaceObject = Activator.CreateInstance(comType);
                CLateBinding cLateBinding = new CLateBinding(interfaceObject);
                object[] args = new object[] { startDate, endDate, roomID, false, false };
                object returnValue = cLateBinding.GetMethod("GetAppointments", args);

                int appts = Convert.ToInt32(returnValue);
                for (int i = 1; i <= appts; i++)
                {
                    object appt = cLateBinding.GetMethod("Item", i);
                    object idSCHAppointmentID = this.getPropertyFromObject(appt, "txtSCHAuxillary1");
                    //so the appt is there.  Pull out any and all modifications from the RMS server.
                    appointmentIDs.Add(idSCHAppointmentID.ToString());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Releases only what was created, and only when it really is a COM object.
                if (interfaceObject != null && System.Runtime.InteropServices.Marshal.IsComObject(interfaceObject))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(interfaceObject);
                }
            }
        }

        /// <summary>
        /// Reads a property by name at run time with InvokeMember and GetProperty, which also works
        /// on late-bound COM objects; an unknown name throws.
        /// </summary>
        private object getPropertyFromObject(object targetObject, string propertyName)
        {
            System.Type targetType = targetObject.GetType();
            object propertyValue = targetType.InvokeMember(
                propertyName, System.Reflection.BindingFlags.GetProperty, null, targetObject, null);
            return propertyValue;
        }

        /// <summary>
        /// Runs one sync pass for a room on the shared Login session. It builds a NotesItemInfo
        /// query window and gathers new and changed documents by the formula or view method the
        /// mapping names. Each group is mirrored into the host, then host bookings are removed for
        /// documents the back end reports deleted. A pending abort returns true at once without
        /// syncing; a missing session returns false.
        /// </summary>
        public bool ProcessAppointments(RoomSettings roomSettings, RMSRoom rmsRoom)
        {
            bool bResult = false;
            try
            {
                if (this.pluginHost.Abort)
                {
                    log(RMSDebugMessageType.Information, "(TROL)::ABORTING 'ProcessAppointments'", 1);
                    return true;
                }
                if (notesServer == null)
                {
                    return false;
                }
                
                NotesItemInfo noteItemInfo = new NotesItemInfo("");
                
                log(RMSDebugMessageType.Information, "(TROL)::Room LastTroll(utc)=" + rmsRoom.utcScheduleLastUpdated.ToString("yyyy-MM-ddTHH:mm:ssZ") + " (local)=" + rmsRoom.utcScheduleLastUpdated.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss"));

                // Example: a last update at 12:00Z gives a window start of 12:00Z the day before,
                // converted to local time for the query.
                var utcTempStart = rmsRoom.utcScheduleLastUpdated;
                //Search for all documents modified between 1 day before RMS last updated. The Lotus Notes date formula is a little flaky so search a big range
                utcTempStart =utcTempStart.AddDays(-1);
                noteItemInfo.SyncStart = utcTempStart.ToLocalTime();

                //Search for all documents up to 2 years from now. The Lotus Notes date formula is a little flaky so search a big range
                DateTime utcTempEnd =DateTime.UtcNow.AddYears(2);
                noteItemInfo.SyncEnd = utcTempEnd.ToLocalTime();

                // Unlike SyncStart, LastModified carries no one-day margin; it is the room's exact
                // last update in local time.
                noteItemInfo.LastModified = rmsRoom.utcScheduleLastUpdated.ToLocalTime();
                noteItemInfo.IsResource = roomSettings.IsResource;
                noteItemInfo.BusyName = roomSettings.BusyName;
                noteItemInfo.Site = roomSettings.Site;
                noteItemInfo.Name = roomSettings.ResourceName;
                noteItemInfo.Title = roomSettings.DatabaseTitle;
                noteItemInfo.Path = roomSettings.DatabasePath; 
                noteItemInfo.Trolled = rmsRoom.bTrolled;


                // dictInvites maps a key to a grouped document list. Both fetch methods fill it,
                // and the view path passes it again to getDeletedAppointmentsForRoom.
                Dictionary<string, AppointmentShallows> dictInvites = new Dictionary<string, AppointmentShallows>();
                Dictionary<string, string> dictMeetings = new Dictionary<string, string>();
                int nCountInvite = 0;
                List<string> notesCanceledAppointmentIDs = new List<string>();
                bool bSupportDeletedView = false;
                if (this.pluginSettings.Mapping.DocumentSelectionMethod == NotesMapping.DOCUMENT_SELECTION_METHOD_FORMULA)
                {
                    // The formula path also returns an invite count and whether a
                    // deleted-reservations view exists; together these decide how deletions are
                    // found below.
                    bResult = notesServer.processAppointmentsByFormula(pluginSettings.Mapping, ref noteItemInfo, ref dictInvites, out nCountInvite, ref bSupportDeletedView, ref notesCanceledAppointmentIDs, false);
                }
                else // Mapping.DocumentSelectionMethod == NotesMapping.DOCUMENT_SELECTION_METHOD_VIEW
                {
                    bResult = notesServer.processAppointmentsByView(pluginSettings.Mapping, ref noteItemInfo, ref dictInvites, ref dictMeetings, false);
                }

                if (bResult)
                {
                    if (dictInvites != null && dictInvites.Count > 0)
                    {
                        // Each group is mirrored separately, so recurrence windows and the
                        // last-entry rule in processNewModifiedAppointment apply per group.
                        foreach (KeyValuePair<string, AppointmentShallows> kv in dictInvites)
                        {
                            AppointmentShallows apptList = kv.Value;
                            if (apptList != null)
                            {
                                //we need to take the value and add them.
                                processNewModifiedAppointment(apptList, rmsRoom);
                            }
                        }
                    }

                    if (bResult)
                    {
                        if (this.pluginSettings.Mapping.DocumentSelectionMethod == NotesMapping.DOCUMENT_SELECTION_METHOD_FORMULA)
                        {
                            //the list of noteIDs to look up here are any appts that the deleted reservations view returned.  If there is no such view,
                            //look for any appts that are no longer in the list but in RMS.
                            //all other appointments will be removed before this point.
                            if (bSupportDeletedView && notesCanceledAppointmentIDs != null && notesCanceledAppointmentIDs.Count > 0)
                            {
                                foreach (string notesCanceledApptID in notesCanceledAppointmentIDs)
                                {
                                    log(RMSDebugMessageType.Information, string.Format("(TROL)::Appointment {0} was deleted from Lotus Notes.  Deleting.", notesCanceledApptID), 9);
                                    // Deletion is scoped to this room by passing rmsRoom.idRoomID
                                    // with the back-end id.
                                    pluginHost.DeleteAppointment(notesCanceledApptID, rmsRoom.idRoomID);
                                }
                            }
                            else if (!bSupportDeletedView)
                            {
                                //return the appts from RMS known to this Room from the above start date, up to the count of invites.
                                //we have already processed all new or modified from the lotus document.  remaining 
                                int nRmsAppointments = pluginHost.AppointmentCount(rmsRoom.idRoomID, utcTempStart, null);
                                // Reconciliation runs only when the host holds more bookings for
                                // the room since utcTempStart than invites were counted. For
                                // example, 12 host bookings against 10 invites triggers it, while
                                // 10 or fewer skip it.
                                if (nRmsAppointments > 0 && nRmsAppointments > nCountInvite)
                                {
                                    List<string> appts = new List<string>();
                                    // The collected GUIDs go to
                                    // getDeletedAppointmentListforFormula, which fills
                                    // notesCanceledAppointmentIDs with the ones to remove. The
                                    // call is skipped when the GUID count already equals the
                                    // invite count.
                                    this.getAppointmentIDsByRoom(utcTempStart, utcTempEnd, rmsRoom.idRoomID, ref appts);
                                    if (appts != null && appts.Count > 0 && appts.Count != nCountInvite)
                                    {

                                        bResult = notesServer.getDeletedAppointmentListforFormula(ref appts, ref notesCanceledAppointmentIDs, false);

                                        if (bResult && notesCanceledAppointmentIDs != null && notesCanceledAppointmentIDs.Count > 0)
                                        {
                                            foreach (string notesCanceledApptID in notesCanceledAppointmentIDs)
                                            {
                                                log(RMSDebugMessageType.Information, string.Format("(TROL)::Appointment {0} was deleted from Lotus Notes.  Deleting.", notesCanceledApptID), 9);
                                                pluginHost.DeleteAppointment(notesCanceledApptID, rmsRoom.idRoomID);
                                            }
                                        }
                                        else if (!bResult)
                                        {
                                            // Only a failed lookup sets the error; a successful
                                            // lookup that finds nothing deleted leaves bResult
                                            // true.
                                            this.errorDescription = notesServer.ErrorDescription;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            //Method == ByView
                            List<string> appts = new List<string>();
                            
                            // In view mode, deletions come from the deleted reservations view; a
                            // booking that processAppointmentsByView just handled (dictInvites, from
                            // that same call) is not deleted.
                            bResult = notesServer.getDeletedAppointmentsForRoom(pluginSettings.Mapping, ref noteItemInfo, ref appts, ref dictInvites);
                            // Each returned id is deleted from the host for this room; a failed
                            // lookup leaves bResult false and deletes nothing.
                            if (bResult && appts != null && appts.Count > 0)
                            {
                                foreach (string apptId in appts)
                                {
                                    log(RMSDebugMessageType.Information, string.Format("(TROL)::Appointment {0} was deleted from Lotus Notes.  Deleting from RMS.", apptId), 9);
                                    pluginHost.DeleteAppointment(apptId, rmsRoom.idRoomID);
                                }
                            }
                        }
                    }
                }
                else
                {
                    this.errorDescription = notesServer.ErrorDescription;
                }
            }
            catch (Exception ex)
            {
                errorDescription = ex.Message;
                log(RMSDebugMessageType.Error, "Exception in ProcessAppointments:" + errorDescription);
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Mails the booking's organizer through the shared session. It requires
        /// txtOrganizerAddress and rejects the case where the organizer name equals that address.
        /// MailInfo carries both the internet address and the back-end address stored in
        /// txtSCHAuxillary2 at import. Any failure leaves its reason in errorDescription.
        /// </summary>
        public bool SendNotification(RMSAppointment appointment, RMSNotification notification)
        {
            bool bResult = false;
            try
            {
                if (this.notesServer == null)
                {
                    return bResult;
                }
                if (string.IsNullOrEmpty(appointment.txtOrganizerAddress))
                {
                    errorDescription = "An address is required to send an email.";
                    return bResult;
                }
                // Example: a name and address with the same text fail here, while an empty name
                // skips this check.
                if (!String.IsNullOrEmpty(appointment.txtOrganizerName) && !String.IsNullOrEmpty(appointment.txtOrganizerAddress) 
                    && appointment.txtOrganizerName == appointment.txtOrganizerAddress)
                {
                    errorDescription = "Invalid organizer's internet address.";
                    bResult = false;
                    return bResult;
                }
                
                MailInfo mailInfo = new MailInfo();
                mailInfo.OrganizerInternetAddress = appointment.txtOrganizerAddress;
                mailInfo.OrganizerAddress = appointment.txtSCHAuxillary2;
                mailInfo.Details = notification.MessageLong;
                mailInfo.Subject = notification.Subject;

                // The subject and long message come from the host notification, not from the
                // booking.
                bResult = notesServer.sendNotification(mailInfo);
                if (!bResult)
                {
                    errorDescription = notesServer.ErrorDescription;
                    return bResult;
                }
            }
            catch (Exception ex)
            {
                errorDescription = "Exception in sendNotification:" + ex.Message;
                log(RMSDebugMessageType.Error, errorDescription);
                bResult = false;
            }
            return bResult;
        }


    }
}
