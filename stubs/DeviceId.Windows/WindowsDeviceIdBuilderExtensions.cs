// Stand-in for the WMI-based members of DeviceId.Windows (motherboard serial, processor id, system drive serial):
// a plain stand-in that adds no component, since the hardware queries are Windows-only.
namespace DeviceId
{
    public static class WindowsDeviceIdBuilderExtensions
    {
        public static WindowsDeviceIdBuilder AddMotherboardSerialNumber(this WindowsDeviceIdBuilder builder)
        {
            return builder;
        }

        public static WindowsDeviceIdBuilder AddProcessorId(this WindowsDeviceIdBuilder builder)
        {
            return builder;
        }

        public static WindowsDeviceIdBuilder AddSystemDriveSerialNumber(this WindowsDeviceIdBuilder builder)
        {
            return builder;
        }
    }
}
