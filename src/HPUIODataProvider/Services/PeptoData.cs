/*
 * Holds one consumable's reported attributes, such as state, level, serial number, installation
 * and refill flag, each kept as a plain string with no parsing or validation.
 */
namespace HPUIODataProvider.Services
{
    public class PeptoData
    {
        public string ConsumableTypeEnum { get; set; }
        public string ConsumableLabelCode { get; set; }
        public string ConsumableLastUsedDate { get; set; }
        public string ConsumablePercentageLevelRemaining { get; set; }
        public string SerialNumber { get; set; }

        public string ConsumableSelectibilityNumber { get; set; }

        public string Installation { get; set; }

        public string RegionalCartridge { get; set; }

        public string ConsumableState { get; set; }

        public string IsRefilled { get; set; }

    }
}
