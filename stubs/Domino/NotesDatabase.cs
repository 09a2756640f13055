// Stand-in for the Notes client and Domino server (the Domino COM classes); not the real product.
// A database of the DOMINO_DATA file: its views, documents, searches and full-text index state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Domino
{
    public class NotesDatabase : IDatabase
    {
        internal readonly NotesSession Session;
        internal readonly XElement Element;

        internal NotesDatabase(NotesSession session, XElement element)
        {
            Session = session;
            Element = element;
        }

        public string FilePath
        {
            get { return DominoData.Attribute(Element, "path").Replace('/', '\\'); }
        }

        public string FileName
        {
            get { return FilePath.Substring(FilePath.LastIndexOf('\\') + 1); }
        }

        public string Title
        {
            get { return DominoData.Attribute(Element, "title"); }
            set { Element.SetAttributeValue("title", value); }
        }

        public object Views
        {
            get { return Element.Elements("view").Select(v => new NotesView(this, v)).ToArray(); }
        }

        /// <summary>The last time a document was saved.</summary>
        public dynamic LastModified
        {
            get { return Documents.Select(d => d.Modified).DefaultIfEmpty(DateTime.MinValue).Max(); }
        }

        /// <summary>Without lastftindexed the index is current.</summary>
        public dynamic LastFTIndexed
        {
            get { return IndexedTime; }
        }

        private DateTime IndexedTime
        {
            get
            {
                string indexed = DominoData.Attribute(Element, "lastftindexed");
                return indexed.Length == 0 ? (DateTime)LastModified : DominoData.ParseTime(indexed);
            }
        }

        public bool IsFTIndexed
        {
            get { return DominoData.Attribute(Element, "ftindexed") == "true"; }
        }

        /// <summary>A new document with its UNID; it joins the database when saved.</summary>
        public NotesDocument CreateDocument()
        {
            return new NotesDocument(this, new XElement("document", new XAttribute("unid", Guid.NewGuid().ToString("N").ToUpperInvariant())));
        }

        public NotesView GetView(string pName)
        {
            XElement view = Element.Elements("view").FirstOrDefault(v => DominoData.SameName(DominoData.Attribute(v, "name"), pName));
            return view == null ? null : new NotesView(this, view);
        }

        public NotesDocument GetDocumentByUNID(string pUnid)
        {
            return Documents.FirstOrDefault(d => string.Equals(d.UniversalID, pUnid, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The documents the formula selects and, where pIDt is given, that were saved after it.</summary>
        public NotesDocumentCollection Search(string pFormula, NotesDateTime pIDt, int lMax)
        {
            NotesFormula formula = new NotesFormula(pFormula);
            IEnumerable<NotesDocument> found = Documents.Where(d => (pIDt == null || d.Modified > pIDt.Value) && formula.Selects(d));
            return new NotesDocumentCollection(this, lMax > 0 ? found.Take(lMax) : found);
        }

        public NotesDocumentCollection GetModifiedDocuments(NotesDateTime pDTSince = null, DBMOD_TYPES noteClass = DBMOD_TYPES.DBMOD_DOC_DATA)
        {
            return new NotesDocumentCollection(this, Documents.Where(d => pDTSince == null || d.Modified > pDTSince.Value));
        }

        internal IEnumerable<NotesDocument> Documents
        {
            get { return Element.Elements("document").Select(d => new NotesDocument(this, d)); }
        }

        /// <summary>Whether the full-text index holds the document as it was last saved.</summary>
        internal bool Indexed(NotesDocument document)
        {
            return DominoData.Attribute(Element, "lastftindexed").Length == 0 || document.Modified <= IndexedTime;
        }
    }
}
