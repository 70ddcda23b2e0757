/*
 * Describes proxy settings. CDMProxyConfiguration holds an httpProxy block and a wpad block, and
 * TempPayload_Proxy repeats the version and httpProxy but has no wpad. Every nested field is a
 * string, including the enabled flags and the port.
 */
namespace CDMBaseObjects
{
    public partial class CDMProxyConfiguration
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }

        public httpProxy httpProxy { get; set; }
        public wpad wpad { get; set; }
    }
    public partial class httpProxy
    {
        /// <summary>
        /// enabled is text rather than bool, so comparisons depend on the exact spelling the
        /// resource uses.
        /// </summary>
        public string enabled { get; set; }
        public string address { get; set; }
        /// <summary>
        /// port is text, so numeric use needs parsing first.
        /// </summary>
        public string port { get; set; }
        public string authType { get; set; }
        public string userName { get; set; }
        public string password { get; set; }
    }
    public partial class wpad
    {
        public string enabled { get; set; }
    }

    public partial class TempPayload_Proxy
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }

        public httpProxy httpProxy { get; set; }
    }

}
