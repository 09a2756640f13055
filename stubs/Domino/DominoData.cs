// Stand-in for the Notes client and Domino server (the Domino COM classes); not the real product.
// The whole "server side" is one XML file named by the environment variable DOMINO_DATA: the Notes
// client's user and environment, and each server's databases, views and documents. Times in the
// file are local times, ISO 8601.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Domino
{
    internal static class DominoData
    {
        private static XDocument data;
        private static string loadedPath;
        private static string loadedStamp;

        /// <summary>The data file's root, read again whenever the file changed since it was read or written.</summary>
        public static XElement Load()
        {
            string path = Environment.GetEnvironmentVariable("DOMINO_DATA");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                throw new COMException("Notes client is not installed: DOMINO_DATA names no data file.");
            }
            if (data == null || path != loadedPath || Stamp(path) != loadedStamp)
            {
                data = XDocument.Load(path);
                loadedPath = path;
                loadedStamp = Stamp(path);
            }
            return data.Root;
        }

        /// <summary>Writes the whole file back.</summary>
        public static void Save(XDocument document)
        {
            document.Save(loadedPath);
            loadedStamp = Stamp(loadedPath);
        }

        private static string Stamp(string path)
        {
            FileInfo file = new FileInfo(path);
            return file.LastWriteTimeUtc.Ticks + "/" + file.Length;
        }

        public static DateTime ParseTime(string text)
        {
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }

        public static string FormatTime(DateTime time)
        {
            return time.ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
        }

        public static string Attribute(XElement element, string name)
        {
            XAttribute attribute = element == null ? null : element.Attribute(name);
            return attribute == null ? string.Empty : attribute.Value;
        }

        public static bool SameName(string a, string b)
        {
            return string.Equals(a.Replace('\\', '/'), b.Replace('\\', '/'), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The one after current in list (matched by document), or null.</summary>
        public static NotesDocument Next(List<NotesDocument> list, NotesDocument current)
        {
            int index = current == null ? -1 : list.FindIndex(d => d.Element == current.Element);
            return index >= 0 && index + 1 < list.Count ? list[index + 1] : null;
        }
    }
}
