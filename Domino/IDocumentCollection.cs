/*
 * Declares the COM-imported collection returned by database searches and view key lookups. It
 * offers a count, a full-text search and first, last and next navigation.
 */
using System;
using System.Runtime.InteropServices;

namespace Domino
{
    [Guid("29131568-2EED-1069-BF5D-00DD011186B7")]
    [ComImport]
    [TypeIdentifier()]
    public interface IDocumentCollection
    {
        int Count { [DispId(1610743808)] get; }
        [DispId(1610743814)]
        void FTSearch([MarshalAs(UnmanagedType.BStr)] [In] string pQuery, [Optional] [DefaultParameterValue(0)] [In] int lMaxDocs);
        [DispId(1610743816)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesDocument GetFirstDocument();
        [DispId(1610743817)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesDocument GetLastDocument();
        /// <summary>
        /// Walk the collection by starting from GetFirstDocument and passing each document this
        /// returns back in as pICurrent.
        /// </summary>
        [DispId(1610743818)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesDocument GetNextDocument([MarshalAs(UnmanagedType.Interface)] [In] NotesDocument pICurrent);
    }
}
