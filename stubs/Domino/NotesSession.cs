// Stand-in for the Notes client and Domino server (the Domino COM classes); not the real product.
// The session of the Notes client named in the DOMINO_DATA file, and a server's database directory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Domino
{
    public class NotesSession : ISession
    {
        private readonly XElement root;
        private readonly XElement client;

        /// <summary>Throws where no Notes client is installed (no DOMINO_DATA file).</summary>
        public NotesSession()
        {
            root = DominoData.Load();
            client = root.Element("client");
        }

        public string UserName
        {
            get { return DominoData.Attribute(client, "user"); }
        }

        public string CommonUserName
        {
            get { return DominoData.Attribute(client, "common"); }
        }

        public string NotesVersion
        {
            get { return DominoData.Attribute(client, "version"); }
        }

        public int NotesBuildVersion
        {
            get { return int.Parse(DominoData.Attribute(client, "build")); }
        }

        public void Initialize(string pPassword = "")
        {
            if (pPassword != DominoData.Attribute(client, "password"))
            {
                throw new COMException("Notes error: Wrong Password. (Passwords are case sensitive - be sure to use correct upper and lower case.)");
            }
        }

        public string GetEnvironmentString(string pName, bool bisSystem = false)
        {
            // bisSystem is ignored, whereas Notes puts a dollar sign before the name when it is
            // false.
            XElement env = client.Elements("env").FirstOrDefault(e => DominoData.SameName(DominoData.Attribute(e, "name"), pName));
            return DominoData.Attribute(env, "value");
        }

        /// <summary>The database at that path on that server; null where missing, unless created.</summary>
        public NotesDatabase GetDatabase(string pServer, string pFile, bool bCreateonfail = true)
        {
            XElement server = Server(pServer);
            if (server == null)
            {
                return null;
            }
            XElement database = server.Elements("database").FirstOrDefault(d => DominoData.SameName(DominoData.Attribute(d, "path"), pFile));
            if (database == null && bCreateonfail)
            {
                database = new XElement("database", new XAttribute("path", pFile), new XAttribute("title", ""));
                server.Add(database);
            }
            return database == null ? null : new NotesDatabase(this, database);
        }

        public NotesDbDirectory GetDbDirectory(string pServer)
        {
            XElement server = Server(pServer);
            return new NotesDbDirectory(this, server == null ? new List<XElement>() : server.Elements("database").ToList());
        }

        /// <summary>Reads the text as the culture writes dates and times, or ISO 8601.</summary>
        public NotesDateTime CreateDateTime(string pDate)
        {
            return new NotesDateTime(DateTime.Parse(pDate, CultureInfo.CurrentCulture));
        }

        private XElement Server(string name)
        {
            return root.Elements("server").FirstOrDefault(s => DominoData.SameName(DominoData.Attribute(s, "name"), name ?? ""));
        }
    }

    public class NotesDbDirectory
    {
        private readonly NotesSession session;
        private readonly List<XElement> databases;
        private int next;

        internal NotesDbDirectory(NotesSession session, List<XElement> databases)
        {
            this.session = session;
            this.databases = databases;
        }

        public NotesDatabase GetFirstDatabase(DB_TYPES type)
        {
            // The type argument is ignored, so every database of the server is listed, whereas
            // Notes returns only databases of the requested type, such as templates.
            next = 0;
            return GetNextDatabase();
        }

        public NotesDatabase GetNextDatabase()
        {
            return next < databases.Count ? new NotesDatabase(session, databases[next++]) : null;
        }
    }

    public class NotesDateTime
    {
        internal readonly DateTime Value;

        internal NotesDateTime(DateTime value)
        {
            Value = value;
        }
    }
}
