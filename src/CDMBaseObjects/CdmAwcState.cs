using IXVEVO.SmbCommunication;

namespace CDMBaseObjects
{
   public partial class CDMAWCState
    {
        // version of the resource file
        public string version { get; set; }

        /// <summary>
        /// Possible Values: NotSet - 0 : Ready - 1 : found - 2 : notFound - 3 : timedOut - 4 : configured - 5 : configureFailed - 6 : cancelled - 7 : invalidConfig - 8 : noClients - 9 : numberOfDevice - 10
        /// </summary>
        public int state { get; set; }
    }
}
