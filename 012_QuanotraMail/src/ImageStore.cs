using System;


using System.Collections.Generic;


namespace Quanotra.Mail
{
    /// <summary>
    /// Keeps images in memory under caller keys and uploads them as ".png" files named by their
    /// Guid only when PersistImages is called.
    /// </summary>
    public sealed class ImageStore
    {
        public ImageStore()
        {
            this.store = new GenericStore("imagestore", ".png");
            this.images = new Dictionary<string, ImageData>();
        }

        private void Save(ImageData image)
        {
            this.store.Save(image.Id, image.Buffer);
            image.Persisted = true;
        }

        /// <summary>
        /// Only images not yet persisted are uploaded. If an upload throws, the images before it
        /// stay marked as persisted and the rest stay pending.
        /// </summary>
        public void PersistImages()
        {
            foreach (var image in this.images.Values)
            {
                if (!image.Persisted)
                {
                    this.Save(image);
                }
            }
        }

        /// <summary>
        /// An image recorded in memory is returned without any network call. Otherwise the id must
        /// be a valid Guid string, or the Guid constructor throws after the download.
        /// </summary>
        public ImageData RetrieveImageData(string id)
        {
            foreach (var img in this.images.Values)
            {
                if (img.Id == id)
                {
                    return img;
                }
            }

            // An image loaded from the server is marked as persisted so PersistImages will not
            // upload it again. It is not added to the dictionary.
            return new ImageData(this.store.Load(id), new Guid(id))
            {
                Persisted = true
            };
        }

        /// <summary>
        /// Creates a new <see cref="ImageData"/> instance, except that if an
        /// equivalent image already exists in the dictionary, the existing
        /// image will be returned.
        /// </summary>
        /// <param name="data">The image buffer.</param>
        /// <returns>The existing or new <see cref="ImageData"/> instance.</returns>
        public ImageData CreateImageData(byte[] data)
        {
            // Two equal byte buffers share one ImageData and one Guid, so the same picture is
            // uploaded only once. The lookup is a linear byte-by-byte scan.
            return this.FindImageData(data) ?? new ImageData(data, Guid.NewGuid());
        }

        /// <summary>
        /// Records the specified buffer using the key. If an entry already
        /// exists for that key, the existing value is returned instead, otherwise
        /// the new value is added and returned.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="data">The image buffer.</param>
        /// <returns>The saved <see cref="ImageData"/>.</returns>
        public ImageData RecordImageData(string key, byte[] data)
        {
            return this.RecordImageData(key, this.CreateImageData(data));
        }

        /// <summary>
        /// Records the specified <see cref="ImageData"/> using the key. If
        /// an entry already exists for that key, the existing value is returned
        /// instead, otherwise the new value is added and returned.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The image data.</param>
        /// <returns>The saved <see cref="ImageData"/>.</returns>
        public ImageData RecordImageData(string key, ImageData value)
        {
            // The first value recorded for a key wins. A later call with the same key returns that
            // value and ignores the new one.
            if (this.images.TryGetValue(key, out var image))
            {
                return image;
            }

            this.images[key] = value;

            return value;
        }

        public ImageData FindImageData(string key)
        {
            if (this.images.TryGetValue(key, out var imageData))
            {
                return imageData;
            }

            return null;
        }

        private ImageData FindImageData(byte[] data)
        {
            foreach (var entry in this.images.Values)
            {
                if (ImageStore.EqualArrays(entry.Buffer, data))
                {
                    return entry;
                }
            }

            return null;
        }

        private static bool EqualArrays(byte[] a, byte[] b)
        {
            // The same reference, or two nulls, counts as equal.
            if (a == b)
            {
                return true;
            }
            if (a == null || b == null)
            {
                return false;
            }
            if (a.Length != b.Length)
            {
                return false;
            }
            for (int i = 0, l = a.Length; i < l; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }

        private readonly GenericStore store;

        private readonly Dictionary<string, ImageData> images;

    }

}
