// Stand-in for the Notes client and Domino server (the Domino COM classes); not the real product.
// Views (the documents their selection formula selects, looked up by their key item), document
// collections, view entries, and the full-text queries that narrow them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Domino
{
    public class NotesView : IView
    {
        private readonly NotesDatabase database;
        private readonly XElement element;
        private List<NotesDocument> documents;

        internal NotesView(NotesDatabase database, XElement element)
        {
            this.database = database;
            this.element = element;
            NotesFormula selection = new NotesFormula(DominoData.Attribute(element, "selection"));
            documents = database.Documents.Where(selection.Selects).ToList();
        }

        public string Name
        {
            get { return DominoData.Attribute(element, "name"); }
            set { element.SetAttributeValue("name", value); }
        }

        public int EntryCount
        {
            get { return documents.Count; }
        }

        public NotesViewEntryCollection AllEntries
        {
            get { return new NotesViewEntryCollection(documents); }
        }

        public NotesDocument GetFirstDocument()
        {
            return documents.FirstOrDefault();
        }

        public NotesDocument GetNextDocument(NotesDocument pICurrent)
        {
            return DominoData.Next(documents, pICurrent);
        }

        /// <summary>The documents whose key item equals the key (case-insensitive), or starts with it where not exact.</summary>
        public NotesDocumentCollection GetAllDocumentsByKey(object Keys, bool bExact = false)
        {
            // Notes matches keys against the view's sorted columns and takes an array of keys for
            // several columns, whereas the stub turns Keys into one string and matches it against
            // the item named by the view's key attribute.
            string key = Convert.ToString(Keys);
            string keyItem = DominoData.Attribute(element, "key");
            return new NotesDocumentCollection(database, documents.Where(d => ((object[])d.GetItemValue(keyItem)).Any(v => bExact
                ? string.Equals(Convert.ToString(v), key, StringComparison.OrdinalIgnoreCase)
                : Convert.ToString(v).StartsWith(key, StringComparison.OrdinalIgnoreCase))));
        }

        public int FTSearch(string pQuery, int lMaxDocs = 0)
        {
            documents = NotesFullText.Filter(database, documents, pQuery, lMaxDocs);
            return documents.Count;
        }
    }

    public class NotesDocumentCollection : IDocumentCollection
    {
        private readonly NotesDatabase database;
        private List<NotesDocument> documents;

        internal NotesDocumentCollection(NotesDatabase database, IEnumerable<NotesDocument> documents)
        {
            this.database = database;
            this.documents = documents.ToList();
        }

        public int Count
        {
            get { return documents.Count; }
        }

        public void FTSearch(string pQuery, int lMaxDocs = 0)
        {
            documents = NotesFullText.Filter(database, documents, pQuery, lMaxDocs);
        }

        public NotesDocument GetFirstDocument()
        {
            return documents.FirstOrDefault();
        }

        public NotesDocument GetLastDocument()
        {
            return documents.LastOrDefault();
        }

        public NotesDocument GetNextDocument(NotesDocument pICurrent)
        {
            return DominoData.Next(documents, pICurrent);
        }
    }

    public class NotesViewEntryCollection
    {
        private readonly List<NotesDocument> documents;

        internal NotesViewEntryCollection(List<NotesDocument> documents)
        {
            this.documents = documents;
        }

        public int Count
        {
            get { return documents.Count; }
        }

        public NotesViewEntry GetFirstEntry()
        {
            return Entry(0);
        }

        public NotesViewEntry GetNextEntry(NotesViewEntry entry)
        {
            return Entry(entry.Index + 1);
        }

        public NotesViewEntry GetLastEntry()
        {
            return Entry(documents.Count - 1);
        }

        private NotesViewEntry Entry(int index)
        {
            return index >= 0 && index < documents.Count ? new NotesViewEntry(documents[index], index) : null;
        }
    }

    public class NotesViewEntry
    {
        internal readonly int Index;
        private readonly NotesDocument document;

        internal NotesViewEntry(NotesDocument document, int index)
        {
            this.document = document;
            Index = index;
        }

        public NotesDocument Document
        {
            get { return document; }
        }
    }

    /// <summary>
    /// Full-text queries: "FIELD item op value" terms joined by AND / OR, read left to right; ops are
    /// = &gt; &gt;= &lt; &lt;= and Contains; _RevisionDate is the last save; dates compare by day. Only indexed
    /// documents are found.
    /// </summary>
    internal static class NotesFullText
    {
        public static List<NotesDocument> Filter(NotesDatabase database, IEnumerable<NotesDocument> documents, string query, int max)
        {
            string[] parts = Regex.Split(query.Trim(), @"\s+(AND|OR)\s+");
            IEnumerable<NotesDocument> found = documents.Where(d => database.Indexed(d) && Matches(d, parts));
            return (max > 0 ? found.Take(max) : found).ToList();
        }

        private static bool Matches(NotesDocument document, string[] parts)
        {
            bool result = Term(document, parts[0]);
            for (int i = 1; i < parts.Length; i += 2)
            {
                result = parts[i] == "AND" ? result && Term(document, parts[i + 1]) : result || Term(document, parts[i + 1]);
            }
            return result;
        }

        private static bool Term(NotesDocument document, string term)
        {
            Match match = Regex.Match(term, @"^FIELD\s+([\w$]+)\s*(>=|<=|=|>|<|Contains\b)\s*(.*)$", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                throw new COMException("Notes error: Query is not understandable: " + term);
            }
            string item = match.Groups[1].Value;
            string op = match.Groups[2].Value;
            string text = match.Groups[3].Value.Trim().Trim('"');
            object[] values = item.Equals("_RevisionDate", StringComparison.OrdinalIgnoreCase) ? new object[] { document.Modified }
                : document.HasItem(item) ? (object[])document.GetItemValue(item) : new object[0];
            return values.Any(v => Compare(v, op, text));
        }

        private static bool Compare(object value, string op, string text)
        {
            if (op.Equals("Contains", StringComparison.OrdinalIgnoreCase))
            {
                return Convert.ToString(value).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
            }
            DateTime date;
            double number;
            int order;
            if (value is DateTime && DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
            {
                order = ((DateTime)value).Date.CompareTo(date.Date);
            }
            else if (value is double && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                order = ((double)value).CompareTo(number);
            }
            else if (value is string)
            {
                order = string.Compare((string)value, text, StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                return false;
            }
            return NotesFormula.Holds(op, order);
        }
    }
}
