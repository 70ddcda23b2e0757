namespace IXVEVO.AppData
{
    /// <summary>
    /// A software package (scan software or fax driver) that can be downloaded.
    /// </summary>
    public class SoftwarePackage
    {
        public string DownloadUri { get; set; }
        /// <summary>
        /// Cut to whole megabytes when turned into bytes, so 1.9 counts as 1 MB.
        /// </summary>
        public double SizeMb { get; set; }
    }
}
