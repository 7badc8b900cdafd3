// Stand-in for the DVD Profiler host program (Invelos), which runs only on Windows and no registry serves.
// It does the host's part for PTouchLabel and no more: it reads a collection file (plain XML, one <DVD> element a DVD,
// its children named after the IDVDInfo calls they answer), lists the DVDs (the selected one is the displayed DVD,
// the checked ones are flagged), creates PTouchPrint, shows the menu items and toolbar buttons it registers and
// sends it their clicks, and unloads it when the window closes.
using Invelos.DVDProfilerPlugin;
using PTouchLabel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DVDProfilerHost
{
    public class Host : Form, IDVDProfilerAPI
    {
        internal readonly PTouchPrint plugin = new PTouchPrint();
        internal readonly List<int> events = new List<int>();
        internal readonly MenuStrip menu = new MenuStrip { ShowItemToolTips = true };
        internal readonly ToolStrip toolbar = new ToolStrip { ImageScalingSize = new Size(32, 32) };
        internal readonly CheckedListBox dvds = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly Dictionary<string, ToolStripMenuItem> items = new Dictionary<string, ToolStripMenuItem>();
        private readonly Dictionary<string, ToolStripButton> buttons = new Dictionary<string, ToolStripButton>();

        [STAThread]
        public static void Main(string[] args)
        {
            Application.Run(new Host(args[0]));
        }

        public Host(string collection)
        {
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Plugins", "PTouchLabel"));
            string folder = Path.GetDirectoryName(Path.GetFullPath(collection));
            foreach (XElement dvd in XDocument.Load(collection).Root.Elements("DVD"))
                dvds.Items.Add(new DVD(dvd, folder), (bool?)dvd.Attribute("Flagged") ?? false);
            dvds.SelectedIndex = 0;
            Text = "DVD Profiler (stand-in)";
            Size = new Size(640, 400);
            Controls.Add(dvds);
            Controls.Add(toolbar);
            Controls.Add(menu);
            MainMenuStrip = menu;
            Controls.Add(new Label
            {
                Dock = DockStyle.Bottom,
                Height = 40,
                Text = "Plug-in: " + plugin.GetName() + ", version " + plugin.GetVersionMajor() + "." + plugin.GetVersionMinor()
                    + ", by " + plugin.GetAuthorName() + " (" + plugin.GetAuthorWebsite() + ")\n" + plugin.GetDescription()
            });
            plugin.Load(this);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            plugin.Unload();
            base.OnFormClosed(e);
        }

        public void RegisterForEvent(int EventType)
        {
            events.Add(EventType);
        }

        public string RegisterMenuItem(int FormID, int MenuID, string ParentMenu, string MenuItemName, int EventID)
        {
            ToolStripItemCollection level = menu.Items;
            foreach (string name in ParentMenu.Split('\\'))
            {
                ToolStripMenuItem parent = level.OfType<ToolStripMenuItem>().FirstOrDefault(m => m.Text == name);
                if (parent == null)
                    level.Add(parent = new ToolStripMenuItem(name));
                level = parent.DropDownItems;
            }
            ToolStripMenuItem item = new ToolStripMenuItem(MenuItemName, null, (sender, e) => plugin.HandleEvent(100, EventID));
            level.Add(item);
            string token = Guid.NewGuid().ToString();
            items[token] = item;
            return token;
        }

        public void UnregisterMenuItem(string MenuToken)
        {
            items[MenuToken].Owner.Items.Remove(items[MenuToken]);
            items.Remove(MenuToken);
            if (buttons.ContainsKey(MenuToken))
                toolbar.Items.Remove(buttons[MenuToken]);
            buttons.Remove(MenuToken);
        }

        public void AssignMenuItemToToolbar(string MenuToken, string ToolbarName, bool Visible)
        {
            ToolStripMenuItem item = items[MenuToken];
            buttons[MenuToken] = new ToolStripButton(item.Text, null, (sender, e) => item.PerformClick()) { Visible = Visible };
            toolbar.Items.Add(buttons[MenuToken]);
        }

        public void SetMenuGlyph(string MenuToken, byte[] LargeGlyph, byte[] SmallGlyph, string Caption, string Hint)
        {
            items[MenuToken].Image = Image.FromStream(new MemoryStream(SmallGlyph));
            items[MenuToken].ToolTipText = Hint;
            if (!buttons.ContainsKey(MenuToken))
                return;
            buttons[MenuToken].Image = Image.FromStream(new MemoryStream(LargeGlyph));
            buttons[MenuToken].ToolTipText = Hint;
        }

        public IDVDProfilerPluginHostWindow CreateHostWindow(string Caption)
        {
            HostWindow window = new HostWindow { Text = Caption, Visible = false };
            Controls.Add(window);
            return window;
        }

        public IDVDInfo GetDisplayedDVD()
        {
            return (IDVDInfo)dvds.SelectedItem;
        }

        public object GetFlaggedProfileIDs()
        {
            return dvds.CheckedItems.Cast<DVD>().Select(dvd => (object)dvd.GetProfileID()).ToArray();
        }

        public void DVDByProfileID(out IDVDInfo DVD, string ProfileID, int FormID, int Reserved)
        {
            DVD = dvds.Items.Cast<DVD>().FirstOrDefault(dvd => dvd.GetProfileID() == ProfileID);
        }
    }

    public class HostWindow : Panel, IDVDProfilerPluginHostWindow
    {
        public int GetWindowHandle()
        {
            return Handle.ToInt32();
        }
    }

    public class DVD : IDVDInfo
    {
        private readonly XElement dvd;
        private readonly string folder;

        public DVD(XElement dvd, string folder)
        {
            this.dvd = dvd;
            this.folder = folder;
        }

        private string Text(string name)
        {
            return (string)dvd.Element(name) ?? "";
        }

        private int Number(string name)
        {
            return (int?)dvd.Element(name) ?? 0;
        }

        private static string Text(XElement element, string name)
        {
            return (string)element?.Attribute(name) ?? "";
        }

        private static int Number(XElement element, string name)
        {
            return (int?)element?.Attribute(name) ?? -1;
        }

        private static bool Flag(XElement element, string name)
        {
            return (bool?)element?.Attribute(name) ?? false;
        }

        public override string ToString()
        {
            return GetTitle() + " (" + GetProfileID() + ")";
        }

        public string GetProfileID() { return Text("ProfileID"); }

        public string GetFormattedProfileID() { return Text("FormattedProfileID"); }

        public string GetTitle() { return Text("Title"); }

        public string GetSortTitle() { return Text("SortTitle"); }

        public string GetOriginalTitle() { return Text("OriginalTitle"); }

        public string GetEdition() { return Text("Edition"); }

        public string GetFormattedRating() { return Text("FormattedRating"); }

        public string GetCollectionNumber() { return Text("CollectionNumber"); }

        public int GetSRPCurrency() { return Number("SRPCurrency"); }

        public int GetSRPValue() { return Number("SRPValue"); }

        public int GetPurchasePriceCurrency() { return Number("PurchasePriceCurrency"); }

        public int GetPurchasePriceValue() { return Number("PurchasePriceValue"); }

        public int GetRuntime() { return Number("Runtime"); }

        public string GetFormattedGenres() { return Text("FormattedGenres"); }

        public int GetCastCount() { return dvd.Elements("Cast").Count(); }

        public int GetDiscCount() { return dvd.Elements("Disc").Count(); }

        public void GetMediaTypes(out bool DVD, out bool HDDVD, out bool BluRay)
        {
            XElement media = dvd.Element("MediaTypes");
            DVD = Flag(media, "DVD");
            HDDVD = Flag(media, "HDDVD");
            BluRay = Flag(media, "BluRay");
        }

        public void GetReview(out int Film, out int Video, out int Audio, out int Extras)
        {
            XElement review = dvd.Element("Review");
            Film = Number(review, "Film");
            Video = Number(review, "Video");
            Audio = Number(review, "Audio");
            Extras = Number(review, "Extras");
        }

        public void GetCastByIndex(int Index, out string FirstName, out string MiddleName, out string LastName, out int BirthYear, out string Role, out string CreditedAs, out bool Voice, out bool Uncredited)
        {
            XElement cast = dvd.Elements("Cast").ElementAt(Index);
            FirstName = Text(cast, "FirstName");
            MiddleName = Text(cast, "MiddleName");
            LastName = Text(cast, "LastName");
            BirthYear = Number(cast, "BirthYear");
            Role = Text(cast, "Role");
            CreditedAs = Text(cast, "CreditedAs");
            Voice = Flag(cast, "Voice");
            Uncredited = Flag(cast, "Uncredited");
        }

        public void GetDiscByIndex(int Index, out string DescriptionSideA, out string DescriptionSideB, out string DiscIDSideA, out string DiscIDSideB, out string LabelSideA, out string LabelSideB, out bool DualLayeredSideA, out bool DualLayeredSideB, out string Location, out string Slot)
        {
            XElement disc = dvd.Elements("Disc").ElementAt(Index);
            DescriptionSideA = Text(disc, "DescriptionSideA");
            DescriptionSideB = Text(disc, "DescriptionSideB");
            DiscIDSideA = Text(disc, "DiscIDSideA");
            DiscIDSideB = Text(disc, "DiscIDSideB");
            LabelSideA = Text(disc, "LabelSideA");
            LabelSideB = Text(disc, "LabelSideB");
            DualLayeredSideA = Flag(disc, "DualLayeredSideA");
            DualLayeredSideB = Flag(disc, "DualLayeredSideB");
            Location = Text(disc, "Location");
            Slot = Text(disc, "Slot");
        }

        public string GetCoverImageFilename(bool Front, bool Thumbnail)
        {
            string file = Text(Front ? "FrontCover" : "BackCover");
            return file == "" ? "" : Path.Combine(folder, file);
        }
    }
}
