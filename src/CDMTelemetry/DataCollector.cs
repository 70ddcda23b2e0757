namespace CDMTelemetry
{
    // The one DataCollection the app uses; TrackForDataCollection publishes through it.
    public static class DataCollector
    {
        /// <summary>
        /// Get-only with an initializer, so this instance is never replaced once the class is
        /// initialized.
        /// </summary>
        public static DataCollection Instance { get; } = new DataCollection();
    }
}
