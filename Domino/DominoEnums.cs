/*
 * Two enums hold numeric codes from the Domino type library. The TypeIdentifier attributes mark
 * them as embedded interop types, so they match the library's own enums.
 */
using System.Runtime.InteropServices;

namespace Domino
{
    [TypeIdentifier("29131520-2eed-1069-bf5d-00dd011186b7", "Domino.DBMOD_TYPES")]
    public enum DBMOD_TYPES
    {
        DBMOD_DOC_FORM = 4,
        DBMOD_DOC_VIEW = 8,
        DBMOD_DOC_ICON = 0x10,
        DBMOD_DOC_ACL = 0x40,
        DBMOD_DOC_DATA = 0x1,
        DBMOD_DOC_HELP = 0x100,
        DBMOD_DOC_AGENT = 0x200,
        DBMOD_DOC_SHAREDFIELD = 0x400,
        DBMOD_DOC_REPLFORMULA = 0x800,
        /// <summary>
        /// 0x7fff sets every bit from 0x1 through 0x4000, so it includes each flag listed above.
        /// </summary>
        DBMOD_DOC_ALL = 0x7fff
    }

    [TypeIdentifier("29131520-2eed-1069-bf5d-00dd011186b7", "Domino.DB_TYPES")]
    public enum DB_TYPES
    {
        REPLICA_CANDIDATE = 1245,
        TEMPLATE_CANDIDATE = 1246,
        DATABASE = 1247,
        /// <summary>
        /// This shares 1247 with DATABASE, so the two names compare equal.
        /// </summary>
        NOTES_DATABASE = 1247,
        TEMPLATE = 1248
    }
}
