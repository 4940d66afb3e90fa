namespace EvnoRix.WebServiceBarcode.Client.Constants
{
    /// <summary>
    /// Represents the image file type.
    /// </summary>
    public class ImageFileType
    {
        /**
        * EPS (Encapsulated PostScript format)
        */
        public const string EPS  = "EPS";

        /**
        * GIF
        */
        public const string GIF = "GIF";

        /**
        * PNG
        */
        public const string PNG = "PNG";

        /**
        * JPEG
        */
        public const string JPG = "JPG";

        /**
        * PDF
        */
        public const string PDF = "PDF";

        /**
        * ZPL2 (2.proprietary ZEBRA format)
        */
        public const string ZPL2 = "ZPL2";

        /**
        * SPDF (Scaleable/scalable (Reveal Codes) PDF)
        */
        public const string SPDF = "SPDF";

        /// <summary>
        /// Prevents a default instance of the <see cref="ImageFileType"/> class from being created.
        /// </summary>
        private ImageFileType()
        {

        }

    }
}
