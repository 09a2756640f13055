using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AMX.RMS.Plugin;
using AMX.RMS.Plugin.Host;
using SyviVan;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyviVan.Tests
{
    /// <summary>Each test's own DOMINO_DATA file: the Notes client, a directory and a resource database.</summary>
    public static class Domino
    {
        public const string SERVER = "Domino1/Acme";
        public const string ROOM1 = "CN=Room1/O=Acme";
        private static readonly string folder = Path.Combine(Path.GetTempPath(), "syvivan-tests-" + Guid.NewGuid().ToString("N"));

        static Domino()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));
        }

        public static string Reservation(string unid, string start, string end, string subject, string busyName = ROOM1, string apptId = null)
        {
            return "<document unid='" + unid + "' created='2026-12-01T09:00:00' modified='2026-12-01T09:00:00'>"
                + Item("Form", "Reservation") + Item("ApptUNID", apptId ?? unid) + Item("Purpose", subject)
                + Item("StartDateTime", start, "datetime") + Item("StartDate", start, "datetime")
                + Item("EndDateTime", end, "datetime") + Item("EndDate", end, "datetime")
                + Item("$BusyName", busyName) + Item("ResourceType", "1")
                + Item("Principal", "CN=Ann Lee/O=Acme") + Item("ReservedBy", "CN=Ann Lee/O=Acme")
                + "<item name='RequiredAttendees'><value>CN=Bob Ray/O=Acme</value><value>CN=Ann Lee/O=Acme</value></item></document>";
        }

        public static string Item(string name, string value, string type = null)
        {
            return "<item name='" + name + "'" + (type == null ? "" : " type='" + type + "'") + ">" + value + "</item>";
        }

        /// <summary>Writes the data file with these resource documents and points DOMINO_DATA at it.</summary>
        public static void Write(string resourceDocuments, string resourceAttributes = "ftindexed='true'")
        {
            string file = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<domino><client user='CN=Jane Doe/O=Acme' common='Jane Doe' password='secret' version='Release 9.0.1' build='405'>"
                + "<env name='Location' value='Office'/></client><server name='" + SERVER + "'>"
                + "<database path='resource.nsf' title='Resource Reservations' " + resourceAttributes + ">"
                + "<view name='($Reservations)' key='$BusyName' selection='SELECT Form = \"Reservation\"'/>"
                + "<view name='DeletedReservations' key='$BusyName' selection='SELECT Form = \"DeletedReservation\"'/>"
                + "<view name='($Rooms)' key='$BusyName' selection='SELECT Type = \"Resource\"'/>"
                + "<document unid='R1'>" + Item("Type", "Resource") + Item("CommonNameResourceName", "Room1") + Item("Site", "Acme") + Item("$BusyName", ROOM1) + "</document>"
                + resourceDocuments + "</database><database path='names.nsf' title='Directory'>"
                + "<document unid='P1'>" + Item("Type", "Person") + "<item name='FullName'><value>CN=Ann Lee/O=Acme</value></item>"
                + Item("InternetAddress", "ann.lee@acme.example") + Item("MailServer", SERVER) + Item("MailFile", "mail\\alee.nsf") + "</document>"
                + "</database><database path='mail/alee.nsf' title='Ann Lee'/></server></domino>");
            Environment.SetEnvironmentVariable("DOMINO_DATA", file);
        }

        /// <summary>Changes the data file as the Domino server would, outside the plug-in.</summary>
        public static void Edit(Action<XElement> change)
        {
            string file = Environment.GetEnvironmentVariable("DOMINO_DATA");
            XDocument data = XDocument.Load(file);
            change(data.Root);
            data.Save(file);
        }

        public static XElement Database(XElement root, string path)
        {
            return root.Descendants("database").First(d => (string)d.Attribute("path") == path);
        }

        public static XElement Document(string path, string unid)
        {
            return Database(XDocument.Load(Environment.GetEnvironmentVariable("DOMINO_DATA")).Root, path)
                .Elements("document").FirstOrDefault(d => (string)d.Attribute("unid") == unid);
        }

        public static string Value(XElement document, string item)
        {
            return document.Elements("item").First(i => (string)i.Attribute("name") == item).Value;
        }

        public static string Now
        {
            get { return DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffffff"); }
        }
    }

    /// <summary>The host stand-in with room 1 configured and the plug-in initialized, run as the host runs it.</summary>
    public class Rig
    {
        public readonly RMSHost Host = new RMSHost();
        public readonly SCHPlugin Plugin = new SCHPlugin();
        public readonly object Room;

        public Rig(int selectionMethod = 1, params string[] settings)
        {
            string[] standard = { "DefaultServer", Domino.SERVER, "Password", "secret", "BlackoutEnabled", "false", "ResourceDB", "resource.nsf",
                "DocumentSelectionMethod", selectionMethod.ToString(), "MappingAttendingColumn", "RequiredAttendees" };
            string[] all = standard.Concat(settings).ToArray();
            for (int i = 0; i < all.Length; i += 2)
            {
                Host.Settings[all[i]] = all[i + 1];
            }
            Room = Host.AddRoom(1, "Board Room");
            Host.SetRoomSetting(1, "BusyName", Domino.ROOM1);
            Host.SetRoomSetting(1, "DatabasePath", "resource.nsf");
            Host.SetRoomSetting(1, "ScheduleType", "1");
            object hostObject = Host;
            Assert.True(Plugin.Initialize(ref hostObject));
        }

        public List<RMSAppointment> Appointments
        {
            get { return Host.AppointmentsOf(1).OrderBy(a => a.utcStartTime).ToList(); }
        }

        /// <summary>One troll of room 1; a successful one is recorded on the room.</summary>
        public bool Troll()
        {
            object room = Room;
            RMSRoom rmsRoom = new RMSRoom(room);
            rmsRoom.utcCurrentTroll = DateTime.UtcNow;
            bool processed = Plugin.BeginTrollingProcess() && Plugin.ProcessAppointments(ref room);
            Plugin.EndTrollingProcess();
            if (processed)
            {
                rmsRoom.utcScheduleLastUpdated = rmsRoom.utcCurrentTroll;
                rmsRoom.bTrolled = true;
            }
            return processed;
        }

        /// <summary>Posts a booking (local times) for the room; the host keeps it when the plug-in takes it.</summary>
        public bool Add(string start, string end, string subject, out RMSAppointment appointment, object room = null)
        {
            object hostAppointment = new HostObject();
            appointment = new RMSAppointment(hostAppointment);
            appointment.idRoomID = 1;
            appointment.utcStartTime = DateTime.Parse(start).ToUniversalTime();
            appointment.utcEndTime = DateTime.Parse(end).ToUniversalTime();
            appointment.txtSubject = subject;
            bool added = Plugin.AddPostedAppointment(room ?? Room, ref hostAppointment, false);
            if (added)
            {
                new RMSPluginHost(Host).AddAppointment(appointment);
            }
            return added;
        }
    }
}
