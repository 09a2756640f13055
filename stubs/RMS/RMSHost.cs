// Plain stand-in for the RMS host (the room-booking server that loads the plug-in): it keeps the
// plug-in's settings, the rooms with their settings, their appointments and an outbox in memory.
// Not the real host; the example host and the tests create it and hand it to Initialize.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AMX.RMS.Plugin.Host
{
    /// <summary>A host-side object (room, appointment or notification): its named values.</summary>
    public class HostObject
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
    }

    public class RMSHost
    {
        public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
        public readonly Dictionary<int, Dictionary<string, string>> RoomSettings = new Dictionary<int, Dictionary<string, string>>();
        public readonly List<HostObject> Rooms = new List<HostObject>();
        public readonly List<HostObject> Appointments = new List<HostObject>();
        /// <summary>Stand-in for the host's mail server: every message SendEmail was given.</summary>
        public readonly List<string> Outbox = new List<string>();
        public string Owner = Environment.UserName;
        public bool Abort;

        /// <summary>Adds a room that has never been trolled.</summary>
        public HostObject AddRoom(int id, string name)
        {
            HostObject room = new HostObject();
            room.Values["idRoomID"] = id;
            room.Values["RoomName"] = name;
            room.Values["utcScheduleLastUpdated"] = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            room.Values["bTrolled"] = false;
            Rooms.Add(room);
            return room;
        }

        public HostObject Room(int id)
        {
            return Rooms.FirstOrDefault(r => new RMSRoom(r).idRoomID == id);
        }

        public List<RMSAppointment> AppointmentsOf(int roomId)
        {
            return Appointments.Select(a => new RMSAppointment(a)).Where(a => a.idRoomID == roomId).ToList();
        }

        /// <summary>Stores one of a room's scheduling settings; the room then counts as configured.</summary>
        public void SetRoomSetting(int roomId, string key, string value)
        {
            if (!RoomSettings.ContainsKey(roomId))
            {
                RoomSettings[roomId] = new Dictionary<string, string>();
            }
            RoomSettings[roomId][key] = value;
        }
    }
}
