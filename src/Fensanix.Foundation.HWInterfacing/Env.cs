/*
 * Declares the device-report delegate and the environment contract that clients register with: the
 * Client.Environment setter calls RemoveClient and AddClient, and Client.ProcessCommand forwards
 * received blocks here.
 */
namespace Fensanix.Foundation.HWInterfacing
{
    using Fensanix.Foundation.HWInterfacing.Clients;
    using Fensanix.Foundation.HWInterfacing.Data;

    /// <summary>
    /// Device report delegate prototype
    /// </summary>
    /// <param name="deviceName"></param>
    /// <param name="data"></param>
    public delegate void DeviceReportDelegate(string deviceName, IDataBlock data);

    public interface IEnvironment
    {
        void AddClient(Client client);
        void RemoveClient(Client client);
        void Process();
        void ProcessCommand(Client client, IDataBlock data);
        void Terminate(bool forced);
    }
}
