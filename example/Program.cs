/*
 * Drives the plugin from a script read from standard input. Each line that is neither blank nor
 * starts with # is echoed, split into a command word and the rest, and dispatched by Run. Main
 * then prints the result together with the plugin's ErrorDescription, or prints the exception and
 * carries on with the next line. The host, the plugin host and the plugin are single static
 * instances, so settings, rooms and appointments built by earlier lines carry into later ones.
 */
using System;
using System.Globalization;
using System.Linq;
using AMX.RMS.Plugin;
using AMX.RMS.Plugin.Host;
using Microsoft.Win32;
using SyviVan;

namespace Example
{
    /// <summary>
    /// Does the RMS host's part: keeps the host stand-in, loads SyviVan.SCHPlugin and calls it as the
    /// host does, one command a line from standard input.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Shared by every command for the whole run, so each line sees what earlier lines stored.
        /// </summary>
        private static readonly RMSHost host = new RMSHost();
        private static readonly RMSPluginHost pluginHost = new RMSPluginHost(host);
        private static readonly SCHPlugin plugin = new SCHPlugin();

        public static void Main()
        {
            // Sends log4net output to the console alongside the script's own output.
            log4net.Config.BasicConfigurator.Configure();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // A count of 2 keeps the rest of the line whole: "room 3 Board Room" gives "room"
                // and "3 Board Room".
                string[] words = line.Trim().Split(new[] { ' ' }, 2);
                // Blank lines and lines starting with # are skipped without being echoed.
                if (words[0].Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                Console.WriteLine("> " + line);
                try
                {
                    // ErrorDescription is printed after every command, including those that never
                    // call the plugin, so it may show a value left by an earlier call.
                    Console.WriteLine("=> " + Run(words[0], words.Length > 1 ? words[1] : "") + "  ErrorDescription: " + plugin.ErrorDescription);
                }
                catch (Exception ex)
                {
                    // A parse failure, a bad argument or a plugin exception is reported here and
                    // does not end the loop.
                    Console.WriteLine("=> " + ex.GetType().Name + ": " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Splits into at most count pieces, so the last argument keeps its spaces: Args("3 Board
        /// Room", 2) gives "3" and "Board Room". Fewer pieces than count throws, and Main prints
        /// the exception.
        /// </summary>
        private static string[] Args(string rest, int count)
        {
            string[] args = rest.Split(new[] { ' ' }, count, StringSplitOptions.RemoveEmptyEntries);
            if (args.Length < count)
            {
                throw new ArgumentException("expected " + count + " arguments");
            }
            return args;
        }

        /// <summary>
        /// Text with no zone is taken as local time and converted to UTC. Text that carries an
        /// offset is converted by that offset instead.
        /// </summary>
        private static DateTime Utc(string localTime)
        {
            return DateTime.Parse(localTime, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal).ToUniversalTime();
        }

        private static object Run(string command, string rest)
        {
            string[] a;
            object room;
            switch (command)
            {
                case "setting":
                    a = Args(rest, 2);
                    host.Settings[a[0]] = a[1];
                    return "stored";
                case "room":
                    a = Args(rest, 2);
                    host.AddRoom(int.Parse(a[0]), a[1]);
                    return "added";
                case "roomsetting":
                    a = Args(rest, 3);
                    host.SetRoomSetting(int.Parse(a[0]), a[1], a[2]);
                    return "stored";
                // Writing under HKEY_LOCAL_MACHINE normally needs administrator rights; without
                // them CreateSubKey throws and Main prints the exception.
                case "notes":
                    // What the Notes client's installer writes.
                    Registry.LocalMachine.CreateSubKey("SOFTWARE\\Lotus\\Notes").SetValue("Version", rest.Trim());
                    return "written";
                case "init":
                    object hostObject = host;
                    // The host goes to the plugin by ref as a plain object.
                    return plugin.Initialize(ref hostObject);
                case "register":
                    return plugin.Register() + ", Registered: " + plugin.Registered();
                case "unregister":
                    return plugin.Unregister();
                case "config":
                    return plugin.DisplayGlobalConfig();
                case "about":
                    plugin.About();
                    return "closed";
                case "terminate":
                    plugin.Terminate();
                    return "terminated";
                case "troll":
                    return Troll(int.Parse(rest));
                case "add":
                    a = Args(rest, 4);
                    room = Room(a[0]);
                    // RMSAppointment wraps the raw object, and the raw object is what the plugin
                    // receives by ref.
                    object appointment = new HostObject();
                    RMSAppointment added = new RMSAppointment(appointment);
                    added.idRoomID = int.Parse(a[0]);
                    Book(added, a[1], a[2], a[3]);
                    bool result = plugin.AddPostedAppointment(room, ref appointment, false);
                    // Only an appointment the plugin accepted is added to the plugin host; a
                    // refused one is still printed.
                    if (result)
                    {
                        pluginHost.AddAppointment(added);
                    }
                    Print(added);
                    return result;
                case "modify":
                    a = Args(rest, 5);
                    // The arguments are the room id, the appointment id, then the new start, end
                    // and subject; the existing appointment is changed before the plugin sees it.
                    RMSAppointment modified = (RMSAppointment)pluginHost.GetAppointment(a[1], int.Parse(a[0]));
                    Book(modified, a[2], a[3], a[4]);
                    result = plugin.ModifyAppointment(Room(a[0]), modified.HostObject, false);
                    Print(modified);
                    return result;
                case "notify":
                    a = Args(rest, 2);
                    // First throws when no appointment has that id, and Main prints the exception.
                    object notified = host.Appointments.First(x => new RMSAppointment(x).idSCHAppointmentID == a[0]);
                    object message = new HostObject();
                    RMSNotification notification = new RMSNotification(message);
                    notification.Subject = a[1];
                    notification.MessageLong = "Your booking: " + a[1];
                    notification.MessageHTML = "<p>Your booking: " + a[1] + "</p>";
                    result = plugin.ProcessAppointmentNotification(ref notified, ref message);
                    // The whole outbox is printed after the call, each message on one line with
                    // its line breaks shown as " | ".
                    host.Outbox.ForEach(m => Console.WriteLine("  outbox: " + m.Replace(Environment.NewLine, " | ")));
                    return result;
                case "list":
                    List(int.Parse(rest));
                    return "listed";
                default:
                    throw new ArgumentException("unknown command " + command);
            }
        }

        /// <summary>
        /// An unknown id throws here, so no command passes a null room to the plugin.
        /// </summary>
        private static object Room(string id)
        {
            object room = host.Room(int.Parse(id));
            if (room == null)
            {
                throw new ArgumentException("no room " + id);
            }
            return room;
        }

        private static void Book(RMSAppointment appointment, string start, string end, string subject)
        {
            appointment.utcStartTime = Utc(start);
            appointment.utcEndTime = Utc(end);
            appointment.txtSubject = subject;
        }

        /// <summary>One troll of a room, as the host runs it; a successful troll is recorded on the room.</summary>
        private static string Troll(int id)
        {
            object room = Room(id.ToString());
            RMSRoom rmsRoom = new RMSRoom(room);
            // The troll time is set before Begin so that a successful troll can copy it into
            // utcScheduleLastUpdated.
            rmsRoom.utcCurrentTroll = DateTime.UtcNow;
            bool begun = plugin.BeginTrollingProcess();
            // When Begin fails, neither Process nor End is called. End still runs when Process
            // fails.
            bool processed = begun && plugin.ProcessAppointments(ref room);
            bool ended = begun && plugin.EndTrollingProcess();
            if (processed)
            {
                rmsRoom.utcScheduleLastUpdated = rmsRoom.utcCurrentTroll;
                rmsRoom.bTrolled = true;
            }
            List(id);
            return "Begin " + begun + ", Process " + processed + ", End " + ended;
        }

        private static void List(int id)
        {
            // Ordered by start so the listing reads chronologically.
            foreach (RMSAppointment appointment in host.AppointmentsOf(id).OrderBy(x => x.utcStartTime))
            {
                Print(appointment);
            }
        }

        private static void Print(RMSAppointment x)
        {
            // Prints the dt times rather than the utc values that Book set, followed by the three
            // appointment ids.
            Console.WriteLine("  {0:yyyy-MM-dd HH:mm} - {1:yyyy-MM-dd HH:mm}  [{2}]  organizer: {3} <{4}>  attendees: {5}  ids: {6} / {7} / {8}",
                x.dtStartTime, x.dtEndTime, x.txtSubject, x.txtOrganizerName, x.txtOrganizerAddress, x.memAttending,
                x.idSCHAppointmentID, x.txtSCHAuxillary2, x.txtSCHAuxillary3);
        }
    }
}
