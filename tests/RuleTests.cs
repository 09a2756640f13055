using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using AMX.RMS.Plugin;
using Domino;
using Xunit;

namespace SyviVan.Tests
{
    /// <summary>The rules the jobs rest on: conflicts, blackout, room configuration, parsing, indexing, deletions.</summary>
    public class RuleTests
    {
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void BookingsThatOverlapAReservationAreRefused(int selectionMethod)
        {
            Domino.Write(Domino.Reservation("X1", "2030-01-15T10:00:00", "2030-01-15T11:00:00", "Existing")
                + Domino.Reservation("X2", "2030-01-16T00:30:00", "2030-01-16T01:30:00", "Early"));
            Rig rig = new Rig(selectionMethod);
            RMSAppointment booking;
            Assert.True(rig.Add("2030-01-15T09:00:00", "2030-01-15T10:00:00", "Ends as it starts", out booking), rig.Plugin.ErrorDescription);
            Assert.False(rig.Add("2030-01-15T10:30:00", "2030-01-15T11:30:00", "Overlaps", out booking));
            Assert.Equal("There are conflicting appointments.", rig.Plugin.ErrorDescription);
            Assert.False(rig.Add("2030-01-15T23:00:00", "2030-01-16T01:00:00", "Across midnight", out booking));
            Assert.Equal("There are conflicting appointments.", rig.Plugin.ErrorDescription);
        }

        [Theory]
        [InlineData(-1, 1, true)]
        [InlineData(-1, -2, true)]
        [InlineData(1, 2, false)]
        [InlineData(0, 0, false)]
        public void TheBlackoutWindowStopsTrollsAndBookings(int startMinutes, int endMinutes, bool blackout)
        {
            Domino.Write("");
            DateTime now = DateTime.Now;
            Rig rig = new Rig(1, "BlackoutEnabled", "true",
                "BlackoutStart", now.AddMinutes(startMinutes).ToLongTimeString(), "BlackoutEnd ", now.AddMinutes(endMinutes).ToLongTimeString());
            RMSAppointment booking;
            Assert.Equal(!blackout, rig.Plugin.BeginTrollingProcess());
            Assert.Equal(!blackout, rig.Add("2030-01-15T09:00:00", "2030-01-15T10:00:00", "Booking", out booking));
            if (blackout)
            {
                Assert.Equal("", rig.Plugin.ErrorDescription);
            }
        }

        [Fact]
        public void OnlyConfiguredResourceRoomsTakeBookings()
        {
            Domino.Write("");
            Rig rig = new Rig();
            object unconfigured = rig.Host.AddRoom(2, "Lobby");
            object mailbox = rig.Host.AddRoom(3, "Office");
            rig.Host.SetRoomSetting(3, "BusyName", "CN=Office/O=Acme");
            rig.Host.SetRoomSetting(3, "ScheduleType", "2");
            RMSAppointment booking;

            Assert.False(rig.Add("2030-01-15T09:00:00", "2030-01-15T10:00:00", "Booking", out booking, unconfigured));
            Assert.Equal("This room has not been configured for the scheduling interface.", rig.Plugin.ErrorDescription);
            Assert.False(rig.Plugin.ModifyAppointment(unconfigured, booking.HostObject, false));
            Assert.Equal("This room has not been configured for the scheduling interface.", rig.Plugin.ErrorDescription);
            Assert.False(rig.Add("2030-01-15T09:00:00", "2030-01-15T10:00:00", "Booking", out booking, mailbox));
            Assert.Equal("The room configured by Mailbox does not support this feature.", rig.Plugin.ErrorDescription);
            Assert.False(rig.Plugin.ModifyAppointment(mailbox, booking.HostObject, false));
            Assert.Equal("The room configured by Mailbox does not support this feature.", rig.Plugin.ErrorDescription);
        }

        [Fact]
        public void AZeroLengthBookingIsRefused()
        {
            Domino.Write("");
            RMSAppointment booking;
            Rig rig = new Rig();
            Assert.False(rig.Add("2030-01-15T09:00:00", "2030-01-15T09:00:00", "Nothing", out booking));
            Assert.Equal("Meeting Duration is 0", rig.Plugin.ErrorDescription);
            Assert.Null(Domino.Database(XDocument.Load(Environment.GetEnvironmentVariable("DOMINO_DATA")).Root, "resource.nsf")
                .Elements("document").FirstOrDefault(d => d.Elements("item").Any(i => i.Value == "Nothing")));
        }

        [Theory]
        [InlineData("CN=Room1/O=Site", "Room1", "Site")]
        [InlineData("CN=Room1/OU=Floor2/O=Site", "Room1/OU=Floor2", "Site")]
        [InlineData("Room1", "", "")]
        public void RoomSettingsSplitTheBusyName(string busyName, string resourceName, string site)
        {
            Rig rig = new Rig();
            rig.Host.SetRoomSetting(1, "BusyName", busyName);
            RMSPluginHost pluginHost = new RMSPluginHost(rig.Host);
            RMSRoom room = new RMSRoom(rig.Room);
            PluginSettings settings = new PluginSettings(pluginHost);
            RoomSettings roomSettings = new RoomSettings(ref pluginHost, ref room, ref settings);
            roomSettings.LoadSettings();
            Assert.True(roomSettings.Configured);
            Assert.Equal(resourceName, roomSettings.ResourceName);
            Assert.Equal(site, roomSettings.Site);
            Assert.Equal("resource.nsf", roomSettings.DatabasePath);
        }

        [Theory]
        [InlineData("CN=Jane Doe/O=Acme", "Jane Doe")]
        [InlineData("Jane Doe", "Jane Doe")]
        [InlineData("CN=Jane Doe", "CN=Jane Doe")]
        [InlineData("", "")]
        public void TheOrganizerIsTheCommonName(string notesName, string organizer)
        {
            Assert.Equal(organizer, AppointmentShallow.processOrganizer(notesName));
        }

        [Fact]
        public void AttendeesAndRepeatDatesAreReadFromTheDocument()
        {
            Domino.Write("");
            NotesSession session = new NotesSession();
            NotesDocument document = session.GetDatabase(Domino.SERVER, "resource.nsf", false).CreateDocument();
            document.AppendItemValue("StartDateTime", new DateTime(2030, 1, 15, 9, 0, 0));
            document.AppendItemValue("EndDateTime", new DateTime(2030, 1, 15, 10, 0, 0));
            document.AppendItemValue("RequiredAttendees", new[] { "CN=Bob Ray/O=Acme", "Nobody", "CN=Ann Lee/O=Acme" });
            document.AppendItemValue("RepeatInstanceDates", new[] { " 2030-01-15 ", "", "2030-01-22" });

            AppointmentShallow appointment = new AppointmentShallow(document, new NotesMapping(), true);
            Assert.Equal(new[] { "CN=Ann Lee", "CN=Bob Ray" }, appointment.Attendees);
            Assert.Equal(new[] { "2030-01-15", "2030-01-22" }, appointment.RepeatInstanceDates);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void AReservationThatCannotBeReadFailsTheTroll(int selectionMethod)
        {
            Domino.Write(Domino.Reservation("T1", "2030-01-15T09:00:00", "2030-01-15T10:00:00", "No start time")
                .Replace(Domino.Item("StartDateTime", "2030-01-15T09:00:00", "datetime"), ""));
            Rig rig = new Rig(selectionMethod);
            Assert.False(rig.Troll());
            Assert.Empty(rig.Appointments);
        }

        [Theory]
        [InlineData(Domino.ROOM1, "250", false)]
        [InlineData("CN=Room2/O=Acme", "250", true)]
        [InlineData("CN=Room2/O=Acme", "0", false)]
        public void TheViewTrollWaitsForTheFullTextIndex(string unindexedRoom, string maxUnindexed, bool trolled)
        {
            Domino.Write(Domino.Reservation("U1", "2030-01-15T09:00:00", "2030-01-15T10:00:00", "Not indexed yet", unindexedRoom)
                + Domino.Reservation("I1", "2030-01-16T09:00:00", "2030-01-16T10:00:00", "Indexed"), "ftindexed='true' lastftindexed='2026-12-01T10:00:00'");
            Domino.Edit(root => Domino.Database(root, "resource.nsf").Elements("document").First(d => (string)d.Attribute("unid") == "U1").SetAttributeValue("modified", Domino.Now));
            Rig rig = new Rig(1, "MaxUnIndexed", maxUnindexed);
            Assert.Equal(trolled, rig.Troll());
            if (trolled)
            {
                Assert.Equal(new[] { "Indexed" }, rig.Appointments.Select(a => a.txtSubject));
            }
            else
            {
                Assert.Equal("Notes documents are not indexed or up-to-date", rig.Plugin.ErrorDescription);
            }
        }

        [Fact]
        public void ADeletedInstanceRemovesOnlyThatOccurrence()
        {
            Domino.Write(Domino.Reservation("S1", "2030-01-15T09:00:00", "2030-01-15T10:00:00", "Weekly", Domino.ROOM1, "S")
                + Domino.Reservation("S2", "2030-01-22T09:00:00", "2030-01-22T10:00:00", "Weekly", Domino.ROOM1, "S"));
            Rig rig = new Rig();
            Assert.True(rig.Troll(), rig.Plugin.ErrorDescription);
            Assert.Equal(2, rig.Appointments.Count);

            Domino.Edit(root => Domino.Database(root, "resource.nsf").Add(XElement.Parse("<document unid='D1' created='" + Domino.Now + "' modified='" + Domino.Now + "'>"
                + Domino.Item("Form", "DeletedReservation") + Domino.Item("ApptUNID", "S") + Domino.Item("$BusyName", Domino.ROOM1)
                + Domino.Item("RescheduleStartDateTimes", "2030-01-15T09:00:00", "datetime") + "</document>")));
            Assert.True(rig.Troll(), rig.Plugin.ErrorDescription);
            Assert.Equal(new[] { "S2" }, rig.Appointments.Select(a => a.idSCHAppointmentID));
        }
    }
}
