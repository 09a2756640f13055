// Stand-in for the RMS host's plug-in SDK (AMX.RMS.Plugin.Scheduling): the scheduling plug-in
// interface, the per-room settings base and the About window. Written from the plug-in's calls;
// not the real SDK.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AMX.RMS.Plugin.Scheduling
{
    public interface ISCHPlugin
    {
        string Name { get; }
        string DisplayName { get; }
        string Version { get; }
        string VersionDate { get; }
        string CompanyName { get; }
        string ErrorDescription { get; }
        string Description { get; }
        string DLLName { get; }
        string LegalTrademarks { get; }
        string LegalCopyright { get; }
        string Path { get; }
        long Instance { get; }
        string Owner { get; }
        string Comments { get; }
        string HelpFile { get; }
        bool GlobalConfigSupported { get; }
        string ASPRoomConfigPage { get; }
        bool GlobalConfigRequired { get; }
        bool ApptNotificationsSupported { get; }
        bool AutoHandleApptNotifications { get; }
        bool Initialize(ref object oPluginHost);
        bool Register();
        bool Registered();
        bool Unregister();
        void Terminate();
        void About();
        bool DisplayGlobalConfig();
        bool DisplayRoomConfigUI(ref object oRoom);
        bool BeginTrollingProcess();
        bool EndTrollingProcess();
        bool ProcessAppointments(ref object oRoom);
        bool ProcessAppointmentNotification(ref object oAppointment, ref object oNotifyMsg);
        bool AddPostedAppointment(object oRoom, ref object oAppointment, bool bBypassConflictCheck);
        bool ModifyAppointment(object oRoom, object oAppointment, bool bBypassConflictCheck);
    }

    /// <summary>A room's scheduling values, kept by the host for that room.</summary>
    public class SCHRoomSettingsBase
    {
        private readonly RMSPluginHost pluginHost;
        private readonly RMSRoom room;
        private bool configured;

        public SCHRoomSettingsBase(RMSPluginHost pluginHost, RMSRoom room)
        {
            this.pluginHost = pluginHost;
            this.room = room;
        }

        /// <summary>True once the host holds a configuration for the room.</summary>
        public bool Configured
        {
            get { return configured; }
        }

        public virtual void LoadSettings()
        {
            configured = pluginHost.Host.RoomSettings.ContainsKey(room.idRoomID);
        }

        public virtual void SaveSettings()
        {
            if (!configured)
            {
                pluginHost.Host.RoomSettings[room.idRoomID] = new Dictionary<string, string>();
                configured = true;
            }
        }

        public string GetValue(string key, string defaultValue)
        {
            Dictionary<string, string> values;
            string value;
            if (pluginHost.Host.RoomSettings.TryGetValue(room.idRoomID, out values) && values.TryGetValue(key, out value))
            {
                return value;
            }
            return defaultValue;
        }

        public void SetValue(string key, string value)
        {
            pluginHost.Host.SetRoomSetting(room.idRoomID, key, value);
        }
    }
}

namespace AMX.RMS.Plugin.Scheduling.Forms
{
    /// <summary>A plain window with the plug-in's names, version and legal notes.</summary>
    public class AboutPluginForm : Form
    {
        public AboutPluginForm(ISCHPlugin plugin)
        {
            Text = "About " + plugin.DisplayName;
            Size = new Size(420, 260);
            StartPosition = FormStartPosition.CenterScreen;
            Label info = new Label();
            info.Dock = DockStyle.Fill;
            info.Padding = new Padding(10);
            info.Text = string.Join(Environment.NewLine, plugin.DisplayName, "Version " + plugin.Version + " (" + plugin.VersionDate + ")",
                plugin.CompanyName, plugin.Description, plugin.LegalCopyright, plugin.LegalTrademarks, plugin.Comments);
            Button ok = new Button();
            ok.Text = "OK";
            ok.Dock = DockStyle.Bottom;
            ok.DialogResult = DialogResult.OK;
            Controls.Add(info);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
