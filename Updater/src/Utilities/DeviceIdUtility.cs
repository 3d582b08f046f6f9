/*
 * Builds a client ID from the machine name, the user name and, on Windows, motherboard, processor
 * and system drive identifiers, then keeps only its digit characters.
 */
using DeviceId;
using System.Linq;
namespace Updater.Utilities
{
    public static class DeviceIdUtility
    {
        public static string GetClientId()
        {
            var clientId = $"{new DeviceIdBuilder().AddMachineName().AddUserName().OnWindows(windows => windows.AddMotherboardSerialNumber().AddProcessorId().AddSystemDriveSerialNumber()).ToString()}";
            return new string(clientId.Where(char.IsDigit).ToArray());
        }
    }
}
