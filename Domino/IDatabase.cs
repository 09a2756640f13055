/*
 * Declares the COM-imported database interface. Callers use it to read a database's path, name,
 * title and full-text index state, and to create, look up, search and list documents. Calls go
 * through COM interop to the server object. The NotesDocument, NotesView and
 * NotesDocumentCollection values it returns lead on to the document, view and collection
 * interfaces. The Guid and TypeIdentifier let this local declaration count as the same type as the
 * library's interface.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Domino
{
    [Guid("29131563-2EED-1069-BF5D-00DD011186B7")]
    [ComImport]
    [DefaultMember("FilePath")]
    [TypeIdentifier()]
    public interface IDatabase
    {
        /// <summary>
        /// DispId 0 makes FilePath the default value, as the DefaultMember attribute states.
        /// </summary>
        string FilePath { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0)] get; }
        string FileName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1610743818)] get; }
        string Title { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1610743844)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(1610743844)] set; }
        object Views { [return: MarshalAs(UnmanagedType.Struct)] [DispId(1610743847)] get; }
        /// <summary>
        /// This is marshaled as a VARIANT and typed dynamic, so its members are resolved only at
        /// run time.
        /// </summary>
        dynamic LastFTIndexed { [return: MarshalAs(UnmanagedType.Struct)] [DispId(1610743830)] get; }
        dynamic LastModified { [return: MarshalAs(UnmanagedType.Struct)] [DispId(1610743831)] get; }
        bool IsFTIndexed { [DispId(1610743825)] get; }
        [DispId(1610743850)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesDocument CreateDocument();
        [DispId(1610743866)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesView GetView([MarshalAs(UnmanagedType.BStr)] [In] string pName);
        [DispId(1610743859)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesDocument GetDocumentByUNID([MarshalAs(UnmanagedType.BStr)] [In] string pUnid);
        [DispId(1610743873)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesDocumentCollection Search([MarshalAs(UnmanagedType.BStr)] [In] string pFormula, [MarshalAs(UnmanagedType.Interface)] [In] NotesDateTime pIDt, [In] int lMax);
        /// <summary>
        /// Omitted arguments become null and DBMOD_DOC_DATA, so a bare call passes only the 0x1
        /// flag. Other DBMOD_TYPES values can be combined, for example FORM | VIEW gives 0xC.
        /// </summary>
        [DispId(1610743924)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesDocumentCollection GetModifiedDocuments([MarshalAs(UnmanagedType.Interface)] [Optional] [DefaultParameterValue(null)] [In] NotesDateTime pDTSince, [Optional] [DefaultParameterValue(DBMOD_TYPES.DBMOD_DOC_DATA)] [In] DBMOD_TYPES noteClass);
    }
}
