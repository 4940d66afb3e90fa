namespace Quanotra.SwissPost.BarCodes
{
    /// <summary>
    /// Describes a basic mail service
    /// </summary>
    public class BasicService
    {
        /// <summary>
        /// Collection of services to use
        /// </summary>
        public string[] Prestations { get; set; }

        /// <summary>
        /// Description of this service
        /// </summary>
        public string Description { get; set; }
    }
}
