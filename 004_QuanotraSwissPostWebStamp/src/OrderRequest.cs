/*
 * Collects everything needed to order stamps and converts it into the service's order request.
 * Addresses, sender, pickup address and cash on delivery go through their own ToService methods,
 * and null objects stay null. Enums go through the mapping extensions. Either SetImage overload
 * fills a private field, which ToServiceOrderRequest hands over as is.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Quanotra.SwissPost.WebStamp
{
    public class OrderRequest
    {
        public int ProductId { get; set; }

        public bool Single { get; set; }

        public FileType FileType { get; set; }

        public PrintZone PrintZone { get; set; }

        public int Media { get; set; }

        public int Quantity { get; set; }

        public IEnumerable<Address> Addresses { get; set; }

        public Address Sender { get; set; }

        public int MediaStartPos { get; set; }

        public bool PostProduct { get; set; }

        public string Reference { get; set; }

        public string OrderComment { get; set; }

        public int PickupPlace { get; set; }

        public DateTime PickupDate { get; set; }

        public Address PickupAddress { get; set; }

        public string LicenceNumber { get; set; }

        public CashOnDelivery CashOnDelivery { get; set; }

        public string StatusAlertDestination { get; set; }

        /// <summary>
        /// The image is re-encoded into the given format. Any exception, such as a missing file or
        /// an unsupported format, reaches the caller, and the image set before stays in place. The
        /// loaded Image is disposed, so the file is not left locked.
        /// </summary>
        public void SetImage(string path, System.Drawing.Imaging.ImageFormat format)
        {
            try
            {
                using (var image = System.Drawing.Image.FromFile(path))
                using (var ms = new MemoryStream())
                {
                    // ToArray copies the encoded bytes out, so they outlive the stream that the
                    // using block disposes.
                    image.Save(ms, format);
                    this.image = ms.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void SetImage(byte[] bytes)
        {
            // The array is kept by reference, so later changes by the caller show up in the
            // request.
            this.image = bytes;
        }
        /// <summary>
        /// Stays null until either SetImage overload runs; the last call wins.
        /// </summary>
        byte[] image;

        public SwissPostWebStamp.order_request ToServiceOrderRequest()
        {
            // Each optional value type is marked specified whether or not the caller set it, so an
            // unset PickupDate goes out as DateTime.MinValue and unset numbers go out as 0. Only
            // reference members such as addresses and cash on delivery are left null when absent.
            return new SwissPostWebStamp.order_request
            {
                a_addresses = Address.ToServiceAddresses(this.Addresses),
                cash_on_delivery_info = this.CashOnDelivery != null ? this.CashOnDelivery.ToServiceCashOnDelivery() : null,
                file_type = this.FileType.ToServiceFileType(),
                image = this.image,
                license_number = this.LicenceNumber,
                media = this.Media,
                mediaSpecified = true,
                media_startpos = this.MediaStartPos,
                media_startposSpecified = true,
                order_comment = this.OrderComment,
                pickup_address = this.PickupAddress != null ? this.PickupAddress.ToServiceAddress() : null,
                pickup_date = this.PickupDate,
                pickup_dateSpecified = true,
                pickup_place = this.PickupPlace,
                pickup_placeSpecified = true,
                post_product = this.PostProduct,
                post_productSpecified = true,
                print_zone = this.PrintZone.ToServicePrintZone(),
                print_zoneSpecified = true,
                product = this.ProductId,
                quantity = this.Quantity,
                quantitySpecified = true,
                reference = this.Reference,
                sender = this.Sender != null ? this.Sender.ToServiceAddress() : null,
                single = this.Single,
                status_alert_destination = this.StatusAlertDestination
            };
        }
    }
}
