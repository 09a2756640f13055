/*
 * Declares the COM-imported session interface, the starting point for databases, database
 * directories, date-time values and environment strings. It also exposes the user's names and
 * version details. The objects it returns feed the other interfaces. For example, a NotesDateTime
 * from CreateDateTime is what Search and GetModifiedDocuments expect.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Domino
{
    [Guid("29131578-2EED-1069-BF5D-00DD011186B7")]
    [ComImport]
    [DefaultMember("UserName")]
    [TypeIdentifier()]
    public interface ISession
    {
        string UserName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0)] get; }
        string CommonUserName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1610743809)] get; }
        string NotesVersion { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1610743823)] get; }
        int NotesBuildVersion { [DispId(1610743821)] get; }

        /// <summary>
        /// Leaving out bCreateonfail passes true.
        /// </summary>
        [DispId(1610743841)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesDatabase GetDatabase([MarshalAs(UnmanagedType.BStr)] [In] string pServer, [MarshalAs(UnmanagedType.BStr)] [In] string pFile, [Optional] [DefaultParameterValue(true)] [In] bool bCreateonfail);
        
        /// <summary>
        /// Leaving out bisSystem passes false.
        /// </summary>
        [DispId(1610743843)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetEnvironmentString([MarshalAs(UnmanagedType.BStr)] [In] string pName, [Optional] [DefaultParameterValue(false)] [In] bool bisSystem);
        
        [DispId(1610743842)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesDbDirectory GetDbDirectory([MarshalAs(UnmanagedType.BStr)] [In] string pServer);
        
        [DispId(1610743832)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesDateTime CreateDateTime([MarshalAs(UnmanagedType.BStr)] [In] string pDate);
        
        /// <summary>
        /// Omitting the password sends an empty string.
        /// </summary>
        [DispId(1610743845)]
        void Initialize([MarshalAs(UnmanagedType.BStr)] [Optional] [DefaultParameterValue("")] [In] string pPassword);
    }
}
