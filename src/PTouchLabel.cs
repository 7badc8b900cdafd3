/*
 * Fills an opened label template with data from one DVD profile and leaves it ready to print.
 * LabelSetup works on the shared bpac document in objdoc, which the print flow opens before the
 * call and closes afterwards. It first replaces text objects whose whole text equals a DPC
 * placeholder, then fills the numbered cast and genre placeholders and blanks any placeholder
 * still left. After that it sets star ratings and cover images on objects found by name, and last
 * it writes the barcode. GetStars turns a review score into a five-character star string taken
 * from the GetLabel form.
 */
using Invelos.DVDProfilerPlugin;
using Invelos.DVDProfilerPlugin.CategoryRegistrar;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace PTouchLabel
{
    public class PTouch
    {
        /// <summary>
        /// Its Bstars and Wstars controls supply the filled and empty star characters, and Bstars
        /// supplies the font name applied to review objects.
        /// </summary>
        internal static GetLabel getlabel = new GetLabel();

        /// <summary>
        /// The one template document for the process; PTouchPrint opens a file into it for each
        /// label, closes it, and swaps in a fresh instance after each menu run.
        /// </summary>
        internal static bpac.DocumentClass objdoc = new bpac.DocumentClass();

        /// <summary>
        /// Rounds a positive odd score up before halving: 7 becomes 8, then 4, giving four filled
        /// stars and one empty one; 0 stays 0 and gives five empty stars. The score must be 0 to 10
        /// and both star boxes must hold at least five characters, or Substring throws.
        /// </summary>
        private static string GetStars(int value)
        {
            if (value > 0)
                value++;
            value /= 2;
            return getlabel.Bstars.Text.Substring(0, value) + getlabel.Wstars.Text.Substring(0, 5 - value);
        }

        /// <summary>
        /// The upc argument is the profile ID already cut at any dot by the caller; it fills the
        /// !UPC text and barcode 0. Only the first disc supplies location and slot.
        /// </summary>
        public static bool LabelSetup(IDVDInfo dvdid, string upc)
        {
            string str = "";
            string value = "";
            string firstName, middleName, lastName, role, creditedAs;
            bool voice, uncredited;
            int birthYear;
            DP dp = new DP();
            int discIndex = 0;
            string descriptionSideA = "";
            string descriptionSideB = "";
            string discIDSideA = "";
            string discIDSideB = "";
            string labelSideA = "";
            string labelSideB = "";
            string location = "";
            string slot = "";
            bool dualLayeredSideA, dualLayeredSideB;
            int textIndex = -1;
            // With no discs the location and slot strings stay empty, and those placeholders are
            // set to empty text below.
            if (dvdid.GetDiscCount() > 0)
                dvdid.GetDiscByIndex(discIndex, out descriptionSideA, out descriptionSideB, out discIDSideA, out discIDSideB, out labelSideA, out labelSideB, out dualLayeredSideA, out dualLayeredSideB, out location, out slot);
            // A placeholder matches only when it is the whole text of the object, so a tag
            // embedded in other words is left as it is.
            int textCount = objdoc.GetTextCount();
            for (int index = 0; index < textCount; ++index)
            {
                objdoc.GetText(index, ref str);
                if (str == DPC.UPC)
                    objdoc.SetText(index, upc);
                if (str == DPC.Title)
                {
                    dp.Title = dvdid.GetTitle();
                    objdoc.SetText(index, dp.Title);
                }
                if (str == DPC.STitle)
                {
                    dp.SortTitle = dvdid.GetSortTitle();
                    objdoc.SetText(index, dp.SortTitle);
                }
                if (str == DPC.SRP)
                {
                    // The amount is divided by 10000 and written in fixed-point form: 199900 with
                    // currency index 0 gives "$19.99" under a culture that uses two decimals.
                    dp.SRP = DPC.Currency[dvdid.GetSRPCurrency()] + (dvdid.GetSRPValue() / 10000.0).ToString("f");
                    objdoc.SetText(index, dp.SRP);
                }
                if (str == DPC.Rating)
                {
                    dp.Rating = dvdid.GetFormattedRating();
                    objdoc.SetText(index, dp.Rating);
                }
                if (str == DPC.OTitle)
                {
                    dp.OriginalTitle = dvdid.GetOriginalTitle();
                    objdoc.SetText(index, dp.OriginalTitle);
                }
                if (str == DPC.Media)
                {
                    dvdid.GetMediaTypes(out dp.MediaTypeDVD, out dp.MediaTypeHDDVD, out dp.MediaTypeBluRay);
                    // When a profile lists several media types, Blu-ray is chosen before HD DVD,
                    // and HD DVD before DVD.
                    if (dp.MediaTypeBluRay)
                        objdoc.SetText(index, "BlueRay");
                    else if (dp.MediaTypeHDDVD)
                        objdoc.SetText(index, "HD DVD");
                    else
                        objdoc.SetText(index, "DVD");
                }
                if (str == DPC.FUPC)
                {
                    dp.UPC = dvdid.GetFormattedProfileID();
                    objdoc.SetText(index, dp.UPC);
                }
                if (str == DPC.CollNum)
                {
                    dp.CollectionNumber = dvdid.GetCollectionNumber();
                    objdoc.SetText(index, dp.CollectionNumber);
                }
                if (str == DPC.Edition)
                {
                    value = dvdid.GetEdition();
                    objdoc.SetText(index, value);
                }
                if (str == DPC.PricePaid)
                {
                    value = DPC.Currency[dvdid.GetPurchasePriceCurrency()] + (dvdid.GetPurchasePriceValue() / 10000.0).ToString("f");
                    objdoc.SetText(index, value);
                }
                if (str == DPC.Location)
                {
                    if (dvdid.GetDiscCount() > 0)
                        objdoc.SetText(index, location == null ? "" : location);
                    else
                        objdoc.SetText(index, "");
                }
                if (str == DPC.Slot)
                {
                    if (dvdid.GetDiscCount() > 0)
                        objdoc.SetText(index, slot == null ? "" : slot);
                    else
                        objdoc.SetText(index, "");
                }
                if (str == DPC.RunTime)
                    objdoc.SetText(index, dvdid.GetRuntime().ToString());
            }
            // Cast index 0 fills !Cast1. Members with no matching placeholder are skipped, and
            // only the first and last name are printed.
            for (int index = 0; index < dvdid.GetCastCount(); ++index)
            {
                textIndex = objdoc.GetTextIndex(DPC.Castn + (index + 1).ToString());
                if (textIndex >= 0)
                {
                    dvdid.GetCastByIndex(index, out firstName, out middleName, out lastName, out birthYear, out role, out creditedAs, out voice, out uncredited);
                    value = firstName + " " + lastName;
                    objdoc.SetText(textIndex, value);
                }
            }
            // The appended comma ends the last genre: "Drama,Comedy" becomes "Drama,Comedy,", with
            // commas at 5 and 12, so "Drama" goes to !Genre1 and "Comedy" to !Genre2.
            value = dvdid.GetFormattedGenres() + ",";
            int comma = value.IndexOf(",");
            int genre = 0;
            int start = 0;
            // For an empty genre list the string is just ",", its comma sits at 0, and the loop
            // does not run.
            while (comma > 0)
            {
                textIndex = objdoc.GetTextIndex(DPC.Genren + (genre + 1).ToString());
                if (textIndex >= 0)
                    objdoc.SetText(textIndex, value.Substring(start, comma - start));
                start = comma + 1;
                ++genre;
                comma = value.IndexOf(",", start);
            }
            // Runs after all the fills, so a placeholder left unmatched, such as !Cast4 for a
            // three-person cast, prints as spaces of the same length instead of the raw tag.
            for (int index = 0; index < textCount; ++index)
            {
                objdoc.GetText(index, ref value);
                if (value.IndexOf("!") == 0)
                    objdoc.SetText(index, new string(' ', value.Length));
            }
            int objectIndex = -1;
            int filmquality = 0;
            int videoquality = 0;
            int audioquality = 0;
            int extrasquality = 0;
            // Review objects are found by name rather than text, so the blanking above leaves them
            // alone; a negative score leaves the object as it was designed.
            dvdid.GetReview(out filmquality, out videoquality, out audioquality, out extrasquality);
            if (objdoc.Objects.GetIndexByName(DPC.RevAudio, 0) >= 0 && audioquality >= 0)
            {
                objectIndex = objdoc.Objects.GetIndexByName(DPC.RevAudio, 0);
                objdoc.Objects[objectIndex].SetFontName(PTouch.getlabel.Bstars.Font.Name);
                objdoc.Objects[objectIndex].Text = PTouch.GetStars(audioquality);
            }
            if (objdoc.Objects.GetIndexByName(DPC.RevExtras, 0) >= 0 && extrasquality >= 0)
            {
                objectIndex = objdoc.Objects.GetIndexByName(DPC.RevExtras, 0);
                objdoc.Objects[objectIndex].SetFontName(PTouch.getlabel.Bstars.Font.Name);
                objdoc.Objects[objectIndex].Text = PTouch.GetStars(extrasquality);
            }
            if (objdoc.Objects.GetIndexByName(DPC.RevFilm, 0) >= 0 && filmquality >= 0)
            {
                objectIndex = objdoc.Objects.GetIndexByName(DPC.RevFilm, 0);
                objdoc.Objects[objectIndex].SetFontName(PTouch.getlabel.Bstars.Font.Name);
                objdoc.Objects[objectIndex].Text = PTouch.GetStars(filmquality);
            }
            if (objdoc.Objects.GetIndexByName(DPC.RevVideo, 0) >= 0 && videoquality >= 0)
            {
                objectIndex = objdoc.Objects.GetIndexByName(DPC.RevVideo, 0);
                objdoc.Objects[objectIndex].SetFontName(PTouch.getlabel.Bstars.Font.Name);
                objdoc.Objects[objectIndex].Text = PTouch.GetStars(videoquality);
            }
            // Named cover objects get the front or back image. If neither name exists, the first
            // image object in the document takes the front image instead.
            int frontCover = objdoc.Objects.GetIndexByName(DPC.FrontCover, 0);
            int backCover = objdoc.Objects.GetIndexByName(DPC.BackCover, 0);
            if (backCover >= 0)
                objdoc.Objects[backCover].SetData(0, dvdid.GetCoverImageFilename(false, false), 4);
            if (frontCover >= 0)
                objdoc.Objects[frontCover].SetData(0, dvdid.GetCoverImageFilename(true, false), 4);
            if (backCover < 0 & frontCover < 0)
            {
                foreach (bpac.Object labelObject in objdoc.Objects)
                {
                    if (labelObject.Type == bpac.ObjectType.otImage)
                    {
                        objectIndex = objdoc.Objects.GetIndex(labelObject);
                        objdoc.Objects[objectIndex].SetData(0, dvdid.GetCoverImageFilename(true, true), 4);
                        break;
                    }
                }
            }
            // The template's first barcode receives the trimmed ID, which the caller has checked
            // to be at least 12 characters.
            objdoc.SetBarcodeData(0, upc);
            return true;
        }

        /// <summary>
        /// Export resolutions and file-type codes for bpac calls; dpi600 is the one used for
        /// preview bitmaps.
        /// </summary>
        public class Flags
        {
            public const int dpi72 = 72;
            public const int dpi96 = 96;
            public const int dpi144 = 144;
            public const int dpi360 = 360;
            public const int dpi600 = 600;
            public const int filetypelbl = 0;
            public const int filetypelbi = 1;
            public const int filetypebmp = 2;
        }
    }
}
