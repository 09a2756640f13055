/*
 * Lists numeric item type codes as named values.
 */
using log4net;
using Domino;

namespace SyviVan
{
    /// <summary>
    /// The codes are not separate bits, so compare them with equality. For example, Text 1280 &amp;
    /// DATETIMES 1024 gives 1024, not zero. UNKNOWN is 0, which is also the default value of a
    /// field of this type.
    /// </summary>
    public enum NOTES_IT_TYPE
    {
        ERRORITEM = 256,
        UNAVAILABLE = 512,
        Text = 1280,
        NUMBERS = 768,
        DATETIMES = 1024,
        Names = 1074,
        Readers = 1075,
        Authors = 1076,
        RICHTEXT = 1,
        USERID = 1792,
        Formula = 1536,
        COLLATION = 2,
        NOTEREFS = 4,
        NOTELINKS = 7,
        ATTACHMENT = 1084,
        OTHEROBJECT = 1085,
        UNKNOWN = 0,
        ICON = 6,
        SIGNATURE = 8,
        USERDATA = 14,
        EMBEDDEDOBJECT = 1090,
        QUERYCD = 15,
        ACTIONCD = 16,
        ASSISTANTINFO = 17,
        VIEWMAPDATA = 18,
        VIEWMAPLAYOUT = 19,
        LSOBJECT = 20,
        HTML = 21,
        MIME_PART = 25
    }
}
