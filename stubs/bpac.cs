// Stand-in for Brother's b-PAC SDK (COM library bpac), which drives a P-touch printer and reads P-touch Editor templates.
// A template here is a plain text file, one object a line: kind|name|text, the kind being text, barcode or image.
// Export draws the label as a BMP, one row an object; DoPrint is the printer: it writes the label to standard output.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace bpac
{
    public enum ObjectType { otText, otBarcode, otImage }

    public enum ExportType { bexBmp }

    [Flags]
    public enum PrintOptionConstants { bpoAutoCut = 1, bpoContinue = 2, bpoQuality = 4, bpoHighSpeed = 8 }

    public class Object
    {
        public string Name;
        public ObjectType Type;
        public string Text;
        public string FontName = "DejaVu Sans";

        public void SetFontName(string name)
        {
            FontName = name;
        }

        public void SetData(int kind, string file, int option)
        {
            Text = file;
        }
    }

    public class Objects : List<Object>
    {
        public int GetIndexByName(string name, int start)
        {
            return FindIndex(start, o => o.Name == name);
        }

        public int GetIndex(Object labelObject)
        {
            return IndexOf(labelObject);
        }
    }

    public class DocumentClass
    {
        public Objects Objects = new Objects();
        private bool open;

        private List<Object> Of(ObjectType type)
        {
            return Objects.Where(o => o.Type == type).ToList();
        }

        public bool Open(string path)
        {
            Objects.Clear();
            open = false;
            if (!File.Exists(path))
                return false;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split(new[] { '|' }, 3);
                ObjectType type;
                if (parts.Length < 3 || !Enum.TryParse("ot" + parts[0], true, out type))
                {
                    Objects.Clear();
                    return false;
                }
                Objects.Add(new Object { Type = type, Name = parts[1], Text = parts[2] });
            }
            return open = true;
        }

        public bool Close()
        {
            bool was = open;
            open = false;
            return was;
        }

        public int GetTextCount()
        {
            return Of(ObjectType.otText).Count;
        }

        public bool GetText(int index, ref string text)
        {
            text = Of(ObjectType.otText)[index].Text;
            return true;
        }

        public bool SetText(int index, string text)
        {
            Of(ObjectType.otText)[index].Text = text;
            return true;
        }

        public int GetTextIndex(string name)
        {
            return Of(ObjectType.otText).FindIndex(o => o.Name == name);
        }

        public bool SetBarcodeData(int index, string data)
        {
            List<Object> barcodes = Of(ObjectType.otBarcode);
            if (index >= barcodes.Count)
                return false;
            barcodes[index].Text = data;
            return true;
        }

        /// <summary>
        /// Ignores type and always writes a BMP, one 32-pixel row per object on a 600-pixel-wide
        /// image, whereas b-PAC's Export writes the format that type names.
        /// </summary>
        public bool Export(ExportType type, string path, int dpi)
        {
            const int width = 600, row = 32;
            using (Bitmap bitmap = new Bitmap(width, row * Math.Max(1, Objects.Count)))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                bitmap.SetResolution(dpi, dpi);
                graphics.Clear(Color.White);
                for (int i = 0; i < Objects.Count; ++i)
                {
                    Object o = Objects[i];
                    if (o.Type != ObjectType.otImage)
                        using (Font font = new Font(o.FontName, 14, GraphicsUnit.Pixel))
                            graphics.DrawString(o.Text, font, Brushes.Black, 4, i * row + 6);
                    else if (File.Exists(o.Text))
                        using (Image picture = Image.FromFile(o.Text))
                            graphics.DrawImage(picture, 4, i * row + 1, picture.Width * (row - 2) / picture.Height, row - 2);
                }
                bitmap.Save(path, ImageFormat.Bmp);
            }
            return true;
        }

        /// <summary>
        /// Ignores text and reaches no printer, where b-PAC's DoPrint prints the label; options
        /// appear as their flag names, such as "bpoAutoCut, bpoHighSpeed".
        /// </summary>
        public void DoPrint(PrintOptionConstants options, string text)
        {
            Console.WriteLine("Print [" + options + "]: " + string.Join(" | ", Objects.Select(o => o.Text)));
        }

        /// <summary>
        /// Only logs a line and always returns true, where b-PAC's EndPrint closes the print job.
        /// </summary>
        public bool EndPrint()
        {
            Console.WriteLine("Print job ended");
            return true;
        }
    }
}
