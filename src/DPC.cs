/*
 * Holds the placeholder strings that label templates use to mark where profile data goes, plus the
 * currency prefixes used for prices. LabelSetup matches most placeholders against the whole text
 * of a text object, but matches the review and cover names against object names. !Cast and !Genre
 * are stems that get a 1-based number appended, as in !Cast1.
 */
namespace PTouchLabel
{
    public class DPC
    {
        public const string Edition = "!Edition";
        public const string PricePaid = "!PricePaid";
        public const string Castn = "!Cast";
        public const string Genren = "!Genre";
        public const string UPC = "!UPC";
        public const string FUPC = "!Formatted UPC";
        public const string Title = "!Title";
        public const string OTitle = "!Original Title";
        public const string STitle = "!Sort Title";
        public const string Rating = "!Rating";
        public const string CollNum = "!CollNum";
        public const string Media = "!Media";
        public const string SRP = "!SRP";
        public const string RevFilm = "!FilmReview";
        public const string RevVideo = "!VideoReview";
        public const string RevAudio = "!AudioReview";
        public const string RevExtras = "!ExtrasReview";
        public const string FrontCover = "!FrontCover";
        public const string BackCover = "!BackCover";
        public const string Location = "!Location";
        public const string Slot = "!Slot";
        public const string RunTime = "!RunTime";
        /// <summary>
        /// Indexed directly by the currency code the host returns for SRP and purchase price, so
        /// the order of the 29 entries matters. Code entries end with a space to keep them apart
        /// from the amount, giving "CAD 12.50", while symbols join it directly, giving "$12.50".
        /// </summary>
        public static string[] Currency = new string[29]
        {
      "$",
      "ARP ",
      "AUD ",
      "BRL ",
      "CAD ",
      "CLP ",
      "CNY ",
      "DKK ",
      "€",
      "£",
      "HKD ",
      "ISK ",
      "INR ",
      "IDR ",
      "ILS ",
      "¥",
      "MXP ",
      "NZD ",
      "NOK ",
      "PHP ",
      "RUR ",
      "SGD ",
      "ZAR ",
      "KRW ",
      "SEK ",
      "CHF ",
      "TWD ",
      "THB ",
      "TRL "
        };
    }
}
