/*
 * Adapts the host's scheduling plugin interface to a separate SCHImplementation object that does
 * the scheduling work. The host passes a host object to Initialize, which wraps it in pluginHost,
 * loads the global settings into pluginSettings and builds schImplementation from both. Register,
 * trolling, appointment processing and appointment edits then delegate to that implementation.
 * BeginTrollingProcess, AddPostedAppointment and ModifyAppointment first check a daily blackout
 * window built from the settings. Failures are mostly reported by storing text in errorDescription
 * and returning false rather than throwing, so a call made before Initialize hits a null field and
 * comes back as false with the exception message.
 */
using System;
using System.Diagnostics;
using System.IO;
using AMX.RMS.Plugin;
using AMX.RMS.Plugin.Scheduling;
using AMX.RMS.Plugin.Scheduling.Forms;
using CPluginTools;
using System.Windows.Forms;

namespace SyviVan
{
    /// <summary>
    /// Makes the class visible to COM, so a COM client can create it and call it through the
    /// ISCHPlugin interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class SCHPlugin : ISCHPlugin
    {
        /// <summary>
        /// Returned as is by VersionDate; unlike Version, it is not read from assembly attributes.
        /// </summary>
        private const String PLUGIN_VERSION_DATE = "08-19-2013";
        private const String PLUGIN_COMMENTS = "Support Email: support@example.com";
        /// <summary>
        /// These two flags tell the host that a global configuration dialog exists and must be
        /// used. DisplayGlobalConfig is the method that shows it.
        /// </summary>
        private const Boolean PLUGIN_GLOBAL_CONFIGURATION_SUPPORTED = true;
        private const Boolean PLUGIN_GLOBAL_CONFIGURATION_REQUIRED = true;
        /// <summary>
        /// Both notification flags are false, yet ProcessAppointmentNotification still handles any
        /// notification the host sends.
        /// </summary>
        private const Boolean PLUGIN_APPOINTMENT_NOTIFICATIONS_SUPPORTED = false;
        private const Boolean PLUGIN_ALLOW_SERVER_TO_AUTO_HANDLE_APPOINTMENT_NOTIFICATIONS = false;

        #region - Fields -
        /// <summary>
        /// Replaced with a new object by each LoadPluginGlobalSettings call, once in Initialize and
        /// again after the global config dialog closes. Later per-call RoomSettings objects are
        /// built from whatever object this field holds at that moment.
        /// </summary>
        private PluginSettings pluginSettings;
        /// <summary>
        /// Wrapper around the host object, set in Initialize and set to null in Terminate. The log
        /// methods test it for null; other uses do not.
        /// </summary>
        private RMSPluginHost pluginHost;
        /// <summary>
        /// Created only in Initialize. Until then, calls on it throw NullReferenceException, which
        /// the surrounding catch blocks turn into a false result with the exception message.
        /// </summary>
        private SCHImplementation schImplementation;
        #endregion

        #region ISCHPlugin Members

        #region Implementation of IRMSPlugin
        /// <summary>
        /// Name and DLLName both return the assembly title, so the two always report the same text.
        /// </summary>
        public string Name
        {
            get { return AssemblyAccess.AssemblyTitle; }
        }

        public string DisplayName
        {
            get { return AssemblyAccess.AssemblyProduct; }
        }

        public string Version
        {
            get { return AssemblyAccess.AssemblyVersion; }
        }

        public String VersionDate
        {
            get { return PLUGIN_VERSION_DATE; }
        }

        public string CompanyName
        {
            get { return AssemblyAccess.AssemblyCompany; }
        }

        /// <summary>
        /// Holds the text of the most recent failure. Successful calls do not clear it, so it can
        /// keep an older message. The blackout paths set it to an empty string.
        /// </summary>
        private String errorDescription = "";
        public string ErrorDescription
        {
            get { return errorDescription; }
        }

        public string Description
        {
            get { return AssemblyAccess.AssemblyDescription; }
        }

        public string DLLName
        {
            get { return AssemblyAccess.AssemblyTitle; }
        }

        public string LegalTrademarks
        {
            get { return AssemblyAccess.AssemblyTrademark; }
        }

        public string LegalCopyright
        {
            get { return AssemblyAccess.AssemblyCopyright; }
        }

        /// <summary>
        /// Reports the current app domain's base directory, not a path derived from this assembly's
        /// own location.
        /// </summary>
        public string Path
        {
            get { return System.AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// The app domain's integer Id, widened to long for the interface.
        /// </summary>
        public long Instance
        {
            get { return System.AppDomain.CurrentDomain.Id; }
        }

        /// <summary>
        /// Any exception from the host, including pluginHost being null before Initialize, yields
        /// "Unknown" and records the full exception text.
        /// </summary>
        public string Owner
        {
            // Reading pluginHost.Owner on a null pluginHost throws NullReferenceException, which
            // is how the case before Initialize reaches the catch below.
            get
            {
                try
                {
                    return pluginHost.Owner;
                }
                catch (System.Exception ex)
                {
                    errorDescription = ex.ToString();
                    return "Unknown";
                }
            }
        }

        public string Comments
        {
            get { return SCHPlugin.PLUGIN_COMMENTS; }
        }

        /// <summary>
        /// A fixed marker string returned in place of a help file path.
        /// </summary>
        public string HelpFile
        {
            get { return "deprecated"; }
        }

        public bool GlobalConfigSupported
        {
            get { return SCHPlugin.PLUGIN_GLOBAL_CONFIGURATION_SUPPORTED; }
        }

        public string ASPRoomConfigPage
        {
            // An empty string tells the host there is no web page for per-room configuration.
            get { return string.Empty; }
        }

        public bool GlobalConfigRequired
        {
            get { return SCHPlugin.PLUGIN_GLOBAL_CONFIGURATION_REQUIRED; }
        }
        #endregion

        #region Implementation of ISCHPlugin
        public bool ApptNotificationsSupported
        {
            get { return SCHPlugin.PLUGIN_APPOINTMENT_NOTIFICATIONS_SUPPORTED; }
        }

        public bool AutoHandleApptNotifications
        {
            get { return SCHPlugin.PLUGIN_ALLOW_SERVER_TO_AUTO_HANDLE_APPOINTMENT_NOTIFICATIONS; }
        }
        #endregion

        #region - Methods -
        /// <summary>
        /// The order matters. The host wrapper must exist before LoadPluginGlobalSettings, which
        /// needs it for logging and for reading settings, and both must exist before the
        /// implementation is constructed with them. An exception from any step, including the one
        /// LoadPluginGlobalSettings rethrows, ends here with only its message kept.
        /// </summary>
        public bool Initialize(ref object oPluginHost)
        {
            //  get a pluginHost object
            try
            {
                // On a first Initialize, pluginHost is still null at this point, so this message
                // is dropped by log. It reaches the host only on a repeated Initialize, through
                // the previous wrapper.
                log(RMSDebugMessageType.MESSAGE_INFORMATION, "Entering Initialize()");
                pluginHost = new RMSPluginHost(oPluginHost);
                // The null check runs after the wrapper is built, and a constructor result is
                // never null, so in practice only a null oPluginHost fails here.
                if (oPluginHost == null || pluginHost == null)
                {
                    errorDescription = "Initializing SCH Plugin: Failed, pluginHost is null";
                    return false;
                }

                // get plugin global settings
                LoadPluginGlobalSettings();
                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(INIT) Initializing SCH Plugin: " + this.Name);

                //  Create the the implementation object
                //  The implementation is the meat and potatoes and is kept out
                //  for better separation of concerns
                schImplementation = new SCHImplementation(this.pluginHost, this.pluginSettings);

                return true;
            }
            catch (System.Exception ex)  // get last caught exception for the error description
            {
                errorDescription = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Success comes only from the implementation's Register result. On failure, the
        /// implementation's error text is copied into errorDescription before it is logged.
        /// </summary>
        public bool Register()
        {
            //  let the implementation object do the real work
            try
            {
                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(REG) Registering SCH Plugin: " + this.Name);
                if (schImplementation.Register())
                {
                    return true;
                }
                errorDescription = schImplementation.ErrorDescription;
                log(RMSDebugMessageType.MESSAGE_ERROR, "(INIT) Registering SCH Plugin: Failed: " +
                                                       schImplementation.ErrorDescription);
                return false;
            }
            catch (System.Exception ex)
            {
                errorDescription = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the implementation's Registered value. Before Initialize, reading it throws, and
        /// the result is false.
        /// </summary>
        public bool Registered()
        {
            try
            {
                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(REGS) Registered SCH Plugin: " + this.Name);
                return schImplementation.Registered;
            }
            catch (System.Exception ex)
            {
                errorDescription = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Only logs and reports success. Neither the implementation nor the settings take part in
        /// unregistering.
        /// </summary>
        public bool Unregister()
        {
            try
            {
                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(UREG) Unregistered SCH Plugin: " + this.Name);

                return true;
            }
            catch (System.Exception ex)
            {
                errorDescription = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Only logs and drops the host wrapper. schImplementation and pluginSettings keep their
        /// objects.
        /// </summary>
        public void Terminate()
        {
            //  Release pluginHost
            //  and plugin...
            try
            {
                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(TERM) Terminating SCH Plugin: " + this.Name);

                // Returning from inside the try still runs the finally block, so pluginHost is
                // cleared on this path too.
                return;
            }
            catch (System.Exception ex)
            {
                errorDescription = ex.Message;
            }
            finally
            {
                // pluginHost is cleared even on exception, so later log calls do nothing.
                pluginHost = null;
            }
        }

        /// <summary>
        /// Shows a modal dialog given this plugin instance. An exception is recorded in
        /// errorDescription and is not passed on to the host.
        /// </summary>
        public void About()
        {
            //  Show an "about" dialog

            try
            {
                AboutPluginForm aboutform = new AboutPluginForm(this);
                aboutform.ShowDialog();

                return;
            }
            catch (System.Exception ex)
            {
                errorDescription = ex.Message;
            }
        }

        /// <summary>
        /// The dialog gets the host wrapper and this plugin. After it closes, the settings are
        /// reloaded whatever the user did. If the reload throws, this method returns false with
        /// that message.
        /// </summary>
        public bool DisplayGlobalConfig()
        {
            //  Launch a global config dialog
            try
            {
                //  Launch the global config dialog
                GlobalConfigurationDialog dlg = new GlobalConfigurationDialog(pluginHost, this);
                dlg.ShowDialog();

                //  Reload plugin global settings just in case they changed
                LoadPluginGlobalSettings();

                return true;
            }
            catch (System.Exception ex)
            {
                errorDescription = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Per-room configuration UI is not provided; always reports success.
        /// </summary>
        public bool DisplayRoomConfigUI(ref object oRoom)
        {
            try
            {
                return true;
            }
            catch (System.Exception ex)
            {
                errorDescription = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Runs in this order: blackout check, then implementation Login, then BeginTroll. Only
        /// when all of them pass does it return true.
        /// </summary>
        public bool BeginTrollingProcess()
        {
            DateTime dt1;
            DateTime dt2;

            try
            {
                // Both window ends are built before BlackoutEnabled is tested, so pluginSettings
                // must be loaded even when blackout is off. A null pluginSettings throws here and
                // the method returns false. DateTime.Now is read again for each date part and for
                // each comparison.
                dt1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, pluginSettings.BlackoutStartTime.Hour, pluginSettings.BlackoutStartTime.Minute, pluginSettings.BlackoutStartTime.Second);
                dt2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, pluginSettings.BlackoutEndTime.Hour, pluginSettings.BlackoutEndTime.Minute, pluginSettings.BlackoutEndTime.Second);

                if (pluginSettings.BlackoutEnabled)
                {
                    // The blackout window is rebuilt from today's date and only the time of day of
                    // the configured start and end, so the dates in the settings are ignored. When
                    // start is before end the window lies inside one day, e.g. 01:00 to 03:00
                    // blocks 02:30 but not 04:00; both ends are inclusive.
                    if (dt1 < dt2)
                    {
                        if ((DateTime.Now >= dt1) && (DateTime.Now <= dt2))
                        {
                            log(RMSDebugMessageType.MESSAGE_INFORMATION, "(BLAK) Blackout Period is effect, unable to troll");
                            // Blackout is reported as a failure with an empty error description,
                            // so the host sees false without an error text.
                            errorDescription = "";
                            return false;
                        }

                    }
                    else
                        if (dt1 > dt2)
                        {
                            // When start is later than end, the window wraps past midnight. With
                            // 22:00 to 06:00, 23:00 passes the first test and 05:00 passes the
                            // second, so both are blocked, while 12:00 passes neither and trolling
                            // goes ahead. If start equals end, neither branch runs and there is no
                            // blackout.
                            if ((DateTime.Now >= dt1) || (DateTime.Now <= dt2))
                            {
                                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(BLAK) Blackout Period is effect, unable to troll");
                                errorDescription = "";
                                return false;
                            }

                        }
                }
                    
                // Login happens here and is paired with Logoff in EndTrollingProcess, which logs off
                // whether EndTroll succeeds or not.
                if (schImplementation.Login())
                {
                    // This is logged only after Login has succeeded. A failed BeginTroll still
                    // returns false with the implementation's error text.
                    log(RMSDebugMessageType.MESSAGE_INFORMATION, "(TROL) Begin Trolling: " + this.Name);
                    if (schImplementation.BeginTroll())
                    {

                        return true;
                    }
                    errorDescription = schImplementation.ErrorDescription;
                    log(RMSDebugMessageType.MESSAGE_ERROR, "(TROL) Begin Trolling Failed: " + errorDescription);
                    return false;
                }
                // Reached when Login returns false. The implementation's error text becomes
                // errorDescription.
                errorDescription = schImplementation.ErrorDescription;
                log(RMSDebugMessageType.MESSAGE_ERROR,
                    "(TROL) Begin Trolling Failed:  Logon() Failed:" + errorDescription);
                return false;
            }
            catch (System.Exception ex)
            {
                errorDescription = ex.Message;
                log(RMSDebugMessageType.MESSAGE_ERROR, "Exception in BeginTrollingProcess() " + errorDescription);
                return false;
            }
        }

        /// <summary>
        /// The log call sits outside the try. This is harmless because log only checks pluginHost
        /// for null and then posts.
        /// </summary>
        public bool EndTrollingProcess()
        {
            log(RMSDebugMessageType.MESSAGE_INFORMATION, "(TROL) End Trolling");
            try
            {
                // Logoff is attempted only after a successful EndTroll on this branch. Both must
                // succeed for a true result.
                if (schImplementation.EndTroll())
                {
                    if (schImplementation.Logoff())
                    {
                        return true;
                    }
                    else
                    {
                        errorDescription = schImplementation.ErrorDescription;
                        log(RMSDebugMessageType.MESSAGE_ERROR, "(TROL) End Trolling: Logoff() Failed, " + errorDescription);
                        return false;
                    }

                }
                else
                {
                    errorDescription = schImplementation.ErrorDescription;
                    log(RMSDebugMessageType.MESSAGE_ERROR, "(TROL) End Trolling: EndTroll() Failed, " + errorDescription);
                    // Logoff is still called after EndTroll fails, but its result is ignored, so
                    // errorDescription keeps the EndTroll error and the method returns false.
                    schImplementation.Logoff();
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                errorDescription = ex.Message;
                log(RMSDebugMessageType.MESSAGE_ERROR, "Exception in EndTrollingProcess() " + errorDescription);
                return false;
            }
        }

        /// <summary>
        /// ret starts as false, so an exception or an unconfigured room both return false. The
        /// finally block logs completion on every path, including exceptions.
        /// </summary>
        public bool ProcessAppointments(ref object oRoom)
        {
            bool ret = false;
            try
            {
                // Wraps the host's room object, giving typed access to its id and name for logging
                // and for RoomSettings.
                RMSRoom RMSroom = new RMSRoom(oRoom);
                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(TROL) ProcessAppointments for profileId:" + RMSroom.idRoomID + "-" + RMSroom.RoomName);

                // Room settings are loaded fresh on every call, so per-room configuration changes
                // take effect on the next troll without a restart.
                RoomSettings schRoomSettings = new RoomSettings(ref pluginHost, ref RMSroom, ref  pluginSettings);
                schRoomSettings.LoadSettings();

                // An unconfigured room returns false with an error description but is logged only
                // as information.
                if (!schRoomSettings.Configured)
                {
                    ret = false;
                    errorDescription = "This room has not been configured for the scheduling interface.";
                    log(RMSDebugMessageType.MESSAGE_INFORMATION, "(TROL) ROOM NOT CONFIGURED ");
                }
                else
                {
                    // Only a configured room reaches the implementation, which receives both the
                    // loaded room settings and the wrapped room.
                    if (schImplementation.ProcessAppointments(schRoomSettings, RMSroom))
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                        errorDescription = this.schImplementation.ErrorDescription;
                        log(RMSDebugMessageType.MESSAGE_ERROR, "(TROL) Process Appointments failed " + errorDescription);
                    }
                }
            }
            catch (System.Exception ex)
            {
                errorDescription = ex.Message;
                log(RMSDebugMessageType.MESSAGE_ERROR, "Exception in ProcessAppointments() " + errorDescription);
            }
            finally
            {
                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(TROL) Finished Room Troll.");
            }

            // Returned after the finally block has run, so the completion log line always comes
            // before the host sees the result.
            return ret;
        }

        // ProcessAppointmentNotification
        public bool ProcessAppointmentNotification(ref object oAppointment, ref object oNotifyMsg)
        {
            // The result is chosen by pluginSettings.NotificationMethod. With NONE, nothing is
            // sent and false is returned. With SMTP and a non-empty organizer address, the host's
            // SendEmail is used. Any other method, and SMTP with an empty organizer address, go to
            // the implementation's SendNotification.
            log(RMSDebugMessageType.MESSAGE_INFORMATION, "(NOTF) Entering ProcessAppointmentNotification()");
            bool ret = false;
            try
            {
                RMSAppointment RMSappt = new RMSAppointment(oAppointment);
                RMSNotification RMSnot = new RMSNotification(oNotifyMsg);

                //  Don't send the message if configured
                //  not to
                if (pluginSettings.NotificationMethod == enumNotificationMethod.notificationNONE)
                {
                    // ret is still false here, so declining to send is reported to the host as a
                    // failure carrying this text.
                    errorDescription = "(NOTF) Do Not Send Appointment Notifications";
                }
                //  If desired, send the message via SMTP
                else if (pluginSettings.NotificationMethod == enumNotificationMethod.notificationSMTP &&
                    !string.IsNullOrEmpty(RMSappt.txtOrganizerAddress))
                {
                    log(RMSDebugMessageType.MESSAGE_INFORMATION,
                        "(NOTF) Process Notification To: " + RMSappt.txtOrganizerAddress);
                    // The empty second argument is passed through to the host's SendEmail as is.
                    ret = pluginHost.SendEmail(RMSappt.txtOrganizerAddress, "", RMSnot.Subject, RMSnot.MessageHTML);
                }
                else
                {
                    // try to send notification by LN mailbox
                    log(RMSDebugMessageType.MESSAGE_INFORMATION, "(NOTF) Process Notification To: " + RMSappt.txtSCHAuxillary2); 
                    // Unlike the SMTP branch, a false result here also copies the implementation's
                    // error text into errorDescription. A false SendEmail result leaves
                    // errorDescription unchanged.
                    ret = schImplementation.SendNotification(RMSappt, RMSnot);
                    if (!ret)
                    {
                        errorDescription = this.schImplementation.ErrorDescription;
                        log(RMSDebugMessageType.MESSAGE_INFORMATION, "(NOTF) Notification Error: " + errorDescription);
                    }
                }

            }
            catch (System.Exception ex)
            {
                errorDescription = ex.Message;
                log(RMSDebugMessageType.MESSAGE_ERROR, "(NOTF) ProcessAppointmentNotification Exception: " + errorDescription);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// The checks run in order and any one of them can stop the add: blackout window, room
        /// configured, room is a resource, non-empty BusyName. Only after all four pass does the
        /// implementation add the appointment, with the conflict-check bypass flag passed through
        /// unchanged.
        /// </summary>
        public bool AddPostedAppointment(object oRoom, ref object oAppointment, bool bBypassConflictCheck)
        {
            try
            {
                log(RMSDebugMessageType.MESSAGE_INFORMATION, "Entering AddPostedAppointment()");
                // The initial true is always overwritten by the implementation's result before it
                // is returned.
                bool ret = true;

                //  If configured as such, deny service to the scheduling interface
                //  when the controller's date and time is within the blackout period
                if (pluginSettings.BlackoutEnabled)
                {
                    // Unlike BeginTrollingProcess, these are built only inside the BlackoutEnabled
                    // branch, so settings are read only when blackout is on.
                    DateTime dt1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, pluginSettings.BlackoutStartTime.Hour, pluginSettings.BlackoutStartTime.Minute, pluginSettings.BlackoutStartTime.Second);
                    DateTime dt2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, pluginSettings.BlackoutEndTime.Hour, pluginSettings.BlackoutEndTime.Minute, pluginSettings.BlackoutEndTime.Second);

                    // Same blackout rule as BeginTrollingProcess, but evaluated only when blackout
                    // is enabled; inclusive bounds, wrap past midnight when start is after end,
                    // and no blackout when start equals end.
                    if (dt1 < dt2)
                    {
                        if ((DateTime.Now >= dt1) && (DateTime.Now <= dt2))
                        {
                            log(RMSDebugMessageType.MESSAGE_INFORMATION, "(BLAK) Blackout Period is effect, unable to troll");
                            errorDescription = "";
                            return false;
                        }

                    }
                    else
                        if (dt1 > dt2)
                        {
                            if ((DateTime.Now >= dt1) || (DateTime.Now <= dt2))
                            {
                                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(BLAK) Blackout Period is effect, unable to troll");
                                errorDescription = "";
                                return false;
                            }

                        }
                }

                // The room and appointment wrappers are created only after the blackout check
                // passes, so blackout failures never touch the host objects.
                RMSRoom rmsRoom = new RMSRoom(oRoom);
                RMSAppointment rmsAppointment = new RMSAppointment(oAppointment);

                // Setup room configuration based on RMSRoom info.
                RoomSettings calendarSettingsRoom = new RoomSettings(ref pluginHost, ref rmsRoom, ref  pluginSettings);
                calendarSettingsRoom.LoadSettings();

                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(ADDA) Start Adding Posted Appointment.");
                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(ADDA) RMS Room: " + rmsRoom.RoomName);

                if (!calendarSettingsRoom.Configured)
                {
                    errorDescription = "This room has not been configured for the scheduling interface.";
                    log(RMSDebugMessageType.MESSAGE_INFORMATION, "(ADDA) The room is not configured.");
                    return false;
                }

                // Adding a booking is only allowed for rooms configured as a resource, not for
                // rooms read through a mailbox.
                if (!calendarSettingsRoom.IsResource)
                {
                    errorDescription = "The room configured by Mailbox does not support this feature.";
                    log(RMSDebugMessageType.MESSAGE_ERROR, "(ADDA) The room configured by Mailbox does not support this feature.");
                    return false;
                }

                // BusyName is the resource entry the booking is written against; an empty value
                // stops the add before the implementation is called.
                if (string.IsNullOrEmpty(calendarSettingsRoom.BusyName))
                {
                    errorDescription = "Invalid room scheduling configuration: missing 'Resource' entry.";
                    log(RMSDebugMessageType.MESSAGE_ERROR, errorDescription);
                    return false;
                }

                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(ADDA) room successfully configured. Resource=[" + calendarSettingsRoom.BusyName + "]");

               
                // The error text for a false result comes from the implementation and is logged as
                // a warning, not as an error.
                if (schImplementation.AddPostedAppointment(calendarSettingsRoom, rmsRoom, rmsAppointment, bBypassConflictCheck))
                {
                    ret = true;
                }
                else
                {
                    errorDescription = this.schImplementation.ErrorDescription;
                    log(RMSDebugMessageType.MESSAGE_WARNING, "(ADDA) process room failed; " + errorDescription);
                    ret = false;
                }

                calendarSettingsRoom = null;
                
                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(ADDA) Finished Adding Posted Appointment.");
                return ret;

            }
            catch (System.Exception ex)
            {
                errorDescription = ex.Message;
                // An exception here is logged at information level. Its message is kept in
                // errorDescription and false is returned.
                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(ADDA) Exception in AddPostedAppointment(). " + errorDescription);
                return false;
            }

        }

        /// <summary>
        /// Follows the same gate sequence as AddPostedAppointment: blackout, configured, resource,
        /// BusyName, then delegation. Here, though, the appointment object arrives by value rather
        /// than by ref.
        /// </summary>
        public bool ModifyAppointment(object oRoom, object oAppointment, bool bBypassConflictCheck)
        {
            try
            {
                log(RMSDebugMessageType.MESSAGE_INFORMATION, "Entering ModifyAppointment()");
                bool ret = true;

                //  If configured as such, deny service to the scheduling interface
                //  when the controller's date and time is within the blackout period
                if (pluginSettings.BlackoutEnabled)
                {
                    DateTime dt1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, pluginSettings.BlackoutStartTime.Hour, pluginSettings.BlackoutStartTime.Minute, pluginSettings.BlackoutStartTime.Second);
                    DateTime dt2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, pluginSettings.BlackoutEndTime.Hour, pluginSettings.BlackoutEndTime.Minute, pluginSettings.BlackoutEndTime.Second);

                    // Same blackout rule as AddPostedAppointment; any change to the window logic
                    // must be made in all three copies to keep trolling, adding and modifying
                    // consistent.
                    if (dt1 < dt2)
                    {
                        if ((DateTime.Now >= dt1) && (DateTime.Now <= dt2))
                        {
                            log(RMSDebugMessageType.MESSAGE_INFORMATION, "(BLAK) Blackout Period is effect, unable to troll");
                            errorDescription = "";
                            return false;
                        }

                    }
                    else
                        if (dt1 > dt2)
                        {
                            if ((DateTime.Now >= dt1) || (DateTime.Now <= dt2))
                            {
                                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(BLAK) Blackout Period is effect, unable to troll");
                                errorDescription = "";
                                return false;
                            }

                        }
                }

                RMSRoom rmsRoom = new RMSRoom(oRoom);
                // The appointment wrapper is built the same way as in the add path. The
                // implementation's ModifyAppointment receives it together with the room settings.
                RMSAppointment rmsAppointment = new RMSAppointment(oAppointment);

                 // Setup room configuration based on RMSRoom info.
                RoomSettings calendarSettingsRoom = new RoomSettings(ref pluginHost, ref rmsRoom, ref  pluginSettings);
                calendarSettingsRoom.LoadSettings();

                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(MODA) Start Modifying Posted Appointment.");
                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(MODA) RMS Room: " + rmsRoom.RoomName);

                if (!calendarSettingsRoom.Configured)
                {
                    errorDescription = "This room has not been configured for the scheduling interface.";
                    log(RMSDebugMessageType.MESSAGE_INFORMATION, "(MODA) The room is not configured.");
                    return false;
                }

                // Modifying follows the same rules as adding: a configured resource room with a
                // non-empty BusyName.
                if (!calendarSettingsRoom.IsResource)
                {
                    errorDescription = "The room configured by Mailbox does not support this feature.";
                    log(RMSDebugMessageType.MESSAGE_ERROR, "The room configured by Mailbox does not support this feature.");
                    return false;
                }

                if (string.IsNullOrEmpty(calendarSettingsRoom.BusyName))
                {
                    errorDescription = "Invalid room scheduling configuration: missing 'Resource' entry.";
                    log(RMSDebugMessageType.MESSAGE_ERROR, errorDescription);
                    return false;
                }

                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(MODA) Room successfully configured. Resource=[" + calendarSettingsRoom.BusyName + "]");

                // A false result copies the implementation's error text into errorDescription and
                // is logged as a warning.
                if (schImplementation.ModifyAppointment(calendarSettingsRoom, rmsRoom, rmsAppointment, bBypassConflictCheck))
                {
                    ret = true;
                }
                else
                {
                    errorDescription = this.schImplementation.ErrorDescription;
                    log(RMSDebugMessageType.MESSAGE_WARNING, "(MODA) Modify appointment failed. " + errorDescription);
                    ret = false;
                }


                calendarSettingsRoom = null;

                log(RMSDebugMessageType.MESSAGE_INFORMATION, "(MODA) Finished Modifying Posted Appointment.");
                return ret;


            }
            catch (System.Exception ex)
            {
                errorDescription = ex.Message;
                // Exceptions are logged with the same warning text as a failed modify, so the log
                // line alone does not show which of the two happened.
                log(RMSDebugMessageType.MESSAGE_WARNING, "(MODA) Modify appointment failed. " + errorDescription);
                return false;
            }

        }
        #endregion

        #region - Other - Internal Methods -
        /// <summary>
        /// Logging is silently dropped while pluginHost is null, i.e. before Initialize and after
        /// Terminate.
        /// </summary>
        public void log(RMSDebugMessageType MessageType, string Message)
        {
            if (pluginHost != null)
            {
                pluginHost.DebugPost(MessageType, Message);
            }
        }

        /// <summary>
        /// Same null guard as the two-argument overload. extendedLevel is passed to the host's
        /// DebugPost unchanged.
        /// </summary>
        public void log(RMSDebugMessageType MessageType, string Message, int extendedLevel)
        {
            if (pluginHost != null)
            {
                pluginHost.DebugPost(MessageType, Message, extendedLevel);
            }
        }

        /// <summary>
        /// Any exception while loading leaves errorDescription set and is passed on to the caller;
        /// pluginSettings may already have been replaced with a partially loaded object.
        /// </summary>
        public void LoadPluginGlobalSettings()
        {
            //  Loads/refreshes plugin settings from the RMS server
            //  Manages private vars
            try
            {
                log(RMSDebugMessageType.MESSAGE_INFORMATION, "Entering LoadPluginGlobalSettings()");
                // The field is assigned before LoadSettings runs, so a throw from LoadSettings
                // leaves the new, unfinished object in place of the previous settings.
                this.pluginSettings = new PluginSettings(pluginHost);
                this.pluginSettings.LoadSettings();
            }
            catch (System.Exception ex)
            {
                errorDescription = ex.Message;
                throw;
            }
        }
        #endregion
        #endregion
    }
}
