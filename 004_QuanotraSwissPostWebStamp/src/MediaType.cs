/*
 * Maps service media types to MediaType objects, copying number, name, the image flag and the
 * integer Categories value unchanged. Each enumeration of the lazy result builds fresh objects.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quanotra.SwissPost.WebStamp
{
    public class MediaType
    {
        public int Number { get; set; }

        public string Name { get; set; }

        public bool ImagePossible { get; set; }

        public int Categories { get; set; }

        public static IEnumerable<MediaType> FromServiceMediaTypes(SwissPostWebStamp.wsws_media_type[] mediaTypes)
        {
            return mediaTypes.Select(m => new MediaType
            {
                Number = m.number,
                Name = m.name,
                ImagePossible = m.image_possible,
                Categories = m.categories
            });
        }
    }
}
