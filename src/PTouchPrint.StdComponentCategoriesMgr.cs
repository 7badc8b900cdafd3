/*
 * Nested in PTouchPrint, a COM import class whose instances COM creates by the given GUID.
 */
using System.Runtime.InteropServices;

namespace PTouchLabel
{
    public partial class PTouchPrint
    {
        [ComImport]
        [Guid("0002E005-0000-0000-C000-000000000046")]
        internal class StdComponentCategoriesMgr
        {
        }
    }
}
