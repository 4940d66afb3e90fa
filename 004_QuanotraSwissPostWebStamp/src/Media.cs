/*
 * Maps the service's media records to Media objects, keeping number, name and the integer type as
 * they arrive; the projection is lazy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotra.SwissPost.WebStamp
{
    public class Media
    {
        public int Number { get; set; }

        public string Name { get; set; }

        public int Type { get; set; }

        public static IEnumerable<Media> FromServiceMedias(SwissPostWebStamp.wsws_media[] medias)
        {
            return medias.Select(m => new Media
            {
                Number = m.number,
                Name = m.name,
                Type = m.type,
            });
        }
    }
}
