using DVDProfilerHost;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PTouchLabel.Tests
{
    public class PTouchLabelTests
    {
        // Runs a job with standard output captured, answering each dialog it opens by clicking the next named button.
        private static string Run(Action job, params string[] answers)
        {
            // Answers are used in order, one for each newly found dialog, so a row's list must
            // follow the order in which its dialogs appear.
            Queue<string> queue = new Queue<string>(answers);
            // Holds the dialog answered last, so a dialog that is still closing at the next tick,
            // 100 ms later, is not answered twice.
            Form answered = null;
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Func<Control, IEnumerable<Control>> all = null;
            // Flattens the control tree depth first, so a button nested inside panels is still
            // found; the variable starts as null so the lambda can call itself.
            all = control => control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(all(child)));
            // A Windows Forms timer ticks on the UI thread, and it also ticks while a modal
            // dialog's message loop runs inside job; that is how the handler reaches dialogs that
            // job opens and waits on.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // The last visible modal form in OpenForms is taken as the newest dialog.
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal && form.Visible);
                    if (dialog == null || dialog == answered)
                        return;
                    answered = dialog;
                    // Once the answers run out the answer is the empty string, which matches only
                    // a button with empty text, so such a dialog is normally just closed.
                    string answer = queue.Count > 0 ? queue.Dequeue() : "";
                    // Ampersands are removed because they mark access keys, so the answer "Print"
                    // matches a button whose text is "&Print".
                    Button button = all(dialog).OfType<Button>().FirstOrDefault(control => control.Text.Replace("&", "") == answer);
                    if (button == null)
                        dialog.Close();
                    else
                        button.PerformClick();
                };
                timer.Start();
                // Output is captured only while job runs, and the finally block restores the
                // console even if job throws.
                Console.SetOut(output);
                try
                {
                    job();
                }
                finally
                {
                    Console.SetOut(console);
                }
            }
            // A leftover answer means fewer dialogs opened than the test expected, so the test
            // fails.
            Assert.Empty(queue);
            return output.ToString();
        }

        private static string[] Prints(string output)
        {
            return output.Split('\n').Where(line => line.StartsWith("Print [")).ToArray();
        }

        [Fact]
        public void Load_RegistersMenuItemsAndToolbarButton_UnloadRemovesThem()
        {
            Host host = new Host("Collection.xml");
            Assert.Contains("PTouchLabel (c) 2007, 2011, 2013, version 2.1, by Pat Sample", host.Controls.OfType<Label>().Single().Text);
            // The plug-in must register exactly these two events, in this order.
            Assert.Equal(new[] { 300, 101 }, host.events);
            ToolStripMenuItem tools = (ToolStripMenuItem)host.menu.Items[0];
            ToolStripMenuItem print = (ToolStripMenuItem)tools.DropDownItems[0];
            Assert.Equal("Tools", tools.Text);
            Assert.Equal("&Print P-Touch Label", print.Text);
            Assert.Equal(new[] { "Selected DVD", "Flagged DVDs" }, print.DropDownItems.Cast<ToolStripItem>().Select(item => item.Text));
            Assert.All(print.DropDownItems.Cast<ToolStripItem>(), item => Assert.Equal(16, item.Image.Width));
            ToolStripItem button = host.toolbar.Items.Cast<ToolStripItem>().Single();
            Assert.Equal("Selected DVD", button.Text);
            Assert.Equal(32, button.Image.Width);
            // Unload is called directly, so the host window is never closed and the removal can be
            // checked on the same menu and toolbar objects.
            host.plugin.Unload();
            Assert.Empty(print.DropDownItems);
            Assert.Empty(host.toolbar.Items);
        }

        [Fact]
        public void SelectedDVD_PrintsItsLabel()
        {
            Host host = new Host("Collection.xml");
            // The file name is set before the event, so clicking Open in the file dialog selects
            // this template.
            host.plugin.LabelForm.filePath.FileName = Path.GetFullPath("Sample.lbx");
            // Sends the call the host makes for a menu click with event ID 1; "Open" answers the
            // file dialog and "Print" answers the label form.
            string printed = Run(() => host.plugin.HandleEvent(100, 1), "Open", "Print");
            Assert.Equal("2046: UPCA Barcode (12 digits) Required in Label", host.plugin.LabelForm.filePath.Title);
            Assert.StartsWith("Print [bpoAutoCut, bpoQuality]: ", printed);
            Assert.Contains("| 2046 | Twenty Forty-Six |", printed);
        }
    
        /// <summary>
        /// Each row names a template, a DVD index and the buttons clicked in turn; no row may
        /// produce a printed line.
        /// </summary>
        [Theory]
        [InlineData("Collection.xml", 0, new[] { "Cancel", "OK" })]
        [InlineData("Collection.xml", 0, new[] { "Open", "OK" })]
        [InlineData("Sample.lbx", 0, new[] { "Open", "Cancel", "OK" })]
        [InlineData("Sample.lbx", 2, new[] { "OK" })]
        public void SelectedDVD_StopsWithoutPrinting_WhenCancelledOrInvalid(string template, int selected, string[] answers)
        {
            Host host = new Host("Collection.xml");
            // Index 2 selects the third DVD in Collection.xml instead of the first.
            host.dvds.SelectedIndex = selected;
            host.plugin.LabelForm.filePath.FileName = Path.GetFullPath(template);
            Assert.Empty(Prints(Run(() => host.plugin.HandleEvent(100, 1), answers)));
        }

        [Theory]
        [InlineData(2, new[] { "Yes", "Open", "Print", "Open", "Print" })]
        [InlineData(2, new[] { "No", "Open", "Print" })]
        [InlineData(0, new[] { "Cancel", "OK" })]
        public void FlaggedDVDs_PrintsOneLabelEach_PreviewingEachOrTheFirst(int labels, string[] answers)
        {
            Host host = new Host("Collection.xml");
            host.plugin.LabelForm.filePath.FileName = Path.GetFullPath("Sample.lbx");
            // Event ID 2 is the flagged-DVDs path, where the first dialog asks Yes or No. With
            // Yes, the file dialog and the label form come back for each of the 2 labels; with No,
            // they appear only once and still 2 labels print.
            string[] printed = Prints(Run(() => host.plugin.HandleEvent(100, 2), answers));
            Assert.Equal(labels, printed.Length);
            if (labels > 0)
                Assert.Contains("| In the Mood for Love |", printed[1]);
        }

        [Theory]
        [InlineData(true, true, true, "bpoAutoCut, bpoQuality", true)]
        [InlineData(true, true, false, "bpoContinue, bpoQuality", false)]
        [InlineData(true, false, true, "bpoAutoCut, bpoHighSpeed", true)]
        [InlineData(true, false, false, "bpoContinue, bpoHighSpeed", false)]
        [InlineData(false, true, true, "bpoAutoCut, bpoQuality", false)]
        [InlineData(false, false, true, "bpoAutoCut, bpoHighSpeed", false)]
        public void DoOneLabel_PrintsWithTheOptionsTheCheckBoxesAndLastLabelChoose(bool continuous, bool highquality, bool lastone, string options, bool ended)
        {
            PTouchPrint plugin = new PTouchPrint();
            plugin.LabelForm.continuous.Checked = continuous;
            plugin.LabelForm.highquality.Checked = highquality;
            bool runflag = true;
            // DoOneLabel prints whatever document PTouch.objdoc holds, so the template is opened
            // first; this plug-in is never loaded into a host.
            Assert.True(PTouch.objdoc.Open("Sample.lbx"));
            string printed = Run(() => plugin.DoOneLabel(null, 0, true, ref runflag, lastone));
            Assert.StartsWith("Print [" + options + "]: ", printed);
            Assert.Equal(ended, printed.Contains("Print job ended"));
            Assert.False(PTouch.objdoc.Close());
        }

        [Fact]
        public void DoOneLabel_PrintsNothing_WhenRunflagIsFalse()
        {
            bool runflag = false;
            Assert.True(PTouch.objdoc.Open("Sample.lbx"));
            // With runflag false, nothing at all may be written to the output.
            Assert.Equal("", Run(() => new PTouchPrint().DoOneLabel(null, 0, true, ref runflag, true)));
        }

        [Fact]
        public void LabelSetup_FillsEveryPlaceholderOfTheTemplate()
        {
            Host host = new Host("Collection.xml");
            Assert.True(PTouch.objdoc.Open("Sample.lbx"));
            // The UPC is passed in, not read from the DVD; FormattedUPC splits its 12 digits as 1,
            // 5, 5 and 1, so 043396117327 becomes "0 43396 11732 7".
            Assert.True(PTouch.LabelSetup(host.GetDisplayedDVD(), "043396117327"));
            Dictionary<string, bpac.Object> label = PTouch.objdoc.Objects.ToDictionary(labelObject => labelObject.Name);
            string[] names = { "Title", "SortTitle", "OriginalTitle", "Edition", "Rating", "Media", "RunTime", "CollNum", "SRP", "PricePaid", "Location", "Slot", "UPC", "FormattedUPC",
                "!Cast1", "!Cast2", "!Cast3", "!Genre1", "!Genre2", "!Genre3", "!FilmReview", "!VideoReview", "!AudioReview", "!ExtrasReview", "Barcode" };
            string[] values = { "2046", "Twenty Forty-Six", "Er ling si liu", "Special Edition", "R", "HD DVD", "129", "105", "€12.35", "$5.00", "Shelf A", "12", "043396117327", "0 43396 11732 7",
                "Tony Leung", "Gong Li", "      ", "Drama", "Romance", "       ", "★★★★★", "★★☆☆☆", "☆☆☆☆☆", "             ", "043396117327" };
            Assert.Equal(values, names.Select(name => label[name].Text));
            // Review objects take the font of the Bstars label, so the star symbols use the same
            // font as on the form.
            Assert.Equal(PTouch.getlabel.Bstars.Font.Name, label["!FilmReview"].FontName);
            // The cover path is the FrontCover entry joined to the folder of Collection.xml, made
            // absolute here by GetFullPath.
            Assert.Equal(Path.GetFullPath("front.png"), label["!FrontCover"].Text);
        }

        [Fact]
        public void LabelSetup_PutsTheFrontCoverInTheFirstImage_WhenTheTemplateNamesNoCover()
        {
            // This template has a text object and two image objects, none named for a cover; the
            // front cover must go into the first image only, and the second is left empty.
            File.WriteAllLines("Images.lbx", new[] { "text|Title|!Title", "image|Picture|", "image|Other|" });
            Assert.True(PTouch.objdoc.Open("Images.lbx"));
            Assert.True(PTouch.LabelSetup(new Host("Collection.xml").GetDisplayedDVD(), "043396117327"));
            Assert.Equal(new[] { "2046", Path.GetFullPath("front.png"), "" }, PTouch.objdoc.Objects.Select(labelObject => labelObject.Text));
        }
    }
}
