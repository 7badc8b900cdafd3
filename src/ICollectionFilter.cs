/*
 * Declares a COM interface, fixed by its GUID and called through IUnknown, for building a host
 * collection filter: join mode, sort order, parental-control override, conditions, and an ID
 * returned as a BSTR.
 */
using System.Runtime.InteropServices;

namespace Invelos.DVDProfilerPlugin
{
    [Guid("2E7E8A3D-FAB8-4DFD-955A-D9B1F607A58C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICollectionFilter
    {
        void SetJoinWithOr(bool Value);

        bool GetJoinWithOr();

        void SetSortOrder(int Value);

        int GetSortOrder();

        void SetIgnoreParentalControl(bool Value);

        bool GetIgnoreParentalControl();

        void Clear();

        void AddCondition(int ConditionField, int ConditionType, object ConditionValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetID();
    }
}
