namespace EvnoRix.WebServiceBarcode.Client
{
    /// <summary>
    /// Common fields of an address; validity is a loose check on whether any usable identifying
    /// data is present.
    /// </summary>
    public abstract class Address
    {
        public string Name1 { get; set; }        
        public string Name2 { get; set; }
        public string Street { get; set; }
        public string POBox { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        internal abstract string ZipCode { get; }

        public bool IsValid()
        {
            // True if Name1, ZIP and City are set, and Street or POBox; an empty address is
            // invalid.
            return !string.IsNullOrEmpty(this.City) && !string.IsNullOrEmpty(this.Name1) && !string.IsNullOrEmpty(this.ZipCode) && IsPOBoxOrStreetSet();
        }

        private bool IsPOBoxOrStreetSet()
        {
            return !string.IsNullOrEmpty(this.POBox) || !string.IsNullOrEmpty(this.Street);
        }
    }
}
