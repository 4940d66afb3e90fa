using System;

namespace EvnoRix.WebServiceBarcode.Client.Constants
{
    /// <summary>
    /// Represents the standard formats supported by .NET GDI or .NET CORE.
    /// </summary>
    internal class SenderLogoFormat
    {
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
        /// <summary>
        /// Prevents a default instance of the <see cref="SenderLogoFormat"/> class from being created.
        /// </summary>
        private SenderLogoFormat()
        {

        }
    }

    /// <summary>
    /// Represents the standard rotation supported by .NET GDI or .NET CORE.
    /// </summary>
    internal class SenderLogoRotation
    {
        /// <summary>
        /// Rotations are degree values held as text, which matches the string type of
        /// SenderAddress.LogoRotation. Only quarter turns are defined. The class is internal, so
        /// callers outside this assembly must pass the text themselves.
        /// </summary>
        public const String NOT_ROTATED = "0";

        public const String ROTATION_90 = "90";

        public const String ROTATION_180 = "180";

        public const String ROTATION_270 = "270";


        /// <summary>
        /// Prevents a default instance of the <see cref="SenderLogoRotation"/> class from being created.
        /// </summary>
        private SenderLogoRotation()
        {

        }
    }
}
