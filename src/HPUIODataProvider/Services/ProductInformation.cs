/*
 * Holds a printer's identity as plain settable strings with no JSON mapping or checks, so each
 * stays null until it is set.
 */
namespace HPUIODataProvider.Services
{
    public class ProductInformation
    {
        public string SerialNumber { get; set; }
        public string ProductNumber { get; set; }
        public string DeviceUuid { get; set; }
        public string ServiceID { get; set; }
        public string CountryAndRegionName { get; set; }
        public string MakeAndModel { get; set; }
        public string FWVersion { get; set; }
    }
}
