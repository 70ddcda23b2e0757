namespace IXVEVO.Common.Contracts
{
    /// <summary>
    /// The application's configuration; the installer takes it but reads none of it yet.
    /// </summary>
    public interface IConfigManager
    {
    }
}
