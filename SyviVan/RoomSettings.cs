/*
 * Holds one room's scheduling settings on top of the plugin host's SCHRoomSettingsBase, reading
 * and writing them with the base GetValue and SetValue. LoadSettings reads the busy name and
 * splits it into a resource name and a site, then reads the database title, path and schedule
 * type. SaveSettings writes back four stored values. Both call the base method first. Errors are
 * logged to the host rather than thrown.
 */
using System;
using AMX.RMS.Plugin;
using AMX.RMS.Plugin.Scheduling;

namespace SyviVan
{
    public class RoomSettings : SCHRoomSettingsBase
	{
        /// <summary>
        /// Schedule types are stored as text; only "1" makes IsResource true, so "2" or any other
        /// loaded value counts as mailbox-style.
        /// </summary>
        public const string SCHEDULE_TYPE_RESOURCE = "1";
        public const string SCHEDULE_TYPE_MAILBOX = "2";

        /// <summary>
        /// Used only to post error messages from LoadSettings and SaveSettings.
        /// </summary>
        private RMSPluginHost pluginHost = null;
		private PluginSettings pluginSettings = null;

		private string resource = string.Empty;
		private string databaseTitle = string.Empty;
		private string databasePath = string.Empty;

		private string busyName = string.Empty;
		/// <summary>
		/// Derived from busyName on load and never saved; both stay empty when the busy name has no
		/// "/O=".
		/// </summary>
		private string resourceName = string.Empty;
		private string site = string.Empty;
		private string scheduleType = SCHEDULE_TYPE_RESOURCE;

		public RoomSettings(ref RMSPluginHost PluginHost, ref RMSRoom Room, ref PluginSettings PluginSettings) : base(PluginHost, Room)
		{
            pluginHost = PluginHost;
			pluginSettings = PluginSettings;
		}

		public string DatabaseTitle
		{
			get
			{
				return databaseTitle;
			}
		}

		public string Site
		{
			get
			{
				return site;
			}
		}
		public string ResourceName
		{
			get
			{
				return resourceName;
			}
		}
		public string ScheduleType
		{
			get
			{
				return scheduleType;
			}
		}
		public string DatabasePath
		{
			get
			{
				return databasePath;
			}
		}
		public string BusyName
		{
			get
			{
				return busyName;
			}
		}

		public bool IsResource
		{
			get
			{
				if(scheduleType == SCHEDULE_TYPE_RESOURCE)
					return true;
				return false;
			}
		}

		public override void LoadSettings()
		{
			base.LoadSettings();

			try
			{
                busyName = GetValue(PluginCommon.ROOM_SETTING_BUSY_NAME, "");
				if((busyName != null) && (busyName.Length > 0))
				{
					// For example, "CN=Room1/O=Site" has "/O=" at 8. resourceName becomes
					// "CN=Room1", then "Room1", and site becomes "Site". An "/OU=" before it is
					// kept in resourceName.
					int site_loc = busyName.IndexOf("/O=");
					if(site_loc >= 0)
					{
						resourceName = busyName.Substring(0, site_loc);

						if((resourceName != null) && (resourceName.Length > 0))
						{
							int location = resourceName.IndexOf("CN=");
							if(location >= 0)
							{
								// The length runs from just after "CN=" up to "/O=". If "CN=" is
								// absent, the whole prefix stays as the resource name.
								resourceName = resourceName.Substring(location + 3, site_loc-location-3);
							}
						}

						// The +3 skips "/O=".
						site = busyName.Substring(site_loc + 3);
					}
				}

                // If a GetValue call throws, the values after it keep their earlier contents.
                databaseTitle = GetValue(PluginCommon.ROOM_SETTING_DATABASE_TITLE, "");
                databasePath = GetValue(PluginCommon.ROOM_SETTING_DATABASE_PATH, "");
                // A missing schedule type falls back to resource scheduling.
                scheduleType = GetValue(PluginCommon.ROOM_SETTING_SCHEDULE_TYPE, SCHEDULE_TYPE_RESOURCE);
			}
			catch(Exception ex)
			{
				pluginHost.DebugPost(RMSDebugMessageType.Error, "Error encountered in RoomSettings::LoadSettings() - " + ex.Message);
			}
		}
		public override void SaveSettings()
		{
			base.SaveSettings();

			try
			{
                // Only the stored values are written; resourceName and site are rebuilt from the
                // busy name on the next load.
                SetValue(PluginCommon.ROOM_SETTING_BUSY_NAME, BusyName);
				SetValue(PluginCommon.ROOM_SETTING_DATABASE_TITLE, DatabaseTitle);
				SetValue(PluginCommon.ROOM_SETTING_DATABASE_PATH, DatabasePath);
                SetValue(PluginCommon.ROOM_SETTING_SCHEDULE_TYPE, ScheduleType); 
			}
			catch (Exception ex)
			{
				pluginHost.DebugPost(RMSDebugMessageType.Error, "Error encountered in RoomSettings::SaveSettings() - " + ex.Message);
			}
		}
	}
}
