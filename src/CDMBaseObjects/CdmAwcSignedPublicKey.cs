using IXVEVO.SmbCommunication;

namespace CDMBaseObjects
{
   public class CDMAWCSignedPublicKey
    {
        // version of the resource file
        public string version { get; set; }

        /// <summary>
        /// Held as an opaque string; this type does no decoding or signature check.
        /// </summary>
        public string signedPublicKey { get; set; }
    }
}
