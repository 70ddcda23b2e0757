/*
 * Defines payloads for system configuration constraints and device information.
 * CDMSystemConfigurationConstraints lists Validators, each naming a resource and a property
 * pointer and carrying a list of Options and a Pattern with a message id.
 * CDMSystemConfigurationInfo carries descriptive device, company and locale strings.
 */
using System.Collections.Generic;
using IXVEVO.SmbCommunication;

namespace CDMBaseObjects
{
    public partial class CDMSystemConfigurationConstraints
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// The list starts as null until it is assigned, so check it before iterating.
        /// </summary>
        public List<Validators> validators { get; set; }
    }

    public partial class Validators
    {
        public string resourceGun { get; set; }
        public string propertyPointer { get; set; }
        /// <summary>
        /// options and pattern are independent members, and either may be null on a given
        /// validator.
        /// </summary>
        public List<Options> options { get; set; }
        public Pattern pattern { get; set; }
    }

    public partial class Options
    {
        public string seValue { get; set; }
    }

    public partial class Setvalue
    {

    }

    public partial class Pattern
    {
        public string value { get; set; }
        /// <summary>
        /// messageId is an int, so it reads as 0 when no value is assigned.
        /// </summary>
        public int messageId { get; set; }
    }

    public partial class CDMSystemConfigurationInfo
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        public string assetNumber { get; set; }
        public string companyName { get; set; }
        public string companyContact { get; set; }
        public string deviceLocation { get; set; }
        public string deviceDescription { get; set; }
        public string deviceLanguage { get; set; }
        public string countryRegion { get; set; }

    }

}
