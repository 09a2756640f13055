// Stand-in for the RMS host's plug-in SDK (AMX.RMS.Plugin): the wrapper around the host object that
// the host hands to the plug-in's Initialize. Written from the plug-in's calls; not the real SDK.
using System;
using System.Linq;
using AMX.RMS.Plugin.Host;

namespace AMX.RMS.Plugin
{
    public interface IRMSPluginHost
    {
        string Owner { get; }
        bool Abort { get; }
        string LoadSetting(string key, string defaultValue, bool isProtected = false);
        void SaveSetting(string key, string value, bool isProtected = false);
        void DebugPost(RMSDebugMessageType type, string message, int extendedLevel = 0);
        IRMSAppointment CreateAppointment();
        IRMSAppointment GetAppointment(string schAppointmentId, int roomId);
        bool AddAppointment(IRMSAppointment appointment);
        bool ModifyAppointment(IRMSAppointment appointment);
        bool DeleteAppointment(string appointmentId, int roomId);
        int AppointmentCount(int roomId, DateTime utcStart, DateTime? utcEnd);
        bool UpdateRoomTrollTime(IRMSRoom room, DateTime utcTime);
        bool SendEmail(string to, string cc, string subject, string body);
    }

    public class RMSPluginHost : IRMSPluginHost
    {
        private const string DELETED_OCCURRENCE = "DELETED-OCCURRENCE";
        private readonly RMSHost host;

        public RMSPluginHost(object oPluginHost)
        {
            host = (RMSHost)oPluginHost;
        }

        public RMSHost Host
        {
            get { return host; }
        }

        public string Owner
        {
            get { return host.Owner; }
        }

        public bool Abort
        {
            get { return host.Abort; }
        }

        public string LoadSetting(string key, string defaultValue, bool isProtected = false)
        {
            string value;
            return host.Settings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public void SaveSetting(string key, string value, bool isProtected = false)
        {
            host.Settings[key] = value;
        }

        public void DebugPost(RMSDebugMessageType type, string message, int extendedLevel = 0)
        {
            Console.WriteLine("[{0}] {1}", type, message);
        }

        public IRMSAppointment CreateAppointment()
        {
            return new RMSAppointment(new HostObject());
        }

        public IRMSAppointment GetAppointment(string schAppointmentId, int roomId)
        {
            return host.AppointmentsOf(roomId).FirstOrDefault(a => a.idSCHAppointmentID == schAppointmentId);
        }

        /// <summary>Keeps the appointment in its room, in place of one with the same idSCHAppointmentID.</summary>
        public bool AddAppointment(IRMSAppointment appointment)
        {
            RMSAppointment same = (RMSAppointment)GetAppointment(appointment.idSCHAppointmentID, appointment.idRoomID);
            if (same != null)
            {
                host.Appointments.Remove(same.HostObject);
            }
            host.Appointments.Add(((RMSAppointment)appointment).HostObject);
            return true;
        }

        public bool ModifyAppointment(IRMSAppointment appointment)
        {
            return AddAppointment(appointment);
        }

        /// <summary>
        /// Removes the room's appointments whose idSCHAppointmentID or txtSCHAuxillary3 is the id;
        /// "DELETED-OCCURRENCE,id,utcTicks" removes only the occurrence that starts at those ticks.
        /// </summary>
        public bool DeleteAppointment(string appointmentId, int roomId)
        {
            string[] parts = appointmentId.Split(',');
            bool occurrence = parts.Length == 3 && parts[0] == DELETED_OCCURRENCE;
            string id = occurrence ? parts[1] : appointmentId;
            long ticks = occurrence ? long.Parse(parts[2]) : 0;
            var removed = host.AppointmentsOf(roomId)
                .Where(a => (a.idSCHAppointmentID == id || a.txtSCHAuxillary3 == id)
                    && (!occurrence || a.utcStartTime.Ticks == ticks))
                .ToList();
            removed.ForEach(a => host.Appointments.Remove(a.HostObject));
            return removed.Count > 0;
        }

        public int AppointmentCount(int roomId, DateTime utcStart, DateTime? utcEnd)
        {
            return host.AppointmentsOf(roomId).Count(a => a.utcEndTime >= utcStart && (utcEnd == null || a.utcStartTime <= utcEnd));
        }

        public bool UpdateRoomTrollTime(IRMSRoom room, DateTime utcTime)
        {
            room.utcScheduleLastUpdated = utcTime;
            return true;
        }

        public bool SendEmail(string to, string cc, string subject, string body)
        {
            host.Outbox.Add("To: " + to + "; Cc: " + cc + "; Subject: " + subject + Environment.NewLine + body);
            return true;
        }
    }
}
