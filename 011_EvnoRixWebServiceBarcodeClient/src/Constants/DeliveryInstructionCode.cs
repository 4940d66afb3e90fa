namespace EvnoRix.WebServiceBarcode.Client.Constants
{
    /// <summary>
    /// Represents delivery instruction code.
    /// </summary>
    public class DeliveryInstructionCode {
        /// <summary>
        /// Normally in 3 days
        /// </summary>
        public const string ZAW2512 = "ZAW2512";

        /// <summary>
        /// Return Intern. mail within 7 days
        /// </summary>
        public const string ZAW3211 = "ZAW3211";

        /// <summary>
        /// Individual return for non-refused items only
        /// </summary>
        public const string ZAW3212 = "ZAW3212";

        /// <summary>
        /// Individual forward with returned after 15 days
        /// </summary>
        public const string ZAW3213 = "ZAW3213";

        /// <summary>
        /// Individual forward with returned after 7 days
        /// </summary>
        public const string ZAW3214 = "ZAW3214";

        /// <summary>
        /// Return with statement of reason
        /// </summary>
        public const string ZAW3215 = "ZAW3215";

        /// <summary>
        /// Return via C5 mail
        /// </summary>
        public const string ZAW3216 = "ZAW3216";

        /// <summary>
        /// Rm 3 when item not forwardable or refuse to accept
        /// </summary>
        public const string ZAW3217 = "ZAW3217";

        /// <summary>
        /// Rm 4 when item not forwardable or refuse to accept
        /// </summary>
        public const string ZAW3218 = "ZAW3218";

        /// <summary>
        /// Return via C5 mail
        /// </summary>
        public const string ZAW3219 = "ZAW3219";

        /// <summary>
        /// Rm 3 when item not forwardable or refuse to accept
        /// </summary>
        public const string ZAW3220 = "ZAW3220";

        /// <summary>
        /// Redirection to a PO Box
        /// </summary>
        public const string ZAW3222 = "ZAW3222";

        /// <summary>
        /// Normally in 1 day
        /// </summary>
        public const string ZAW2511 = "ZAW2511";

        /// <summary>
        /// New Foreign Address (Calling)
        /// </summary>
        public const string ZAW3232 = "ZAW3232";

        /// <summary>
        /// To be Picked Up at a Certain Post Office
        /// </summary>
        public const string ZAW3233 = "ZAW3233";

        /// <summary>
        /// Unstamped Letter Mail
        /// </summary>
        public const string ZAW3234 = "ZAW3234";
    }
}
