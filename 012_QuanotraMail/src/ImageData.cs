/*
 * Holds image bytes together with a Guid identity. Persisted records whether the bytes have been
 * uploaded, and ImageStore sets it once its store saves them.
 */
using System;


namespace Quanotra.Mail
{
    public class ImageData
    {
        public ImageData(byte[] buffer, Guid id)
        {
            this.buffer = buffer;
            this.id = id;
        }

        public byte[] Buffer
        {
            get
            {
                return this.buffer;
            }
        }

        public string Id
        {
            get
            {
                // Format "N" gives 32 lowercase hex digits without hyphens, which pass
                // GenericStore.FilterId unchanged.
                return this.id.ToString("N");
            }
        }

        public bool Persisted
        {
            get;
            set;
        }

        private readonly byte[] buffer;
        private readonly Guid id;
    }
}
