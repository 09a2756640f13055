// Stand-in for the RMS host's plug-in SDK (AMX.RMS.Plugin): the wrappers around the host's
// room, appointment and notification objects. Written from the plug-in's calls; not the real SDK.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AMX.RMS.Plugin.Host;

namespace AMX.RMS.Plugin
{
    public enum RMSDebugMessageType
    {
        Message = 0,
        Information = 0,
        MESSAGE_INFORMATION = 0,
        MESSAGE_WARNING = 1,
        Error = 2,
        ERROR = 2,
        MESSAGE_ERROR = 2
    }

    /// <summary>Base of the wrappers: every value is read from and written to the host's object.</summary>
    public abstract class RMSWrapper
    {
        private readonly HostObject hostObject;

        protected RMSWrapper(object o)
        {
            hostObject = (HostObject)o;
        }

        public HostObject HostObject
        {
            get { return hostObject; }
        }

        protected T Get<T>([CallerMemberName] string name = null)
        {
            object value;
            return hostObject.Values.TryGetValue(name, out value) ? (T)value : default(T);
        }

        protected void Set(object value, [CallerMemberName] string name = null)
        {
            hostObject.Values[name] = value;
        }
    }

    public interface IRMSRoom
    {
        int idRoomID { get; }
        string RoomName { get; }
        DateTime utcScheduleLastUpdated { get; set; }
        DateTime utcCurrentTroll { get; set; }
        bool bTrolled { get; set; }
    }

    public class RMSRoom : RMSWrapper, IRMSRoom
    {
        public RMSRoom(object oRoom) : base(oRoom) { }
        public int idRoomID { get { return Get<int>(); } }
        public string RoomName { get { return Get<string>(); } }
        public DateTime utcScheduleLastUpdated { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime utcCurrentTroll { get { return Get<DateTime>(); } set { Set(value); } }
        public bool bTrolled { get { return Get<bool>(); } set { Set(value); } }
    }

    public interface IRMSAppointment
    {
        DateTime utcStartTime { get; set; }
        DateTime utcEndTime { get; set; }
        DateTime dtStartTime { get; }
        DateTime dtEndTime { get; }
        string txtSubject { get; set; }
        string memDetails { get; set; }
        string txtLocation { get; set; }
        string txtOrganizerName { get; set; }
        string txtOrganizerAddress { get; set; }
        string memAttending { get; set; }
        string idSCHAppointmentID { get; set; }
        int idRoomID { get; set; }
        string txtSCHAuxillary1 { get; set; }
        string txtSCHAuxillary2 { get; set; }
        string txtSCHAuxillary3 { get; set; }
        string txtSCHAuxillary4 { get; set; }
        string memSCHAuxillary1 { get; set; }
        int nSCHAuxillary2 { get; set; }
        DateTime utcCreated { get; set; }
        DateTime utcModified { get; set; }
        DateTime utcLastTroll { get; set; }
        DateTime dtRecurringEndTime { get; set; }
        int nDuration { get; set; }
        bool bAllDay { get; set; }
        bool bManuallyEntered { get; set; }
        bool bRecurring { get; set; }
        bool bOutdoorActivity { get; set; }
    }

    public class RMSAppointment : RMSWrapper, IRMSAppointment
    {
        public RMSAppointment(object oAppointment) : base(oAppointment) { }
        public DateTime utcStartTime { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime utcEndTime { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime dtStartTime { get { return utcStartTime.ToLocalTime(); } }
        public DateTime dtEndTime { get { return utcEndTime.ToLocalTime(); } }
        public string txtSubject { get { return Get<string>(); } set { Set(value); } }
        public string memDetails { get { return Get<string>(); } set { Set(value); } }
        public string txtLocation { get { return Get<string>(); } set { Set(value); } }
        public string txtOrganizerName { get { return Get<string>(); } set { Set(value); } }
        public string txtOrganizerAddress { get { return Get<string>(); } set { Set(value); } }
        public string memAttending { get { return Get<string>(); } set { Set(value); } }
        public string idSCHAppointmentID { get { return Get<string>(); } set { Set(value); } }
        public int idRoomID { get { return Get<int>(); } set { Set(value); } }
        public string txtSCHAuxillary1 { get { return Get<string>(); } set { Set(value); } }
        public string txtSCHAuxillary2 { get { return Get<string>(); } set { Set(value); } }
        public string txtSCHAuxillary3 { get { return Get<string>(); } set { Set(value); } }
        public string txtSCHAuxillary4 { get { return Get<string>(); } set { Set(value); } }
        public string memSCHAuxillary1 { get { return Get<string>(); } set { Set(value); } }
        public int nSCHAuxillary2 { get { return Get<int>(); } set { Set(value); } }
        public DateTime utcCreated { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime utcModified { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime utcLastTroll { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime dtRecurringEndTime { get { return Get<DateTime>(); } set { Set(value); } }
        public int nDuration { get { return Get<int>(); } set { Set(value); } }
        public bool bAllDay { get { return Get<bool>(); } set { Set(value); } }
        public bool bManuallyEntered { get { return Get<bool>(); } set { Set(value); } }
        public bool bRecurring { get { return Get<bool>(); } set { Set(value); } }
        public bool bOutdoorActivity { get { return Get<bool>(); } set { Set(value); } }
    }

    public class RMSNotification : RMSWrapper
    {
        public RMSNotification(object oNotifyMsg) : base(oNotifyMsg) { }
        public string Subject { get { return Get<string>(); } set { Set(value); } }
        public string MessageLong { get { return Get<string>(); } set { Set(value); } }
        public string MessageHTML { get { return Get<string>(); } set { Set(value); } }
    }
}
