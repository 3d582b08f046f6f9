namespace Helper
{
    #region Using Directives

    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    #endregion

    /// <summary>
    /// Members that REB's window calls: images for WPF controls, the colours and icon of a module,
    /// and the key filters of its number boxes (a filtered key is marked handled, so the box does
    /// not take it).
    /// </summary>
    public static partial class Helper
    {
        public static BitmapImage byteToBitmapImage(byte[] image)
        {
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.StreamSource = new MemoryStream(image);
            bitmapImage.EndInit();
            bitmapImage.Freeze();
            return bitmapImage;
        }

        public static BitmapImage bitmapToBitmapImage(Bitmap bitmap)
        {
            return bitmapToBitmapImage(bitmap, ImageFormat.Bmp);
        }

        /// <summary>
        /// As bitmapToBitmapImage, but through PNG, so transparent pixels stay transparent.
        /// </summary>
        public static BitmapImage bitmapToBitmapImagePng(Bitmap bitmap)
        {
            return bitmapToBitmapImage(bitmap, ImageFormat.Png);
        }

        private static BitmapImage bitmapToBitmapImage(Bitmap bitmap, ImageFormat format)
        {
            MemoryStream stream = new MemoryStream();
            bitmap.Save(stream, format);
            return byteToBitmapImage(stream.ToArray());
        }

        /// <summary>
        /// A copy of the image whose transparent pixels take the colour of the controls it is shown
        /// on, so that it keeps its look where bitmapToBitmapImage drops the transparency.
        /// </summary>
        public static Bitmap ImageBackgroundPolish(Bitmap image)
        {
            Bitmap polished = new Bitmap(image.Width, image.Height);
            using (Graphics graphics = Graphics.FromImage(polished))
            {
                graphics.Clear(SystemColors.Control);
                graphics.DrawImage(image, 0, 0, image.Width, image.Height);
            }
            return polished;
        }

        /// <summary>
        /// The colour of the logo's top-left pixel, for the panel behind it.
        /// </summary>
        public static Color GetLogoColor(byte[] logo)
        {
            return GetCornerColor(logo);
        }

        /// <summary>
        /// The colour of the intro image's top-left pixel, for the panel behind it.
        /// </summary>
        public static Color GetIntroColor(byte[] intro)
        {
            return GetCornerColor(intro);
        }

        private static Color GetCornerColor(byte[] image)
        {
            using (Bitmap bitmap = new Bitmap(new MemoryStream(image)))
            {
                return bitmap.GetPixel(0, 0);
            }
        }

        /// <summary>
        /// Writes the icon of the program (its ID in the launcher's database) as icon.ico into
        /// directory, which ends with a separator.
        /// </summary>
        public static void ExtractIcon(string programName, string directory, int programID)
        {
            Icon icon = new CommonData.SQLiteData().getProgramIcon(SQLiteUnpackDirectory, programID);
            using (FileStream file = File.Create(directory + "icon.ico"))
            {
                icon.Save(file);
            }
        }

        /// <summary>
        /// Lets through digits, decimal marks and the keys that move or delete.
        /// </summary>
        public static void IsNumber(KeyEventArgs e)
        {
            bool shift = (Keyboard.Modifiers & ModifierKeys.Shift) != 0;
            bool digit = (e.Key >= Key.D0 && e.Key <= Key.D9 && !shift) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9);
            if (!digit && !IsDecimalMark(e.Key) && !IsEditKey(e.Key))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stops the decimal marks, for boxes that take whole numbers.
        /// </summary>
        public static void IsComma(KeyEventArgs e)
        {
            if (IsDecimalMark(e.Key))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stops a key that would make text longer than maxLength.
        /// </summary>
        public static void CheckStringLength(KeyEventArgs e, string text, int maxLength)
        {
            if (text.Length >= maxLength && !IsEditKey(e.Key))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// True when the key is a minus typed at the start of the text.
        /// </summary>
        public static bool CheckMinus(KeyEventArgs e, int caretIndex)
        {
            return (e.Key == Key.OemMinus || e.Key == Key.Subtract) && caretIndex == 0;
        }

        /// <summary>
        /// A decimal mark key puts the current culture's mark at caretIndex, once per number; the
        /// key itself is stopped. Returns the text with the mark in it.
        /// </summary>
        public static string CheckCommas(KeyEventArgs e, string text, int caretIndex)
        {
            if (!IsDecimalMark(e.Key))
            {
                return text;
            }
            e.Handled = true;
            if (text.Contains(",") || text.Contains("."))
            {
                return text;
            }
            return text.Insert(caretIndex, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
        }

        private static bool IsDecimalMark(Key key)
        {
            return key == Key.OemComma || key == Key.OemPeriod || key == Key.Decimal;
        }

        private static bool IsEditKey(Key key)
        {
            return key == Key.Back || key == Key.Delete || key == Key.Left || key == Key.Right || key == Key.Home
                || key == Key.End || key == Key.Tab || key == Key.Return;
        }
    }
}
