// Stand-in for the Notes client and Domino server (the Domino COM classes); not the real product.
// A document of the DOMINO_DATA file and its items. Item values are text, numbers or date-times
// (local), one value or several.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Domino
{
    public class NotesDocument : IDocument
    {
        internal readonly NotesDatabase Database;
        internal readonly XElement Element;

        internal NotesDocument(NotesDatabase database, XElement element)
        {
            Database = database;
            Element = element;
        }

        public string UniversalID
        {
            get { return DominoData.Attribute(Element, "unid"); }
            set { Element.SetAttributeValue("unid", value); }
        }

        public dynamic Items
        {
            get { return Element.Elements("item").Select(i => new NotesItem(i)).ToArray(); }
        }

        public dynamic Created
        {
            get { return Time("created"); }
        }

        public dynamic LastModified
        {
            get { return Modified; }
        }

        internal DateTime Modified
        {
            get { return Time("modified"); }
        }

        /// <summary>
        /// Always false in this stub, whereas Notes reports true for a document that has been
        /// deleted.
        /// </summary>
        public bool IsDeleted
        {
            get { return false; }
        }

        /// <summary>The values of the first item of that name; a missing item gives one empty string.</summary>
        public dynamic GetItemValue(string pName)
        {
            XElement item = Item(pName);
            return item == null ? new object[] { "" } : NotesItem.Values(item);
        }

        public bool HasItem(string pName)
        {
            return Item(pName) != null;
        }

        public NotesItem AppendItemValue(string pName, object Value)
        {
            XElement item = NotesItem.Create(pName, Value);
            Element.Add(item);
            return new NotesItem(item);
        }

        public NotesItem ReplaceItemValue(string pName, object Value)
        {
            Element.Elements("item").Where(i => IsNamed(i, pName)).Remove();
            return AppendItemValue(pName, Value);
        }

        public NotesRichTextItem CreateRichTextItem(string pName)
        {
            XElement item = new XElement("item", new XAttribute("name", pName), new XAttribute("type", "richtext"));
            Element.Add(item);
            return new NotesRichTextItem(item);
        }

        /// <summary>Adds a new document to its database, stamps the times and writes the data file.</summary>
        public bool Save(bool bForce, bool bMakeresponse, bool bMarkread = false)
        {
            // The stub ignores bForce, bMakeresponse and bMarkread and always returns true,
            // whereas Notes uses these flags for save conflicts, response documents and read
            // marks, and can return false.
            string now = DominoData.FormatTime(DateTime.Now);
            if (Element.Parent == null)
            {
                Element.SetAttributeValue("created", now);
                Database.Element.Add(Element);
            }
            Element.SetAttributeValue("modified", now);
            DominoData.Save(Element.Document);
            return true;
        }

        /// <summary>Mails the memo: a copy with a PostedDate lands in mail.box on the document's server.</summary>
        public void Send(bool bAttachform, ref object pRecipients)
        {
            // Both arguments are ignored here, whereas in Notes pRecipients names who gets the
            // memo and bAttachform stores the form with it; the copy in mail.box is the stub's
            // only result.
            string server = DominoData.Attribute(Database.Element.Parent, "name");
            NotesDatabase mailBox = Database.Session.GetDatabase(server, "mail.box", true);
            NotesDocument memo = mailBox.CreateDocument();
            memo.Element.Add(Element.Elements("item").Select(i => new XElement(i)));
            memo.ReplaceItemValue("PostedDate", DateTime.Now);
            memo.Save(true, false);
        }

        private DateTime Time(string name)
        {
            string time = DominoData.Attribute(Element, name);
            return time.Length == 0 ? DateTime.MinValue : DominoData.ParseTime(time);
        }

        private XElement Item(string name)
        {
            return Element.Elements("item").FirstOrDefault(i => IsNamed(i, name));
        }

        private static bool IsNamed(XElement item, string name)
        {
            return string.Equals(DominoData.Attribute(item, "name"), name, StringComparison.OrdinalIgnoreCase);
        }
    }

    public class NotesItem
    {
        internal readonly XElement Element;

        internal NotesItem(XElement element)
        {
            Element = element;
        }

        public string Name
        {
            get { return DominoData.Attribute(Element, "name"); }
        }

        public string Text
        {
            get { return string.Join("; ", Values(Element).Select(v => Convert.ToString(v))); }
        }

        /// <summary>The item's type as a NOTES_IT_TYPE code.</summary>
        public int type
        {
            get
            {
                switch (DominoData.Attribute(Element, "type"))
                {
                    case "number": return 768;
                    case "datetime": return 1024;
                    case "richtext": return 1;
                    default: return 1280;
                }
            }
        }

        internal static object[] Values(XElement item)
        {
            string type = DominoData.Attribute(item, "type");
            var texts = item.Elements("value").Any() ? item.Elements("value").Select(v => v.Value) : new[] { item.Value };
            return texts.Select(t => type == "number" ? double.Parse(t, CultureInfo.InvariantCulture)
                : type == "datetime" ? (object)DominoData.ParseTime(t) : t).ToArray();
        }

        /// <summary>An item from text, a number, a date-time (or NotesDateTime), or an array of one of them.</summary>
        internal static XElement Create(string name, object value)
        {
            var values = (value is string || !(value is IEnumerable) ? new[] { value } : ((IEnumerable)value).Cast<object>())
                .Select(v => v is NotesDateTime ? ((NotesDateTime)v).Value : v is DateTime || v is string ? v : Convert.ToDouble(v)).ToList();
            var texts = values.Select(v => v is DateTime ? DominoData.FormatTime((DateTime)v)
                : v is double ? ((double)v).ToString("R", CultureInfo.InvariantCulture) : (string)v).ToList();
            XElement item = new XElement("item", new XAttribute("name", name));
            if (values.Count > 0 && !(values[0] is string))
            {
                item.SetAttributeValue("type", values[0] is DateTime ? "datetime" : "number");
            }
            if (texts.Count == 1)
            {
                item.Value = texts[0];
            }
            else
            {
                item.Add(texts.Select(t => new XElement("value", t)));
            }
            return item;
        }
    }

    public class NotesRichTextItem : NotesItem
    {
        internal NotesRichTextItem(XElement element) : base(element) { }

        public void AppendText(string text)
        {
            Element.Value += text;
        }
    }
}
