using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AMX.RMS.Plugin;
using Xunit;

namespace SyviVan.Tests
{
    /// <summary>What the configuration and mapping windows rest on: the connection and the listings of LotusNotesAPI.</summary>
    public class ConfigurationTests
    {
        [Fact]
        public void ConnectTellsAWrongPasswordFromAnUnknownServer()
        {
            Domino.Write("");
            LotusNotesAPI server = new LotusNotesAPI("", "", "resource.nsf");
            Assert.Equal(1, server.connect("secret", Domino.SERVER));
            Assert.True(server.IsConnected);
            Assert.Equal("Jane Doe", server.CommonUserName);
            Assert.Equal("405", server.NotesBuildVersion);
            Assert.Equal(-1, new LotusNotesAPI().connect("wrong", Domino.SERVER));
            Assert.Equal(-2, new LotusNotesAPI().connect("secret", "Nowhere/Acme"));
        }

        [Fact]
        public void TheConnectionListsDatabasesViewsItemsAndResources()
        {
            Domino.Write(Domino.Reservation("A1", "2030-01-15T09:00:00", "2030-01-15T10:00:00", "Planning"));
            LotusNotesAPI server = new LotusNotesAPI("", "", "resource.nsf");
            Assert.Equal(1, server.connect("secret", Domino.SERVER));

            Assert.Equal(new[] { "Ann Lee   (mail\\alee.nsf)", "Directory   (names.nsf)", "Resource Reservations   (resource.nsf)" },
                server.getDatabases("", false, true).Select(d => d.DisplayName));
            Assert.Equal(new[] { "($Reservations)", "($Rooms)", "DeletedReservations" }, server.openViews(Domino.SERVER, "resource.nsf").Select(v => v.Name));

            NotesItemInfo start = server.getDocItems("($Reservations)", true, Domino.SERVER, "resource.nsf").First(i => i.Name == "StartDateTime");
            Assert.Equal(NOTES_IT_TYPE.DATETIMES, start.Type);
            Assert.Contains("Purpose", server.getDocItems(PluginCommon.MAPPING_SELECTION_FORMULA_DEFAULT, false).Select(i => i.Name));

            NotesItemInfo room = server.getResources().Single();
            Assert.Equal("Room1/Acme", room.DisplayName);
            Assert.Equal(Domino.ROOM1, room.BusyName);
        }

        [Fact]
        public void TheConfigurationWindowConnectsAndSavesTheSettings()
        {
            Domino.Write(Domino.Reservation("A1", "2030-01-15T09:00:00", "2030-01-15T10:00:00", "Planning"));
            Rig rig = new Rig();
            using (GlobalConfigurationDialog dialog = new GlobalConfigurationDialog(new RMSPluginHost(rig.Host), rig.Plugin))
            {
                dialog.Show();
                Assert.Equal(Domino.SERVER, Control<TextBox>(dialog, "txtServer").Text);
                Control<Button>(dialog, "btnConnect").PerformClick();
                Assert.Equal("Connected to Lotus Domino Server successfully.", Control<Label>(dialog, "lblStatus").Text);
                Assert.Equal("Jane Doe", Control<TextBox>(dialog, "txtUserName").Text);
                Assert.Equal("($Reservations)", ((NotesItemInfo)Control<ComboBox>(dialog, "comboViews").SelectedItem).Name);
                Control<CheckBox>(dialog, "chkBlackout").Checked = true;
                Control<Button>(dialog, "btnOK").PerformClick();
            }
            Assert.Equal("true", rig.Host.Settings["BlackoutEnabled"]);
            Assert.Equal("secret", rig.Host.Settings["Password"]);
            Assert.Equal("($Reservations)", rig.Host.Settings["MappingDatabaseView"]);
            Assert.Equal("1", rig.Host.Settings["DocumentSelectionMethod"]);
            Assert.Equal("resource.nsf", rig.Host.Settings["ResourceDB"]);
        }

        [Fact]
        public void TheMappingWindowOffersTheDocumentItems()
        {
            Domino.Write(Domino.Reservation("A1", "2030-01-15T09:00:00", "2030-01-15T10:00:00", "Planning"));
            Rig rig = new Rig();
            RMSPluginHost pluginHost = new RMSPluginHost(rig.Host);
            PluginSettings settings = new PluginSettings(pluginHost);
            settings.LoadSettings();
            LotusNotesAPI server = new LotusNotesAPI("", "", "resource.nsf");
            Assert.Equal(1, server.connect("secret", Domino.SERVER));

            using (MappingDialog dialog = new MappingDialog(pluginHost, rig.Plugin, settings, server))
            {
                dialog.Show();
                ComboBox subject = Control<ComboBox>(dialog, "cboSubject");
                Assert.Equal("Purpose", subject.Text);
                Assert.Contains("RequiredAttendees", subject.Items.Cast<string>());
                Assert.Contains("", subject.Items.Cast<string>());
                subject.Text = "Topic";
                Control<ComboBox>(dialog, "cboLocation").Text = "Location";
                Control<Button>(dialog, "btnOK").PerformClick();
            }
            Assert.Equal("Topic", settings.Mapping.PurposeColumn);
            Assert.Equal("Location", settings.Mapping.LocationColumn);
            Assert.Equal("RequiredAttendees", settings.Mapping.AttendingColumn);
        }

        private static T Control<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }
    }
}
