/*
 * Plain data holder for one Wi-Fi network's details, with every value, including channel and
 * signal strength, kept as a string.
 */
namespace HPUIODataProvider.Services
{
    public class SupportedWiFiDetails
    {
        public string SSID { get; set; }
        public string BSSID { get; set; }
        public string Channel { get; set; }
        public string SignalStrength { get; set; }
        public string EncryptionType { get; set; }
        public string Compatibility { get; set; }
        public string WpsSupport { get; set; }
        public string AuthenticationMode { get; set; }
    }
}
