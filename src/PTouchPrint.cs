/*
 * Registers the label printer as a host plugin and drives each print run. Load adds two menu
 * commands, and HandleEvent passes menu clicks to HandleMenuClick, which picks either the
 * displayed profile or the flagged profiles. For each profile, OpenandPreviewLabel trims the
 * profile ID to a barcode, asks for a template, opens it in the shared PTouch.objdoc, fills it
 * through PTouch.LabelSetup and may show a bitmap preview. DoOneLabel then prints the label and
 * closes the document. The runflag field is passed by reference, and it carries a cancel or
 * failure from any step to the rest of the run.
 */
using Invelos.DVDProfilerPlugin;
using Invelos.DVDProfilerPlugin.CategoryRegistrar;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PTouchLabel
{
    [Guid("2D2FB55C-529D-11DC-953D-0BB256D89593")]
    [ComVisible(true)]
    public partial class PTouchPrint : IDVDProfilerPlugin, IDVDProfilerPluginInfo
    {
        /// <summary>
        /// Menu action IDs given to RegisterMenuItem; a click returns one of them as the event
        /// data.
        /// </summary>
        private const int cMenuAIDPrintPTouch = 1;
        private const int cMenuAIDPrintPTouchFlagged = 2;
        /// <summary>
        /// GetAncestor flags from the Win32 API; only GA_PARENT is used, to find the window that
        /// owns the temporary host panel.
        /// </summary>
        private const int GA_PARENT = 1;
        private const int GA_ROOT = 2;
        private const int GA_ROOTOWNER = 3;
        internal const string mcpath = "\\Plugins\\PTouchLabel\\";
        private IDVDProfilerAPI DVDProfilerAPI;
        private IDVDInfo dvdid;
        /// <summary>
        /// hwin is the temporary panel, which is destroyed at the end of Load; hmain keeps the
        /// handle of its parent.
        /// </summary>
        private IntPtr hwin;
        private IntPtr hmain;
        public IDVDProfilerPluginHostWindow HostWin;
        public DialogResult dialogresult;

        [DllImport("user32.dll")]
        public static extern int DestroyWindow(IntPtr hwnd);

        [DllImport("user32.dll")]
        public static extern int SetParent(int child, int parent);

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hwnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetAncestor(IntPtr hwnd, int gaflags);

        /// <summary>
        /// Flagged profile IDs as returned by the host, replaced on each flagged run.
        /// </summary>
        private object[] pids = new object[1];
        internal ImageConverter PlayBarLargeImage = new ImageConverter();
        /// <summary>
        /// Menu icons as byte arrays, filled in Load by converting the embedded bitmaps.
        /// </summary>
        internal byte[] PBLarge = new byte[1];
        internal ImageConverter PlayBarSmallImage = new ImageConverter();
        internal byte[] PBSmall = new byte[1];
        private string MenuTokenPTouchPrint = "";
        private string MenuTokenPTouchPrintF = "";
        public MessageBoxButtons okcancel = MessageBoxButtons.OKCancel;
        public GetLabel LabelForm = new GetLabel();
        public DP dp = new DP();
        /// <summary>
        /// Folder of the host executable, with no trailing separator; preview bitmaps go under its
        /// Plugins\PTouchLabel subfolder.
        /// </summary>
        internal string filepath = "";
        /// <summary>
        /// Holds the result of the last Close or LabelSetup call made through it.
        /// </summary>
        private bool ec = true;
        /// <summary>
        /// Cleared by any cancel or failure; the flagged loop, OpenandPreviewLabel and DoOneLabel
        /// check it before doing more work.
        /// </summary>
        private bool runflag = true;
        private System.Drawing.Size formsize = new System.Drawing.Size();
        private System.Drawing.Size windowsize = new System.Drawing.Size();

        /// <summary>
        /// Registers event codes 300 and 101 as given. Only the single-label command gets a toolbar
        /// button, but both commands share the same icons and hint.
        /// </summary>
        public void Load(IDVDProfilerAPI DVDProAPI)
        {
            this.DVDProfilerAPI = DVDProAPI;
            this.DVDProfilerAPI.RegisterForEvent(300);
            this.DVDProfilerAPI.RegisterForEvent(101);
            this.MenuTokenPTouchPrint = this.DVDProfilerAPI.RegisterMenuItem(0, 0, "Tools\\&Print P-Touch Label", "Selected DVD", cMenuAIDPrintPTouch);
            this.MenuTokenPTouchPrintF = this.DVDProfilerAPI.RegisterMenuItem(0, 0, "Tools\\&Print P-Touch Label", "Flagged DVDs", cMenuAIDPrintPTouchFlagged);
            DVDProAPI.AssignMenuItemToToolbar(this.MenuTokenPTouchPrint, "MyTools", true);
            this.PBLarge = (byte[])this.PlayBarLargeImage.ConvertTo(PTResources.PTIcon_32x32, typeof(byte[]));
            this.PBSmall = (byte[])this.PlayBarSmallImage.ConvertTo(PTResources.PTIcon_16x16, typeof(byte[]));
            this.DVDProfilerAPI.SetMenuGlyph(this.MenuTokenPTouchPrint, this.PBLarge, this.PBSmall, "PTouch Label", "Label must be compatible with PTouch Label Editor 3/4 and use either UPCA or EAN barcode.");
            this.DVDProfilerAPI.SetMenuGlyph(this.MenuTokenPTouchPrintF, this.PBLarge, this.PBSmall, "PTouch Label", "Label must be compatible with PTouch Label Editor 3/4 and use either UPCA or EAN barcode.");
            // The host window is created only to learn the handles: its parent goes into hmain,
            // and the panel itself is destroyed at once.
            this.HostWin = this.DVDProfilerAPI.CreateHostWindow("hidden panel");
            this.hwin = (IntPtr)this.HostWin.GetWindowHandle();
            this.hmain = GetAncestor(this.hwin, GA_PARENT);
            this.filepath = Application.ExecutablePath;
            // Cuts the file name off the executable path, so D:\Tools\viewer.exe leaves D:\Tools.
            this.filepath = this.filepath.Substring(0, this.filepath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
            DestroyWindow(this.hwin);
        }

        /// <summary>
        /// Removes both menu entries using the tokens kept from Load.
        /// </summary>
        public void Unload()
        {
            this.DVDProfilerAPI.UnregisterMenuItem(this.MenuTokenPTouchPrint);
            this.DVDProfilerAPI.UnregisterMenuItem(this.MenuTokenPTouchPrintF);
        }

        /// <summary>
        /// Plugin API level that this class reports to the host.
        /// </summary>
        public int GetPluginAPIVersion()
        {
            return 3;
        }

        /// <summary>
        /// Name, description, author and version are reported to the host as fixed values.
        /// </summary>
        public string GetName()
        {
            return "PTouchLabel (c) 2007, 2011, 2013";
        }

        public string GetDescription()
        {
            return "Print PTouch labels from a template created with Brother PTouch Editor 3/4/5. Uses bPAC SDK.";
        }

        public string GetAuthorName()
        {
            return "Pat Sample";
        }

        public string GetAuthorWebsite()
        {
            return "http://www.labelplugin.example";
        }

        public int GetVersionMajor()
        {
            return 2;
        }

        public int GetVersionMinor()
        {
            return 1;
        }

        /// <summary>
        /// Only event 100 is acted on, and its data is taken as one of the menu action IDs from
        /// Load; other events are ignored.
        /// </summary>
        public void HandleEvent(int EventType, object EventData)
        {
            if (EventType != 100)
                return;
            this.HandleMenuClick((int)EventData);
        }
        private void HandlePluginOptions()
        {
        }

        /// <summary>
        /// Runs one whole print job and then resets the shared document, so the next click starts
        /// with a fresh bpac instance. The cancel branch of the flagged dialog returns before that
        /// reset.
        /// </summary>
        private void HandleMenuClick(int MenuEventID)
        {
            int UPindex = 0;
            bool preview = true;
            // Makes sure the form's child controls exist before they are set while the form is
            // still hidden.
            this.LabelForm.CreateControl();
            this.runflag = true;
            // With highquality checked and hidden here, DoOneLabel picks its print mode by the
            // continuous checkbox.
            this.LabelForm.highquality.Visible = false;
            this.LabelForm.highquality.Checked = true;
            if (MenuEventID == cMenuAIDPrintPTouch)
            {
                this.dvdid = this.DVDProfilerAPI.GetDisplayedDVD();
                // The single label is previewed as label 0 but printed with index 1, so DoOneLabel
                // fills the template again. Passing true for lastone lets a continuous job be cut
                // and ended.
                this.OpenandPreviewLabel(true, ref this.dvdid, 0);
                this.DoOneLabel(this.dvdid, 1, true, ref this.runflag, true);
            }
            else if (MenuEventID == cMenuAIDPrintPTouchFlagged)
            {
                // Yes asks for a template and shows a preview for every flagged profile. No does
                // both only for the first profile and reuses that template for the rest. Cancel
                // stops before anything is opened.
                DialogResult dialogResult = MessageBox.Show("You are printing multiple labels for multiple DVDs,\n\r" +
                    "with possibly mixed UPC and EAC barcode formats.\n\r" +
                    "Do you want to select templates and\n\r" +
                    "preview the label for each new label?", "Possible UPC Format Conflict", MessageBoxButtons.YesNoCancel);
                if (dialogResult == DialogResult.Yes)
                {
                    preview = true;
                    this.runflag = true;
                    this.pids = (object[])this.DVDProfilerAPI.GetFlaggedProfileIDs();
                    UPindex = this.pids.Length;
                }
                else if (dialogResult == DialogResult.No)
                {
                    preview = false;
                    this.runflag = true;
                    this.pids = (object[])this.DVDProfilerAPI.GetFlaggedProfileIDs();
                    UPindex = this.pids.Length;
                }
                else
                {
                    if (dialogResult == DialogResult.Cancel)
                    {
                        UPindex = 0;
                        MessageBox.Show("Label Printing Cancelled By User.");
                        this.runflag = false;
                        preview = false;
                    }
                    return;
                }
                // Stops early once runflag is cleared; i == UPindex - 1 marks the final label so a
                // continuous job is cut and ended.
                for (int i = 0; i < UPindex; ++i)
                {
                    if (!this.runflag)
                        break;
                    this.DVDProfilerAPI.DVDByProfileID(out this.dvdid, this.pids[i].ToString(), -1, -1);
                    this.dp.UPC = this.dvdid.GetProfileID();
                    // Only the part before a dot is used as the barcode, so "012345678905.2"
                    // becomes "012345678905".
                    int length = this.dp.UPC.IndexOf(".");
                    if (length >= 0)
                        this.dp.UPC = this.dp.UPC.Substring(0, length);
                    this.OpenandPreviewLabel(preview, ref this.dvdid, i);
                    this.DoOneLabel(this.dvdid, i, preview, ref this.runflag, i == UPindex - 1);
                }
            }
            // Ends any job left open and swaps in a new document, so no template or print state
            // carries into the next run.
            PTouch.objdoc.EndPrint();
            this.ec = PTouch.objdoc.Close();
            PTouch.objdoc = new bpac.DocumentClass();
        }

        /// <summary>
        /// Opens the template for label i into PTouch.objdoc and fills it. On a failure or a cancel
        /// it shows a message and clears runflag, which stops the later steps.
        /// </summary>
        public void OpenandPreviewLabel(bool preview, ref IDVDInfo dvdid, int i)
        {
            int length = 0;
            string filename = "";
            string str = "";
            if (!this.runflag)
                return;
            this.dp.UPC = dvdid.GetProfileID();
            length = this.dp.UPC.IndexOf(".");
            if (length >= 0)
                this.dp.UPC = this.dp.UPC.Substring(0, length);
            // IDs shorter than 12 characters stop the run. Exactly 12 or 13 characters set a
            // dialog title naming the barcode the template must use; longer IDs go on with a
            // generic title.
            if (this.dp.UPC.Length < 12)
            {
                MessageBox.Show("Invalid UPC - Label Printing Cancelled.");
                this.runflag = false;
                return;
            }
            if (this.dp.UPC.Length == 12)
                this.LabelForm.filePath.Title = dvdid.GetTitle() + ": UPCA Barcode (12 digits) Required in Label";
            else if (this.dp.UPC.Length == 13)
                this.LabelForm.filePath.Title = dvdid.GetTitle() + ": EAN Barcode (13 digits) Required in Label";
            else
                this.LabelForm.filePath.Title = "Profile barcode not recognized";
            // Moves the form to the screen origin and keeps it hidden, so only the modal dialogs
            // below appear.
            this.LabelForm.SetBounds(0, 0, 0, 0, BoundsSpecified.Location);
            this.LabelForm.Dock = DockStyle.None;
            this.LabelForm.Hide();
            // Without preview the template is chosen once, at label 0; later labels reuse the
            // dialog's last FileName.
            if (preview || i == 0)
            {
                this.dialogresult = this.LabelForm.filePath.ShowDialog();
                if (this.dialogresult == DialogResult.OK)
                    filename = this.LabelForm.filePath.FileName;
                else
                {
                    MessageBox.Show("Label Printing Cancelled By User.");
                    this.runflag = false;
                    return;
                }
            }
            filename = this.LabelForm.filePath.FileName;
            // A failed open or fill closes the document and stops the run, and the message names
            // the step that failed.
            if (!PTouch.objdoc.Open(filename))
            {
                MessageBox.Show("Label Open Failed - Printing Aborted");
                this.ec = PTouch.objdoc.Close();
                this.runflag = false;
            }
            else if (false == PTouch.LabelSetup(dvdid, this.dp.UPC))
            {
                MessageBox.Show("Label Setup Failed - Printing Aborted");
                this.ec = PTouch.objdoc.Close();
                this.runflag = false;
            }
            else
            {
                // When preview is off, labels after the first skip the preview and leave the
                // filled document open for DoOneLabel.
                if (!preview && i != 0)
                    return;
                this.formsize = this.LabelForm.Size;
                this.windowsize = this.LabelForm.pictureBox1.Size;
                // Each label exports its own bitmap at 600 dpi, for example PreviewLabel2.bmp for
                // i = 2.
                str = System.IO.Path.Combine(this.filepath, "Plugins", "PTouchLabel", "PreviewLabel" + i.ToString() + ".bmp");
                PTouch.objdoc.Export(bpac.ExportType.bexBmp, str, PTouch.Flags.dpi600);
                this.LabelForm.pictureBox1.ImageLocation = str;
                this.LabelForm.Text = "Preview label path: " + str;
                // Any result except Cancel goes on to printing.
                this.dialogresult = this.LabelForm.ShowDialog();
                if (this.dialogresult != DialogResult.Cancel)
                    return;
                MessageBox.Show("Label Printing Cancelled By User.");
                this.runflag = false;
            }
        }

        /// <summary>
        /// Prints the document opened by OpenandPreviewLabel and then closes it, even when runflag
        /// is false, so each open gets a matching close.
        /// </summary>
        public void DoOneLabel(IDVDInfo dvdid, int i, bool preview, ref bool runflag, bool lastone)
        {
            if (runflag)
            {
                // For i > 0 the template is filled again before printing; index 0 relies on the
                // fill done while opening.
                if (i > 0)
                    this.ec = PTouch.LabelSetup(dvdid, this.dp.UPC);
                // In continuous mode every label except the last is sent with bpoContinue, so the
                // job stays open and nothing is cut. The last label adds bpoAutoCut and ends the
                // job. Outside continuous mode each label is cut on its own, and highquality
                // chooses between quality and high-speed options.
                if (this.LabelForm.continuous.Checked & this.LabelForm.highquality.Checked)
                {
                    if (lastone)
                    {
                        PTouch.objdoc.DoPrint(bpac.PrintOptionConstants.bpoQuality | bpac.PrintOptionConstants.bpoAutoCut, "0");
                        PTouch.objdoc.EndPrint();
                    }
                    else
                        PTouch.objdoc.DoPrint(bpac.PrintOptionConstants.bpoContinue | bpac.PrintOptionConstants.bpoQuality, "0");
                }
                else if (this.LabelForm.continuous.Checked & !this.LabelForm.highquality.Checked)
                {
                    if (lastone)
                    {
                        PTouch.objdoc.DoPrint(bpac.PrintOptionConstants.bpoHighSpeed | bpac.PrintOptionConstants.bpoAutoCut, "0");
                        PTouch.objdoc.EndPrint();
                    }
                    else
                        PTouch.objdoc.DoPrint(bpac.PrintOptionConstants.bpoContinue | bpac.PrintOptionConstants.bpoHighSpeed, "0");
                }
                else if (!this.LabelForm.continuous.Checked & this.LabelForm.highquality.Checked)
                    PTouch.objdoc.DoPrint(bpac.PrintOptionConstants.bpoQuality | bpac.PrintOptionConstants.bpoAutoCut, "0");
                else if (!this.LabelForm.continuous.Checked & !this.LabelForm.highquality.Checked)
                    PTouch.objdoc.DoPrint(bpac.PrintOptionConstants.bpoHighSpeed | bpac.PrintOptionConstants.bpoAutoCut, "0");
            }
            PTouch.objdoc.Close();
        }
        /// <summary>
        /// Called during COM registration. It marks this class's CLSID, the same value as its Guid
        /// attribute, as implementing one component category, through the component categories
        /// manager.
        /// </summary>
        [ComRegisterFunction]
        public static void RegisterServer(Type t)
        {
            Guid clsid = new Guid("2D2FB55C-529D-11DC-953D-0BB256D89593");
            Guid rguidCatID = new Guid("833F4274-5632-41DB-8FC5-BF3041CEA3F1");
            ICatRegister catRegister = (ICatRegister)new PTouchPrint.StdComponentCategoriesMgr();
            Guid[] rgcatidImpl = new Guid[1];
            rgcatidImpl[0] = rguidCatID;
            catRegister.RegisterClassImplCategories(ref clsid, 1, rgcatidImpl);
        }

        /// <summary>
        /// Reverses RegisterServer by removing the same link between the CLSID and the category.
        /// </summary>
        [ComUnregisterFunction]
        public static void UnregisterServer(Type t)
        {
            Guid clsid = new Guid("2D2FB55C-529D-11DC-953D-0BB256D89593");
            Guid rguidCatID = new Guid("833F4274-5632-41DB-8FC5-BF3041CEA3F1");
            ICatRegister catRegister = (ICatRegister)new PTouchPrint.StdComponentCategoriesMgr();
            Guid[] rgcatidImpl = new Guid[1];
            rgcatidImpl[0] = rguidCatID;
            catRegister.UnRegisterClassImplCategories(ref clsid, 1, rgcatidImpl);
        }
    }
}
