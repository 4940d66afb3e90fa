/*
 * Wraps one barcode web service client to list services, check service-code combinations and
 * generate shipping labels. The constructor sets the credentials, franking licence and franking
 * mode on that client once, and each later call reuses it. The Read methods forward to the client
 * and copy the results into arrays. ValidateCombination and GenerateLabel first set the label
 * layout (and for labels the file type) on the shared client, then build a request, add the given
 * service codes and send it. These settings stay on the client after the call returns.
 */
using System;
using System.Linq;
using EvnoRix.WebServiceBarcode.Client;
using EvnoRix.WebServiceBarcode.Client.ServiceReference;
using EvnoRix.WebServiceBarcode.Client.Messages;
using BasicService = EvnoRix.WebServiceBarcode.Client.BasicService;
using DeliveryInstruction = EvnoRix.WebServiceBarcode.Client.DeliveryInstruction;
using ServiceGroup = EvnoRix.WebServiceBarcode.Client.ServiceGroup;


namespace Quanotra.SwissPost.Barcode
{
    /// <summary>
    /// The ServiceGroupID identify the particular service group for specific handling.
    /// See chapter 3.4 .  BarcodeItemsIn
    /// </summary>
    public enum ServiceGroupID
	{
        /// <summary>
        /// Services for the group of parcels.
        /// </summary>
        Colis  = 1,

        /// <summary>
        /// Special GuichetInternet services for the swissexpress parcels.
        /// </summary>
        SwissExpress = 2,

        /// <summary>
        /// Services for the group of parcels.
        /// </summary>
        Solutions = 3,

        /// <summary>
        /// Special GuichetInternet services for the swiss services.
        /// </summary>
        LettresSuisse = 4,

        /// <summary>
        /// Special GuichetInternet services for the international services.
        /// </summary>
        LettresEtranger = 5
    }

    /// <summary>
    /// The Barcode-Label can be generated in the image format PNG or PDF.
    /// See chapter 3.4   BarcodeItemsIn/imageFileType
    /// </summary>
    public enum LabelFormat
    {
        /// <summary>
        /// Label as PNG graphic.
        /// </summary>
        PNG,

        /// <summary>
        /// Label as PDF graphic.
        /// </summary>
        PDF
    }

    /// <summary>
    /// Each member goes to the client as its name through ToString, so LabelSize.A6 sets the layout
    /// to the text "A6".
    /// </summary>
    public enum LabelSize
    {
        A5,
        A6,
        A7,
        FE,
        IB
    }


    public class BarcodeService
    {
        /// <summary>
        /// This one client carries the credentials and the per-call layout and file type, so a
        /// value set by one call is still set for the next.
        /// </summary>
        private readonly BarcodeWebService wsbcClient;

        /// <summary>
        /// Sender address sent with every GenerateLabel request.
        /// </summary>
        private readonly SenderAddress customer;

        /// <summary>
        /// The false argument turns off the default web proxy for the client.
        /// </summary>
        public BarcodeService(string username, string password,
            Language language, string frankingLicence,
            SenderAddress customer, bool usePP = false)
        {
            // The client is created without the default web proxy; every later setting is
            // applied to this single instance.
            this.wsbcClient = new BarcodeWebService(language, false);
            this.wsbcClient.UserName = username;
            this.wsbcClient.Password = password;
            this.wsbcClient.FrankingLicense = frankingLicence;
            this.wsbcClient.PpFranking = usePP;
            this.customer = customer;
        }

        /// <summary>
        /// Reads and writes the client's ImageResolution directly, so this class keeps no copy of
        /// the value.
        /// </summary>
        public int LabelImageResolution
        {
            get => this.wsbcClient.ImageResolution;
            set => this.wsbcClient.ImageResolution = value;
        }

        /// <summary>
        /// Passes straight through to the client's PrintAddresses setting, with no copy kept here.
        /// </summary>
        public PrintAddressesType AddressType
        {
            get => this.wsbcClient.PrintAddresses;
            set => this.wsbcClient.PrintAddresses = value;
        }

        public BasicService[] ReadBasicServices(int serviceGroupID)
        {
            return this.wsbcClient.ReadBasicServices(serviceGroupID).ToArray();
        }

        public AdditionalService[] ReadAdditionalServices(params string[] codes)
        {
            return this.wsbcClient.ReadAdditionalServices(codes).ToArray();
        }

        public ServiceGroup[] ReadServiceGroups()
        {
            return this.wsbcClient.ReadServiceGroups().ToArray();
        }

        public LabelLayout[] ReadLabelLayouts(params string[] codes)
        {
            return this.wsbcClient.ReadLabelLayouts(codes).ToArray();
        }

        /// <summary>
        /// Builds a request that is only used for the check: the country is fixed to "CH" and
        /// ItemID is a new GUID in "N" format, 32 hex digits with no hyphens.
        /// </summary>
        public ValidationResponse ValidateCombination(LabelSize size, params string[] codes)
        {
            this.wsbcClient.LabelLayout = size.ToString();

            var request = new BarcodeLabelRequest
            {
                CountryIsoCode = "CH",
                ItemID = Guid.NewGuid().ToString("N")
            };

            // Called with no codes, params gives an empty array and the loop adds nothing; an
            // explicit null array makes foreach throw a NullReferenceException.
            foreach (var code in codes)
            {
                request.AddServiceCode(code);
            }

            return this.wsbcClient.ValidateCombination(request);
        }

        public DeliveryInstruction[] ReadDeliveryInstructions(params string[] przl)
        {
            return this.wsbcClient.ReadDeliveryInstructions(przl).ToArray();
        }

        public BarcodeLabelResponse GenerateLabel(LabelSize size,
            LabelFormat format, AdditionalLabelInformation info, RecipientAddress recepient, params string[] przl)
        {
            this.wsbcClient.LabelLayout = size.ToString();
            this.wsbcClient.ImageFileType = format.ToString();

            // Unlike ValidateCombination, the request comes from the client, so its starting
            // values are set there.
            BarcodeLabelRequest request = this.wsbcClient.CreateLabelRequest();
            
            request.Address = recepient;

            // With null info, the request keeps the values CreateLabelRequest gave it for these
            // six fields.
            if(info != null)
            {
                request.FreeText = info.FreeText;
                request.ProClima = info.ProClima;
                request.ParcelNo = info.ParcelNo;
                request.ParcelTotal = info.ParcelTotal;
                request.DeliveryPlace = info.DeliveryPlace;
                request.DeliveryDate = info.DeliveryDate;
            }

            foreach (var code in przl)
            {
                request.AddServiceCode(code);
            }

            try
            {
                // Sends the constructor's sender address together with the request.
                BarcodeLabelResponse response = this.wsbcClient.GenerateLabel(this.customer, request);

                // The lines below only write a one-line summary to the console; they do not change
                // the response.
                byte[] resultArray = response.LabelBinaryData;
                Console.Write("Barcode successfully generated: {0}", response.IdentCode);
                Console.Write(" Binary-Data: {0}", response.ImageFileType); // PDF or PNG
                Console.Write(", {0} DPI,", response.ImageResolution);
                // ColorPrintRequested picks the text, e.g. true prints "color, ".
                Console.Write(response.ColorPrintRequested ? "color, " : "black, ");
                Console.Write(resultArray.Length + " bytes");

                // Check warnings
                if (response.HasWarnings())
                {
                    // Each warning then goes on its own line after this marker.
                    Console.Write(" with WARNINGS:");
                    foreach (BarcodeWarning warning in response.GetWarnings())
                    {
                        Console.WriteLine("  " + warning.Code + " - " + warning.Message + ", ");
                    }
                }

                return response;
            }  
            catch (BarcodeErrorException )
            {
                // Rethrows the service error unchanged, keeping its stack trace; any other
                // exception also passes up to the caller.
                throw;
            }
        }
    }
}
