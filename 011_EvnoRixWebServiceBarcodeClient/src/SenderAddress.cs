namespace EvnoRix.WebServiceBarcode.Client
{
    using EvnoRix.WebServiceBarcode.Client.ServiceReference;

    /// <summary>
    /// Represents the sender address.
    /// </summary>
    public class SenderAddress : Address
    {
        /// <summary>
        /// Gets or sets the logo.
        /// </summary>
        /// <value>
        /// The logo.
        /// </value>
        public byte[] Logo { get; set; }

        /// <summary>
        /// Gets or sets the logo rotation.
        /// </summary>
        /// <value>
        /// The logo rotation.
        /// </value>
        public string LogoRotation { get; set; }

        /// <summary>
        /// Gets or sets the logo vertical align.
        /// </summary>
        /// <value>
        /// The logo vertical align.
        /// </value>
        public LogoVerticalAlign LogoVerticalAlign { get; set; }

        /// <summary>
        /// Gets or sets the logo horizontal align.
        /// </summary>
        /// <value>
        /// The logo horizontal align.
        /// </value>
        public LogoHorizontalAlign LogoHorizontalAlign { get; set; }

        /// <summary>
        /// Gets or sets the logo aspect ratio.
        /// </summary>
        /// <value>
        /// The logo aspect ratio.
        /// </value>
        public LogoAspectRatio LogoAspectRatio { get; set; }

        /// <summary>
        /// Gets or sets the logo format.
        /// </summary>
        /// <value>
        /// The logo format.
        /// </value>
        public string LogoFormat { get; set; }

        /// <summary>
        /// Gets or sets the domicile post office.
        /// </summary>
        /// <value>
        /// The domicile post office.
        /// </value>
        public string DomicilePostOffice { get; set; }

        /// <summary>
        /// Gets or sets the zip.
        /// </summary>
        /// <value>
        /// The zip.
        /// </value>
        public long Zip { get; set; }
        internal override string ZipCode { get { return this.Zip != 0 ? this.Zip.ToString() : null; } }
    }
}
