using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using AMX.RMS.Plugin;
using AMX.RMS.Plugin.Host;
using Microsoft.Win32;
using Xunit;

namespace SyviVan.Tests
{
    /// <summary>One test a job, through SCHPlugin as the host calls it.</summary>
    public class PluginTests
    {
        private const string A = "A0000000000000000000000000000001";
        private const string B = "B0000000000000000000000000000002";
        private const string C = "C0000000000000000000000000000003";

        [Fact]
        public void InitializeLoadsTheGlobalSettings()
        {
            Rig rig = new Rig(0, "NotificationMethod", "1", "BlackoutEnabled", "true", "BlackoutStart", "22:00:00", "MappingSubjectColumn", "Topic");
            PluginSettings settings = (PluginSettings)typeof(SCHPlugin).GetField("pluginSettings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rig.Plugin);
            Assert.Equal(Domino.SERVER, settings.ServerAddress);
            Assert.Equal("secret", settings.Password);
            Assert.True(settings.BlackoutEnabled);
            Assert.Equal(new TimeSpan(22, 0, 0), settings.BlackoutStartTime.TimeOfDay);
            Assert.Equal(new TimeSpan(5, 0, 0), settings.BlackoutEndTime.TimeOfDay);
            Assert.Equal(enumNotificationMethod.notificationSMTP, settings.NotificationMethod);
            Assert.Equal("Topic", settings.Mapping.PurposeColumn);
            Assert.Equal("RequiredAttendees", settings.Mapping.AttendingColumn);
            Assert.Equal(0, settings.Mapping.DocumentSelectionMethod);
            Assert.Equal("resource.nsf", settings.Mapping.ResourceDB);
        }

        [Fact]
        public void RegisterNeedsTheNotesClient()
        {
            Domino.Write("");
            Registry.LocalMachine.CreateSubKey("SOFTWARE\\Lotus\\Notes").SetValue("Version", "0901");
            Rig rig = new Rig();
            Assert.True(rig.Plugin.Register());
            Assert.True(rig.Plugin.Registered());
            Registry.LocalMachine.CreateSubKey("SOFTWARE\\Lotus\\Notes").SetValue("Version", "10");
            Assert.True(new LotusNotesAPI().NotesInstalled("SOFTWARE\\Lotus\\Notes", "Version", "9"));
        }

        [Theory]
        [InlineData(1)]
        [InlineData(0)]
        public void TrollKeepsTheRoomInStepWithNotes(int selectionMethod)
        {
            Domino.Write(Domino.Reservation(A, "2030-01-15T09:00:00", "2030-01-15T10:00:00", "Planning")
                + Domino.Reservation(B, "2030-01-16T09:00:00", "2030-01-16T10:00:00", "Review")
                + Domino.Reservation(C, "2030-01-15T09:00:00", "2030-01-15T10:00:00", "Elsewhere", "CN=Room2/O=Acme"));
            Rig rig = new Rig(selectionMethod);

            Assert.True(rig.Troll(), rig.Plugin.ErrorDescription);
            Assert.Equal(new[] { A, B }, rig.Appointments.Select(a => a.idSCHAppointmentID));
            RMSAppointment planning = rig.Appointments[0];
            Assert.Equal("Planning", planning.txtSubject);
            Assert.Equal(new DateTime(2030, 1, 15, 9, 0, 0).ToUniversalTime(), planning.utcStartTime);
            Assert.Equal(new DateTime(2030, 1, 15, 10, 0, 0).ToUniversalTime(), planning.utcEndTime);
            Assert.Equal("Ann Lee", planning.txtOrganizerName);
            Assert.Equal("ann.lee@acme.example", planning.txtOrganizerAddress);
            Assert.Equal("CN=Ann Lee/O=Acme", planning.txtSCHAuxillary2);
            Assert.Equal("CN=Ann Lee; CN=Bob Ray", planning.memAttending);
            Assert.Equal(A, planning.txtSCHAuxillary3);

            Domino.Edit(root =>
            {
                XElement resource = Domino.Database(root, "resource.nsf");
                XElement a = resource.Elements("document").First(d => (string)d.Attribute("unid") == A);
                a.SetAttributeValue("modified", Domino.Now);
                a.Elements("item").First(i => (string)i.Attribute("name") == "Purpose").Value = "Planning, moved";
                resource.Elements("document").First(d => (string)d.Attribute("unid") == B).Remove();
                resource.Add(XElement.Parse("<document unid='D1' created='" + Domino.Now + "' modified='" + Domino.Now + "'>"
                    + Domino.Item("Form", "DeletedReservation") + Domino.Item("ApptUNID", B) + Domino.Item("$BusyName", Domino.ROOM1) + "</document>"));
            });
            Assert.True(rig.Troll(), rig.Plugin.ErrorDescription);
            Assert.Equal(new[] { "Planning, moved" }, rig.Appointments.Select(a => a.txtSubject));
            Assert.Equal("CN=Ann Lee; CN=Bob Ray", rig.Appointments[0].memAttending);
        }

        [Fact]
        public void PostedBookingsAreWrittenToNotesAndModified()
        {
            Domino.Write("");
            Rig rig = new Rig();
            RMSAppointment booking;
            Assert.True(rig.Add("2030-01-15T11:00:00", "2030-01-15T12:00:00", "Budget", out booking), rig.Plugin.ErrorDescription);

            XElement document = Domino.Document("resource.nsf", booking.idSCHAppointmentID);
            Assert.Equal(booking.idSCHAppointmentID, booking.txtSCHAuxillary3);
            Assert.Equal(booking.idSCHAppointmentID, Domino.Value(document, "ApptUNID"));
            Assert.Equal("Reservation", Domino.Value(document, "Form"));
            Assert.Equal(Domino.ROOM1, Domino.Value(document, "$BusyName"));
            Assert.Equal("Budget", Domino.Value(document, "Purpose"));
            Assert.Equal("CN=Jane Doe/O=Acme", Domino.Value(document, "ReservedBy"));
            Assert.Equal(new DateTime(2030, 1, 15, 11, 0, 0), DateTime.Parse(Domino.Value(document, "StartDateTime")));

            booking.utcStartTime = new DateTime(2030, 1, 15, 13, 0, 0).ToUniversalTime();
            booking.utcEndTime = new DateTime(2030, 1, 15, 14, 0, 0).ToUniversalTime();
            booking.txtSubject = "Budget, later";
            Assert.True(rig.Plugin.ModifyAppointment(rig.Room, booking.HostObject, false), rig.Plugin.ErrorDescription);
            document = Domino.Document("resource.nsf", booking.idSCHAppointmentID);
            Assert.Equal("Budget, later", Domino.Value(document, "Purpose"));
            Assert.Equal(new DateTime(2030, 1, 15, 14, 0, 0), DateTime.Parse(Domino.Value(document, "EndDateTime")));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void NotificationsGoByTheConfiguredMethod(int method)
        {
            Domino.Write(Domino.Reservation(A, "2030-01-15T09:00:00", "2030-01-15T10:00:00", "Planning"));
            Rig rig = new Rig(1, "NotificationMethod", method.ToString());
            Assert.True(rig.Troll(), rig.Plugin.ErrorDescription);
            object appointment = rig.Appointments[0].HostObject;
            object message = new HostObject();
            RMSNotification notification = new RMSNotification(message);
            notification.Subject = "Room confirmed";
            notification.MessageLong = "Your booking is confirmed.";
            notification.MessageHTML = "<p>Your booking is confirmed.</p>";

            bool sent = rig.Plugin.ProcessAppointmentNotification(ref appointment, ref message);

            XElement memo = XDocument.Load(Environment.GetEnvironmentVariable("DOMINO_DATA")).Descendants("database")
                .Where(d => (string)d.Attribute("path") == "mail.box").Elements("document").FirstOrDefault();
            Assert.Equal(method != 2, sent);
            Assert.Equal(method == 0, memo != null);
            Assert.Equal(method == 1 ? 1 : 0, rig.Host.Outbox.Count);
            if (method == 0)
            {
                Assert.Equal("ann.lee@acme.example", Domino.Value(memo, "SendTo"));
                Assert.Equal("Room confirmed", Domino.Value(memo, "Subject"));
                Assert.Equal("Your booking is confirmed.", Domino.Value(memo, "Body"));
                Assert.NotNull(memo.Elements("item").FirstOrDefault(i => (string)i.Attribute("name") == "PostedDate"));
            }
            if (method == 1)
            {
                Assert.StartsWith("To: ann.lee@acme.example; Cc: ; Subject: Room confirmed", rig.Host.Outbox[0]);
            }
        }
    }
}
