/*
 * Detects whether a printer speaks LEDM, CDM or both ("partial CDM"), over either the network or
 * USB. It first asks for the LEDM discovery tree, and falls back to the CDM services-discovery
 * endpoint only if that request fails. Results are returned and also stored in HPDevice.Type.
 * Request outcomes are read back from HPDevice status fields rather than from return values, so
 * each request must come before its check.
 */
using Hp.Bridge.Logging;
using System;
using System.Net;

namespace HPUIODataProvider
{
    public class HPDeviceFactory
    {
		#region Private Members

		/*
         * Logger Object initialization
         */
		static DiagnosticsEventSource logger = DiagnosticsEventSource.Log;

        IOHttpUtil httpUtil = new IOHttpUtil();
		#endregion Private Members

        #region Public Members
        public const string DISCOVERY_TREE = "/DevMgmt/DiscoveryTree.xml";
        public const string SERVICES_DISCOVERY = "/cdm/servicesDiscovery";

        /// <summary>
        /// Probes over the network. It records ip and clears IsUsbPrinter before any request, so
        /// these are set even when detection fails.
        /// </summary>
        public HPDevice.DeviceType GetDeviceType(string ip)
        {
            HPDevice.IP = ip;
            HPDevice.IsUsbPrinter = false;
            try
            {
              
                logger.Info("Requesting LEDM for discovery tree ");
                // Seeding Continue before the call means the OK check below cannot pass on a stale
                // OK left by an earlier request.
                HPDevice.NetResponseCode = System.Net.HttpStatusCode.Continue;

                string responseStr = httpUtil.ReadCdmServiceData(ip, DISCOVERY_TREE);

                if (HPDevice.NetResponseCode == System.Net.HttpStatusCode.OK)
                {
                    // A discovery tree that links to "/cdm/servicesDiscovery" means LEDM and CDM
                    // both exist, giving PartialCDM; a tree without that link gives LEDM.
                    if (responseStr.Contains(SERVICES_DISCOVERY))
                    {
                        logger.Info("Device Type: Partial CDM ");
                        HPDevice.Type = HPDevice.DeviceType.PartialCDM;
                        return HPDevice.DeviceType.PartialCDM;
                    }
                    else
                    {
                        logger.Info("/cdm/servicesDiscovery is not present in DiscoveryTree.xml. Then device supports LEDM only.");
                        logger.Info("Device Type: LEDM ");
                        HPDevice.Type = HPDevice.DeviceType.LEDM;
                        return HPDevice.DeviceType.LEDM;
                    }
                }
                else
                {
                    // Any non-OK status, such as NotFound, falls through to the pure-CDM probe.
                    logger.Info("Requesting servicesDiscovery");
                    HPDevice.NetResponseCode = System.Net.HttpStatusCode.Continue;

                    // The response body is ignored; only the status code decides CDM.
                    httpUtil.ReadCdmServiceData(ip, SERVICES_DISCOVERY);

					if (HPDevice.NetResponseCode == System.Net.HttpStatusCode.OK)
                    {
                        logger.Info("Device Type: CDM ");
                        HPDevice.Type = HPDevice.DeviceType.CDM;
                        return HPDevice.DeviceType.CDM;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("Exception while checking the device supports CDM or LEDM." + "Message: - " + e.Message);
            }

            // Reached on a failed second probe or any exception; Type keeps its previous value.
            return HPDevice.DeviceType.None;
        }

        /// <summary>
        /// Probes over USB using pid. Any connectivity other than Usb returns None without touching
        /// shared state.
        /// </summary>
        public HPDevice.DeviceType GetDeviceType(string pid, HPDevice.SelectedPrinterConnectivity printerConnectivity)
        {
            if (printerConnectivity == HPDevice.SelectedPrinterConnectivity.Usb)
            {
                HPDevice.PrinterConnectivity = HPDevice.SelectedPrinterConnectivity.Usb;
                HPDevice.IsUsbPrinter = true;
                HPDevice.PID = pid;
                try
                {

                    logger.Info("Requesting LEDM for discovery tree ");

                    // Blocking on Result wraps request failures in AggregateException, which the
                    // catch below logs.
                    var responseStr = httpUtil.UsbHttpGetAsync(pid, DISCOVERY_TREE).Result;

                    // Success comes from the shared flag, not from responseStr.
                    if (HPDevice.IsUsbHttpGetSuccess)
                    {
                        if (responseStr.Contains(SERVICES_DISCOVERY))
                        {
                            logger.Info("Device Type: Partial CDM ");
                            HPDevice.Type = HPDevice.DeviceType.PartialCDM;
                            return HPDevice.DeviceType.PartialCDM;
                        }
                        else
                        {
                            logger.Info("/cdm/servicesDiscovery is not present in DiscoveryTree.xml. Then device supports LEDM only.");
                            logger.Info("Device Type: LEDM ");
                            HPDevice.Type = HPDevice.DeviceType.LEDM;
                            return HPDevice.DeviceType.LEDM;
                        }
                    }
                    else
                    {
                        logger.Info("Requesting servicesDiscovery");
                        // Only the success flag is needed here, so the task is awaited with Wait
                        // and its body is discarded.
                        httpUtil.UsbHttpGetAsync(pid, SERVICES_DISCOVERY).Wait();
                        if (HPDevice.IsUsbHttpGetSuccess)
                        {
                            logger.Info("Device Type: CDM ");
                            HPDevice.Type = HPDevice.DeviceType.CDM;
                            return HPDevice.DeviceType.CDM;
                        }
                    }

                }
                catch (Exception e)
                {
                    logger.Error("Exception while checking the device supports CDM or LEDM." + "Message: - " + e.Message);
                }

            }
            // Network connectivity reaches here directly, as does any failed USB probe.
            return HPDevice.DeviceType.None;
        }

        #endregion
    }
}
