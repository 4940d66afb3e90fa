namespace EvnoRix.WebServiceBarcode.Client.Constants
{
    /// <summary>
    /// Represents a composite code used in PostPac products.
    /// </summary>
    public class CompositeCode {
        /// <summary>
        /// PostPac Priority
        /// </summary>
        public const string PRISI = "PRISI";

        /// <summary>
        /// PostPac Economy
        /// </summary>
        public const string PRISI09 = "PRISI09";

        /// <summary>
        /// PostPac Economy
        /// </summary>
        public const string PRISI11 = "PRISI11";

        /// <summary>
        /// PostPac Economy
        /// </summary>
        public const string PRISI12 = "PRISI12";

        /// <summary>
        /// Combination of basic service 'PostPac Priority', additional service 'Weekend delivery' and 'Evening delivery until 21 o'clock'
        /// </summary>
        public const string PRIS163021 = "PRIS163021";

        /// <summary>
        /// Combination of basic service 'PostPac Priority', additional service 'Saturday delivery' and 'Evening delivery until 21 o'clock'
        /// </summary>
        public const string PRIS163018 = "PRIS163018";

        /// <summary>
        /// Combination of basic service 'PostPac Priority', additional service 'Sunday delivery' and 'Evening delivery until 21 o'clock'
        /// </summary>
        public const string PRIS173019 = "PRIS173019";

        /// <summary>
        /// Combination of basic service 'PostPac Priority', additional service 'Weekend delivery' and 'Midday delivery from 10:00 - 14:00'
        /// </summary>
        public const string PRIS183020 = "PRIS183020";

        /// <summary>
        /// Combination of basic service 'PostPac Priority', additional service 'Saturday delivery' and 'Midday delivery from 10:00 - 14:00'
        /// </summary>
        public const string PRIS193021 = "PRIS193021";

        /// <summary>
        /// Combination of basic service 'PostPac Priority', additional service 'Morning delivery before 9:00 o'clock '
        /// </summary>
        public const string PRI0912 = "PRI0912";

        /// <summary>
        /// Combination of basic service 'PostPac Priority', additional service 'Morning delivery before 11:00 o'clock '
        /// </summary>
        public const string PRI1114 = "PRI1114";

        /// <summary>
        /// Combination of basic service 'PostPac Priority', additional service 'Morning delivery before 12:00 o'clock '
        /// </summary>
        public const string PRI1217 = "PRI1217";

        /// <summary>
        /// Combination of basic service 'PostPac Priority', additional service 'Weekend delivery' and 'Evening delivery until 21 o'clock'
        /// </summary>
        public const string PRI163021 = "PRI163021";

        /// <summary>
        /// Combination of basic service 'PostPac Priority', additional service 'Saturday delivery' and 'Evening delivery until 21 o'clock'
        /// </summary>
        public const string PRI163018 = "PRI163018";

        /// <summary>
        /// Combination of basic service 'PostPac Priority', additional service 'Sunday delivery' and 'Evening delivery until 21 o'clock'
        /// </summary>
        public const string PRI173019 = "PRI173019";

        /// <summary>
        /// Combination of basic service 'PostPac Priority', additional service 'Weekend delivery' and 'Midday delivery from 10:00 bis 14:00'
        /// </summary>
        public const string PRI183020 = "PRI183020";

        /// <summary>
        /// Combination of basic service 'PostPac Priority', additional service 'Saturday delivery' and 'Midday delivery from 10:00 bis 14:00'
        /// </summary>
        public const string PRI193021 = "PRI193021";

        /// <summary>
        /// PostPackage Small Electronics Postage
        /// </summary>
        public const string VLSI = "VLSI";
    }
}
