namespace EvnoRix.WebServiceBarcode.Client.Constants
{
    /// <summary>
    /// Represents return service code.
    /// </summary>
    public class ReturnServiceCode
    {

        /// <summary>Return normally in 3 days</summary>
        public const string CODE_0 = "0";

        /// <summary>Return Intern. mail within 7 days</summary>
        public const string CODE_1 = "1";

        /// <summary>Individual return for non-refused items only</summary>
        public const string CODE_2 = "2";

        /// <summary>Individual return with returned after 15 days</summary>
        public const string CODE_3 = "3";

        /// <summary>Individual return with returned after 7 days</summary>
        public const string CODE_4 = "4";

        /// <summary>Individual return with statement of reasons</summary>
        public const string CODE_5 = "5";

        /// <summary>(only abroad) Return via C5 mail</summary>
        public const string CODE_6 = "6";

        /// <summary>(only abroad) Rm 3 when item not forwardable or refuse to accept it</summary>
        public const string CODE_7 = "7";

        /// <summary>(only abroad) Rm 4 when item not forwardable or refuse to accept it</summary>
        public const string CODE_9 = "9";
    }
}
