// Stand-in for DVD Profiler's plug-in API (Invelos), which no registry serves: only the members PTouchLabel calls,
// their signatures read off its calls. The host stand-in in DVDProfilerHost/ implements the host's side.
namespace Invelos.DVDProfilerPlugin
{
    public interface IDVDProfilerPlugin
    {
        void Load(IDVDProfilerAPI DVDProAPI);

        void Unload();

        void HandleEvent(int EventType, object EventData);
    }

    public interface IDVDProfilerPluginInfo
    {
        string GetName();

        string GetDescription();

        string GetAuthorName();

        string GetAuthorWebsite();

        int GetPluginAPIVersion();

        int GetVersionMajor();

        int GetVersionMinor();
    }

    public interface IDVDProfilerPluginHostWindow
    {
        int GetWindowHandle();
    }

    public interface IDVDProfilerAPI
    {
        void RegisterForEvent(int EventType);

        string RegisterMenuItem(int FormID, int MenuID, string ParentMenu, string MenuItemName, int EventID);

        void UnregisterMenuItem(string MenuToken);

        void AssignMenuItemToToolbar(string MenuToken, string ToolbarName, bool Visible);

        void SetMenuGlyph(string MenuToken, byte[] LargeGlyph, byte[] SmallGlyph, string Caption, string Hint);

        IDVDProfilerPluginHostWindow CreateHostWindow(string Caption);

        IDVDInfo GetDisplayedDVD();

        object GetFlaggedProfileIDs();

        void DVDByProfileID(out IDVDInfo DVD, string ProfileID, int FormID, int Reserved);
    }

    public interface IDVDInfo
    {
        string GetProfileID();

        string GetFormattedProfileID();

        string GetTitle();

        string GetSortTitle();

        string GetOriginalTitle();

        string GetEdition();

        string GetFormattedRating();

        string GetCollectionNumber();

        int GetSRPCurrency();

        int GetSRPValue();

        int GetPurchasePriceCurrency();

        int GetPurchasePriceValue();

        int GetRuntime();

        void GetMediaTypes(out bool DVD, out bool HDDVD, out bool BluRay);

        void GetReview(out int Film, out int Video, out int Audio, out int Extras);

        string GetFormattedGenres();

        int GetCastCount();

        void GetCastByIndex(int Index, out string FirstName, out string MiddleName, out string LastName, out int BirthYear, out string Role, out string CreditedAs, out bool Voice, out bool Uncredited);

        int GetDiscCount();

        void GetDiscByIndex(int Index, out string DescriptionSideA, out string DescriptionSideB, out string DiscIDSideA, out string DiscIDSideB, out string LabelSideA, out string LabelSideB, out bool DualLayeredSideA, out bool DualLayeredSideB, out string Location, out string Slot);

        string GetCoverImageFilename(bool Front, bool Thumbnail);
    }
}
