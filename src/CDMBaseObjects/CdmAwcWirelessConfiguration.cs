using IXVEVO.SmbCommunication;

namespace CDMBaseObjects
{
    public class CDMAWCWirelessConfiguration
    {
        // version of the resource file
        public string version { get; set; }

        /// <summary>
        /// The whole configuration travels as one opaque string, not as structured members.
        /// </summary>
        public string wirelessConfiguration { get; set; }
    }


}
