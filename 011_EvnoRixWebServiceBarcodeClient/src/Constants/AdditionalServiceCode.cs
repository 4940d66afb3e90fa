/*
 * String constants for service codes that can be passed to a request's AddServiceCode. That method
 * upper-cases what it stores, so values already written in capitals are stored unchanged.
 */
namespace EvnoRix.WebServiceBarcode.Client.Constants
{
    public class AdditionalServiceCode
    {
        public const string FRA = "FRA";
        public const string MAN = "MAN";
        public const string RMP = "RMP";

        public const string SI = "SI";
        public const string AS = "AS";
        public const string COLD = "COLD";
        public const string BLN = "BLN";
        public const string AR = "AR";
        public const string CEC = "CEC";
        /// <summary>
        /// The only value here with lower-case letters; after AddServiceCode it is stored as "EAR".
        /// </summary>
        public const string EAR = "eAR";
        public const string LQ = "LQ";
        public const string SA = "SA";
        public const string AMB = "AMB";
        public const string ZFZ0912 = "ZFZ0912";
        public const string ZFZ1114 = "ZFZ1114";
        public const string ZFZ1217 = "ZFZ1217";
        public const string ZF16302100 = "ZF16302100";
        public const string ZF16301800 = "ZF16301800";
        public const string ZF17301900 = "ZF17301900";
        public const string ZF18302000 = "ZF18302000";
        public const string ZF19302100 = "ZF19302100";
        public const string DLOG = "DLOG";
    }
}
