/*
 * Declares the pushbutton class names and PIN label locations as enums.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace CDMBaseObjects
{
    /// <summary>
    /// Values follow declaration order (casual = 0, essential = 1). They differ from
    /// PushbuttonClassType, where lowEndLaser = 1 and casual = 3, so the two enums cannot be cast
    /// into each other.
    /// </summary>
    public enum PushButtonClassType
    {
        casual,
        essential,
        lowEndLaser,
        productive,
        proSelect,
        workflow,
        superLowEndLaser,
        superLowEndLaserMFP,
        twoLineWithOK
    }

    public enum PinLabelLocation
    {
        none,
        back,
        front,
        left,
        right,
        top,
        bottom,
        cartridgeAccessArea,
        documentation
    }
}
