namespace IXVEVO.Common.Contracts
{
    /// <summary>
    /// Progress of a download or installation (0 to 100), published to the UI.
    /// </summary>
    public class DownloadUSSMessage
    {
        /// <summary>
        /// Estimates stop at 99, except during fax installs where they can reach 100. 100 is also
        /// published on completion.
        /// </summary>
        public int ProgressPercentage { get; set; }
    }
}
