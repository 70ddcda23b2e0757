using System;
using IXVEVO.SmbCommunication;

namespace CDMBaseObjects
{
    public partial class CDMClockService
    {
        // version of the resource file
        public string version { get; set; }
        // Current time for Device Clock
        public System.DateTime systemTime { get; set; }
    }
}
