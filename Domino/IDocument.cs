/*
 * Declares the COM-imported document interface. It reads and writes items by name, reads
 * timestamps and deletion state, and saves or sends the document. Documents reach it from the
 * database, collection and view interfaces. Items, Created, LastModified and GetItemValue return
 * VARIANTs typed dynamic, so code using them binds late and any member mistake surfaces only at
 * run time.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Domino
{
    [Guid("29131567-2EED-1069-BF5D-00DD011186B7")]
    [ComImport]
    [DefaultMember("UniversalID")]
    [TypeIdentifier()]
    public interface IDocument
    {
        /// <summary>
        /// DispId 0 makes the universal ID the default value, matching DefaultMember. Unlike the
        /// other properties, it also has a setter.
        /// </summary>
        string UniversalID { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(0)] set; }
        dynamic Items { [return: MarshalAs(UnmanagedType.Struct)] [DispId(1610743827)] get; }
        dynamic Created { [return: MarshalAs(UnmanagedType.Struct)] [DispId(1610743810)] get; }
        dynamic LastModified { [return: MarshalAs(UnmanagedType.Struct)] [DispId(1610743830)] get; }
        bool IsDeleted { [DispId(1610743820)] get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743848)]
        NotesItem AppendItemValue([MarshalAs(UnmanagedType.BStr)] [In] string pName, [MarshalAs(UnmanagedType.Struct)] [In] object Value);
        [DispId(1610743854)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesRichTextItem CreateRichTextItem([MarshalAs(UnmanagedType.BStr)] [In] string pName);
        [DispId(1610743858)]
        [return: MarshalAs(UnmanagedType.Struct)]
        dynamic GetItemValue([MarshalAs(UnmanagedType.BStr)] [In] string pName);
        [DispId(1610743859)]
        bool HasItem([MarshalAs(UnmanagedType.BStr)] [In] string pName);
        [DispId(1610743866)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NotesItem ReplaceItemValue([MarshalAs(UnmanagedType.BStr)] [In] string pName, [MarshalAs(UnmanagedType.Struct)] [In] object Value);
        /// <summary>
        /// C# callers may omit bMarkread, which then passes false.
        /// </summary>
        [DispId(1610743867)]
        bool Save([In] bool bForce, [In] bool bMakeresponse, [Optional] [DefaultParameterValue(false)] [In] bool bMarkread);
        /// <summary>
        /// Because this is a ComImport interface, C# lets callers omit ref on pRecipients or leave
        /// it out entirely. In that case an empty string is sent.
        /// </summary>
        [DispId(1610743868)]
        void Send([In] bool bAttachform, [Optional] [DefaultParameterValue("")] [In] [MarshalAs(UnmanagedType.Struct)] ref object pRecipients);
    }
}
