/*
 * Describes WLAN profile settings. WlanProfile names a preferred profile, carries two fixed
 * WlanProfList slots, and holds a list of links with method hints.
 */
using System.Collections.Generic;

namespace CDMBaseObjects
{
    public partial class WlanProfile
    {
        /// <summary>
        /// version of the resource file
        /// </summary>
        public string version { get; set; }
        public string preferredProfile { get; set; }
        public List<CDMLinkss> links { get; set; }
        /// <summary>
        /// Profiles are held in two named properties rather than a list, so at most two can be
        /// carried.
        /// </summary>
        public WlanProfList wlanProfile1 { get; set; }
        public WlanProfList wlanProfile2 { get; set; }

    }

    public partial class CDMLinkss
    {
        public string rel { get; set; }
        public string href { get; set; }
        public List<CDMHints> hints { get; set; }
    }

    public partial class WlanProfList
    {
        public string ssid { get; set; }
        /// <summary>
        /// activeProfile and wpaVersionPreference are free strings, so their values are not checked
        /// by type.
        /// </summary>
        public string activeProfile { get; set; }
        public string wpaVersionPreference { get; set; }
    }
}
