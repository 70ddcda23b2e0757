/*
 * Holds the URI, status and code of a single response.
 */
using System;

namespace HPUIODataProvider
{
    public class UIOResponse
    {
        public string Uri { get; set; }
        public string ResponseStatus { get; set; }
        public string ResponseCode { get; set; }
    }
}
