/*
 * Collects the input for a barcode generation request: identifiers, recipient address, shipping
 * details, upper-cased service codes, notification services and a set of cash-on-delivery values.
 * The cash-on-delivery properties have no fields of their own. Each one reads and writes a single
 * entry of a shared string dictionary under a fixed key, through SetAdditionalAttribute and
 * GetAdditionalAttribute. GetAdditionalAttributes returns that same dictionary. The collections
 * are created with the object and their getters return the live instances, so whatever a caller
 * adds to them becomes part of the request.
 */
using System;
using System.Collections.Generic;
using EvnoRix.WebServiceBarcode.Client.Constants;

namespace EvnoRix.WebServiceBarcode.Client
{
    public abstract class AbstractGenerateRequest
    {
        /// <summary>
        /// Dictionary keys for the cash-on-delivery properties below; each property uses exactly
        /// one key, and the key strings are what appear in GetAdditionalAttributes.
        /// </summary>
        private static string DATA_KEY_NN_ESR_REFNR = "NN_ESR_REFNR";
        private static string DATA_KEY_NN_CUS_EMAIL = "NN_CUS_EMAIL";
        private static string DATA_KEY_NN_CUS_MOBILE = "NN_CUS_MOBILE";
        private static string DATA_KEY_NN_CUS_PHONE = "NN_CUS_PHONE";
        private static string DATA_KEY_NN_ESR_KNDNR = "NN_ESR_KNDNR";

        private static string DATA_KEY_NN_IBAN = "NN_IBAN";
        private static string DATA_KEY_NN_END_NAME_VORNAME = "NN_END_NAME_VORNAME";
        private static string DATA_KEY_NN_END_ZUSATZ_NAME = "NN_END_ZUSATZ_NAME";
        private static string DATA_KEY_NN_END_STRASSE = "NN_END_STRASSE";
        private static string DATA_KEY_NN_END_PLZ = "NN_END_PLZ";
        private static string DATA_KEY_NN_END_ORT = "NN_END_ORT";

        /// <summary>
        /// Filled through AddServiceCode, which upper-cases each entry; duplicates are kept in
        /// insertion order.
        /// </summary>
        private List<string> serviceCodes = new List<string>();
        /// <summary>
        /// Holds only the cash-on-delivery values that were set to a non-null string; a missing key
        /// reads back as an empty string.
        /// </summary>
        private Dictionary<string, string> data = new Dictionary<string, string>();
        private RecipientAddress address;
        private List<NotificationService> notificationServices = new List<NotificationService>();
        private bool proClima = false;

        public string ItemID { get; set; }
        public string ItemNumber { get; set; }
        public string IdentCode { get; set; }

        public RecipientAddress Address
        {
            get
            {
                // Created on first read, so a caller can write Address.Name1 straight away without
                // assigning an address first; the getter never returns null.
                return address ?? (address = new RecipientAddress());
            }
            set
            {
                if(null == value)
                {
                    // Rejecting null keeps the getter's guarantee of a non-null address.
                    throw new ArgumentException("address not allowed to be null");
                }
                address = value;
            }
        }
        public bool ProClima
        {
            get
            {
                return this.proClima;
            }
            set
            {
                this.proClima = value;
            }
        }
        public float CashOnDeliveryAmount { get; set; }
        public DateTime DeliveryDate { get; set; }
        public string DeliveryPlace { get; set; }
        public int ParcelNo { get; set; }
        public int ParcelTotal { get; set; }
        public string FreeText { get; set; }
        public int? Weight { get; set; }
        public int?[] UnNumbers { get; set; }
        public ReturnInfo ReturnInfo { get; set; }
        public string CountryIsoCode { get; set; }
        public DateTime DispatchDate { get; set; }
        public DateTime DispatchTime { get; set; }

        /// <summary>
        /// Returns the list itself, so entries added to it directly skip the upper-casing in
        /// AddServiceCode.
        /// </summary>
        public List<string> GetServiceCodes()
        {
            return this.serviceCodes;
        }

        public void AddServiceCode(string serviceCode)
        {
            // Null or empty codes are ignored; for example "si" is stored as "SI", and adding it
            // twice gives two entries.
            if (!string.IsNullOrEmpty(serviceCode))
            {
                serviceCodes.Add(serviceCode.ToUpper());
            }
        }

        /// <summary>
        /// Like the properties that follow, it reads "" when unset, and assigning null removes the
        /// entry rather than storing null.
        /// </summary>
        public string CashOnDeliveryRefNrESR
        {
            get
            {
                return GetAdditionalAttribute(DATA_KEY_NN_ESR_REFNR);
            }
            set
            {
                SetAdditionalAttribute(DATA_KEY_NN_ESR_REFNR, value);
            }
        }

        public string CashOnDeliveryCustomerEmail
        {
            get
            {
                return GetAdditionalAttribute(DATA_KEY_NN_CUS_EMAIL);
            }
            set
            {
                SetAdditionalAttribute(DATA_KEY_NN_CUS_EMAIL, value);
            }
        }

        public string CashOnDeliveryCustomerMobile
        {
            get
            {
                return GetAdditionalAttribute(DATA_KEY_NN_CUS_MOBILE);
            }
            set
            {
                SetAdditionalAttribute(DATA_KEY_NN_CUS_MOBILE, value);
            }
        }

        public string CashOnDeliveryCustomerPhone
        {
            get
            {
                return GetAdditionalAttribute(DATA_KEY_NN_CUS_PHONE);
            }
            set
            {
                SetAdditionalAttribute(DATA_KEY_NN_CUS_PHONE, value);
            }
        }

        public string CashOnDeliveryCustomerNrESR
        {
            get
            {
                return GetAdditionalAttribute(DATA_KEY_NN_ESR_KNDNR);
            }
            set
            {
                SetAdditionalAttribute(DATA_KEY_NN_ESR_KNDNR, value);
            }
        }        

        public string CashOnDeliveryIbanNumber
        {
            get
            {
                return this.GetAdditionalAttribute(DATA_KEY_NN_IBAN);
            }
            set
            {
                this.SetAdditionalAttribute(DATA_KEY_NN_IBAN, value);
            }
        }

        /// <summary>
        /// Stored under the DATA_KEY_NN_END_ZUSATZ_NAME key, while CashOnDeliveryIbanName below
        /// uses DATA_KEY_NN_END_NAME_VORNAME.
        /// </summary>
        public string CashOnDeliveryIbanAddition
        {
            get
            {
                return this.GetAdditionalAttribute(DATA_KEY_NN_END_ZUSATZ_NAME);
            }
            set
            {
                this.SetAdditionalAttribute(DATA_KEY_NN_END_ZUSATZ_NAME, value);
            }
        }

        public string CashOnDeliveryIbanName
        {
            get
            {
                return this.GetAdditionalAttribute(DATA_KEY_NN_END_NAME_VORNAME);
            }
            set
            {
                this.SetAdditionalAttribute(DATA_KEY_NN_END_NAME_VORNAME, value);
            }
        }

        public string CashOnDeliveryIbanStreet
        {
            get
            {
                return this.GetAdditionalAttribute(DATA_KEY_NN_END_STRASSE);
            }
            set
            {
                this.SetAdditionalAttribute(DATA_KEY_NN_END_STRASSE, value);
            }
        }

        public string CashOnDeliveryIbanZip
        {
            get
            {
                return this.GetAdditionalAttribute(DATA_KEY_NN_END_PLZ);
            }
            set
            {
                this.SetAdditionalAttribute(DATA_KEY_NN_END_PLZ, value);
            }
        }

        public string CashOnDeliveryIbanCity
        {
            get
            {
                return this.GetAdditionalAttribute(DATA_KEY_NN_END_ORT);
            }
            set
            {
                this.SetAdditionalAttribute(DATA_KEY_NN_END_ORT, value);
            }
        }     

        /// <summary>
        /// Null removes the key, so the value disappears from GetAdditionalAttributes. A non-null
        /// value, including "", replaces any existing entry: the old entry is removed first because
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        private void SetAdditionalAttribute(string key, string value)
        {
            if(value == null)
            {
                if (this.data.ContainsKey(key))
                {
                    this.data.Remove(key);
                    // A null for a key that is not present falls through and changes nothing.
                    return;
                }                
            }
            else
            {
                if (this.data.ContainsKey(key))
                {
                    this.data.Remove(key);
                }
                this.data.Add(key, value);
            }            
        }

        /// <summary>
        /// Returning string.Empty for a missing key means a caller can't tell an unset value from
        /// one set to "".
        /// </summary>
        private string GetAdditionalAttribute(string key)
        {
            if(this.data.ContainsKey(key))
            {
                return this.data[key];
            }
            return string.Empty;
        }

        /// <summary>
        /// The live dictionary, holding only keys whose values were set to non-null strings.
        /// </summary>
        public Dictionary<string, string> GetAdditionalAttributes()
        {
            return this.data;
        }

        public List<NotificationService> GetNotificationServices()
        {
            return this.notificationServices;
        }

        /// <summary>
        /// Appends in call order without checking for duplicates.
        /// </summary>
        public void AddNotificationService(NotificationService notificationService)
        {
            this.notificationServices.Add(notificationService);
        }
    }
}
