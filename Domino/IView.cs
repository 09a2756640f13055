/*
 * Declares the COM-imported view interface: its name and entry count, all entries, document
 * navigation, key lookups and full-text search. GetAllDocumentsByKey yields a
 * NotesDocumentCollection, which is then read through the collection interface.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Domino
{
    [Guid("29131579-2EED-1069-BF5D-00DD011186B7")]
    [ComImport]
    [DefaultMember("Name")]
    [TypeIdentifier()]
    public interface IView
    {
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(0)] set; }
        int EntryCount { [DispId(1610743876)] get; }
        NotesViewEntryCollection AllEntries { [return: MarshalAs(UnmanagedType.Interface)] [DispId(1610743809)] get; }

        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743853)]
        NotesDocument GetFirstDocument();
        
        /// <summary>
        /// Pass in the document last returned by GetFirstDocument or by this method to step
        /// forward.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743855)]
        NotesDocument GetNextDocument([MarshalAs(UnmanagedType.Interface)] [In] NotesDocument pICurrent);
        
        /// <summary>
        /// Keys travels as a VARIANT, so its runtime type decides what the server receives.
        /// Omitting bExact passes false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743847)]
        NotesDocumentCollection GetAllDocumentsByKey([MarshalAs(UnmanagedType.Struct)] [In] object Keys, [Optional] [DefaultParameterValue(false)] [In] bool bExact);
        
        [DispId(1610743846)]
        int FTSearch([MarshalAs(UnmanagedType.BStr)] [In] string pQuery, [Optional] [DefaultParameterValue(0)] [In] int lMaxDocs);
    }
}
