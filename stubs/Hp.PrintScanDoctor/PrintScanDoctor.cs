// Stand-in for the maker's driver installer Hp.PrintScanDoctor (Windows print spooler and driver downloads):
// the print queues live in memory; installing a network printer checks its IP address and UUID and adds a queue
// (none when a queue for that UUID exists: FailedToCreatePrintQueue),
// staging a driver checks the product number. Other queues come only from AddPrintQueue (a test's own call).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Hp.PrintScanDoctor.Enums;

namespace Hp.PrintScanDoctor
{
    public class PsdrConfigSettings
    {
        public bool userOptInValue { get; set; }
        public StackType hpSmartAppStackType { get; set; }
    }

    public class PsdrInstallRequest
    {
        public string IpAddress { get; set; }
        public string UUId { get; set; }
    }

    public class PsdrInstallPrinterResponse
    {
        public PsdrResult Result { get; set; }
        public string PrintQueueName { get; set; }
    }

    public class PrintQueue
    {
        public string FriendlyName { get; set; }
        public string DriverName { get; set; }
        public string ContainerID { get; set; }
        public string CompatibleIDs { get; set; }
        public int JobsCount { get; set; }
    }

    public class PrintScanDoctor
    {
        private static readonly List<PrintQueue> Queues = new List<PrintQueue>();

        public PrintScanDoctor()
        {
        }

        public PrintScanDoctor(PsdrConfigSettings config)
        {
        }

        /// <summary>Adds a print queue as if Windows had created it (a printer plugged in or added by hand).</summary>
        public static void AddPrintQueue(PrintQueue queue)
        {
            lock (Queues) Queues.Add(queue);
        }

        public PsdrInstallPrinterResponse InstallPrinterDevice(PsdrInstallRequest request)
        {
            if (!IPAddress.TryParse(request.IpAddress, out _))
                return new PsdrInstallPrinterResponse { Result = PsdrResult.FailedInvalidIPaddress };
            if (!Guid.TryParse(request.UUId, out _))
                return new PsdrInstallPrinterResponse { Result = PsdrResult.FailedInvalidUUID };

            var queue = new PrintQueue { FriendlyName = "IXVEVO Printer (" + request.IpAddress + ")", ContainerID = request.UUId };
            lock (Queues)
            {
                if (Queues.Any(q => q.ContainerID == request.UUId))
                    return new PsdrInstallPrinterResponse { Result = PsdrResult.FailedToCreatePrintQueue };
                Queues.Add(queue);
            }
            return new PsdrInstallPrinterResponse { Result = PsdrResult.Success, PrintQueueName = queue.FriendlyName };
        }

        public PsdrResult DownloadAndStageDriver(string productNumber)
        {
            if (string.IsNullOrWhiteSpace(productNumber) || !productNumber.All(char.IsLetterOrDigit))
                return PsdrResult.FailedInvalidInputParameters;
            return PsdrResult.Success;
        }

        public List<string> GetInstalledPrintQueueNames()
        {
            lock (Queues) return Queues.Select(q => q.FriendlyName).ToList();
        }

        /// <summary>The five filter flags of the real call are taken as given: every queue is returned.</summary>
        public List<PrintQueue> GetInstalledPrintQueues(bool filter1, bool filter2, bool filter3, bool filter4, bool filter5)
        {
            lock (Queues) return Queues.ToList();
        }
    }
}
