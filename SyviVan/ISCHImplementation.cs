/*
 * Declares the notification method choices and the contract a scheduling implementation fulfils
 * for an RMS plugin host: registration, login and logoff, a BeginTroll/EndTroll pair, per-room
 * appointment processing, and adding or modifying appointments, each returning a bool alongside an
 * error description string.
 */
using AMX.RMS.Plugin;
using AMX.RMS.Plugin.Scheduling;
using CPluginTools;

namespace SyviVan
{
    //  Enumerations
    public enum enumNotificationMethod
    {
        notificationNOTES,
        notificationSMTP,
        notificationNONE
    };

	//  Interfaces
    public interface ISCHImplementation
    {
        string ErrorDescription { get; }
        /// <summary>
        /// The setter lets the host be assigned after an implementation is constructed.
        /// </summary>
        IRMSPluginHost PluginHost { get; set; }

        bool Register();
        bool Logoff();
        bool Login();
        bool BeginTroll();
        bool EndTroll();
        bool ProcessAppointments(RoomSettings schRoomSettings, RMSRoom rmsRoom);
        bool AddPostedAppointment(RoomSettings schRoomSettings, RMSRoom rmsRoom, IRMSAppointment rmsAppointment, bool bBypassConflictCheck);
        bool ModifyAppointment(RoomSettings schRoomSettings, RMSRoom rmsRoom, IRMSAppointment rmsAppointment, bool bBypassConflictCheck);
    }
}
