using IXVEVO.AppData;

namespace IXVEVO.Common.Contracts
{
    /// <summary>
    /// Downloads software packages into DownloadsPath.
    /// </summary>
    public interface ISoftwareDownloadManager
    {
        string DownloadsPath { get; }
        void StartPackageDownload(SoftwarePackage package);
        /// <summary>
        /// May return null. Callers then skip joining it with DownloadsPath.
        /// </summary>
        string ParseFileNameFromUri(string uri);
    }
}
