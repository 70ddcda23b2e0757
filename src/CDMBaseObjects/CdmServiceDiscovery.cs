/*
 * Models a service discovery listing. CDMServiceDiscovery holds a list of CDMServices, each with a
 * serviceGun, a description and links, and each CDMLinks entry pairs rel and href with a list of
 * method hints.
 */
using System;
using System.Collections.Generic;

namespace CDMBaseObjects
{
    // version:3.5.14
    public partial class CDMServiceDiscovery
    {
        /// <summary>
        /// Version of the resource file.
        /// </summary>
        public string version { get; set; }
        public List<CDMServices> services { get; set; }
    }

    public partial class CDMServices
    {
        public string version { get; set; }
        public string serviceGun { get; set; }
        public string description { get; set; }
        /// <summary>
        /// CDMLinks and CDMHints classes with the same names also exist in IXVEVO.SmbCommunication.
        /// Code inside namespace CDMBaseObjects resolves these names to the classes here.
        /// </summary>
        public List<CDMLinks> links { get; set; }
    }

    public partial class CDMLinks
    {
        public string rel { get; set; }
        public string href { get; set; }
        public List<CDMHints> hints { get; set; }
    }

    public partial class CDMHints
    {
        public string method { get; set; }
    }

}
