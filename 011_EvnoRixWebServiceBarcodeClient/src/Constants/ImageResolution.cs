namespace EvnoRix.WebServiceBarcode.Client.Constants
{
    /// <summary>
    /// Represents the image resolution.
    /// </summary>
    public class ImageResolution
    {
        /**
        * 200 DPI
        */
        public const int DPI_200 = 200;

        /**
        * 300 DPI
        */
        public const int DPI_300 = 300;

        /**
        * 600 DPI
        */
        public const int DPI_600 = 600;

        /// <summary>
        /// Prevents a default instance of the <see cref="ImageResolution"/> class from being created.
        /// </summary>
        private ImageResolution()
        {

        }
    }
}
