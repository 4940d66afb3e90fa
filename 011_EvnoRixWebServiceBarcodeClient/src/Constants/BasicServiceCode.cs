namespace EvnoRix.WebServiceBarcode.Client.Constants
{
    /// <summary>
    /// Represents the basic service code.
    /// </summary>
    public class BasicServiceCode
    {
        /// <summary>
        /// Economy
        /// </summary>
        public const string ECO = "ECO";

        /// <summary>
        /// PostPac Priority.
        /// </summary>
        public const string PRI = "PRI";

        /// <summary>
        /// PostPac Economy
        /// </summary>
        public const string SP = "SP";

        /// <summary>
        /// Economy File
        /// </summary>
        public const string PPR = "PPR";

        /// <summary>
        /// Economy Goods
        /// </summary>
        public const string SEM = "SEM";

        /// <summary>
        /// A-Post File
        /// </summary>
        public const string SKB = "SKB";

        /// <summary>
        /// B-Post File
        /// </summary>
        public const string VL = "VL";

        /// <summary>
        /// PostPac Direct
        /// </summary>
        public const string DIR = "DIR";

        /// <summary>
        /// PostPac Direct 9o'clock
        /// </summary>
        public const string DIRSUN9 = "DIRSUN9";

        /// <summary>
        /// Postal consignment
        /// </summary>
        public const string GU = "GU";

        /// <summary>
        /// A-Post Goods
        /// </summary>
        public const string APOST = "APOST";

        /// <summary>
        /// B-Post Goods
        /// </summary>
        public const string BPOST = "BPOST";

        /// <summary>
        /// Package
        /// </summary>
        public const string BU = "BU";

        /// <summary>
        /// PostPac International
        /// </summary>
        public const string RINL = "RINL";

        /// <summary>
        /// PostPac Premium Plus
        /// </summary>
        public const string APLUS = "APLUS";

        /// <summary>
        /// Direct Dispatch
        /// </summary>
        public const string DISP = "DISP";

        /// <summary>
        /// Return consignment
        /// </summary>
        public const string RETR = "RETR";

        /// <summary>
        /// PostPac Economy
        /// </summary>
        public const string GAS = "GAS";

        /// <summary>
        /// International parcel
        /// </summary>
        public const string INTL = "INTL";

        /// <summary>
        /// International Letter and Parcel
        /// </summary>
        public const string ITMATT = "ITMATT";
    }
}
