namespace EvnoRix.WebServiceBarcode.Client
{
    /// <summary>
    /// Represents the recipient address.
    /// </summary>
    public class RecipientAddress : Address
    {
        /// <summary>
        /// Gets or sets the postIdent.
        /// </summary>
        /// <value>
        /// The post ident.
        /// </value>
        public string PostIdent { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the name3.
        /// </summary>
        /// <value>
        /// The name3.
        /// </value>
        public string Name3 { get; set; }

        /// <summary>
        /// Gets or sets the address suffix.
        /// </summary>
        /// <value>
        /// The address suffix.
        /// </value>
        public string AddressSuffix { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [personally addressed].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [personally addressed]; otherwise, <c>false</c>.
        /// </value>
        public bool PersonallyAddressed { get; set; }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>
        /// The first name.
        /// </value>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the house no.
        /// </summary>
        /// <value>
        /// The house no.
        /// </value>
        public string HouseNo { get; set; }

        /// <summary>
        /// Gets or sets the phone.
        /// </summary>
        /// <value>
        /// The phone.
        /// </value>
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets the mobile.
        /// </summary>
        /// <value>
        /// The mobile.
        /// </value>
        public string Mobile { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>
        /// The email.
        /// </value>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the zip.
        /// </summary>
        /// <value>
        /// The zip.
        /// </value>
        public string Zip { get; set; }
        internal override string ZipCode { get { return this.Zip; } }

        /// <summary>
        /// Gets or sets the floor no.
        /// </summary>
        /// <value>
        /// The floor no.
        /// </value>
        public string FloorNo { get; set; }

        /// <summary>
        /// Gets or sets the mailbox no.
        /// </summary>
        /// <value>
        /// The mailbox no.
        /// </value>
        public long MailboxNo { get; set; }

        /// <summary>
        /// Gets or sets the hauskey.
        /// </summary>
        /// <value>
        /// The hauskey.
        /// </value>
        public string Hauskey { get; set; }

        /// <summary>
        /// Gets or sets the label lines.
        /// </summary>
        /// <value>
        /// The label lines.
        /// </value>
        public string[] labelLines { get; set; }
    }
}
