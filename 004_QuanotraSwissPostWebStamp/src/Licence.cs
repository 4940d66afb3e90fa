/*
 * Maps the service's license records to Licence objects, copying number and comment. The result is
 * lazy, and a null array throws ArgumentNullException.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quanotra.SwissPost.WebStamp
{
    public class Licence
    {
        public string Number { get; set; }

        public string Comment { get; set; }

        public static IEnumerable<Licence> FromServiceLicences(SwissPostWebStamp.wsws_license[] licences)
        {
            return licences.Select(l => new Licence
            {
                Number = l.number,
                Comment = l.comment,
            });
        }
    }
}
