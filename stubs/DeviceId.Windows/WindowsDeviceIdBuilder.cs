// Stand-in for DeviceId.Windows' WindowsDeviceIdBuilder and OnWindows (Windows-only package, not served here):
// OnWindows hands the builder to the configuration only when running on Windows.
using System;

namespace DeviceId
{
    public class WindowsDeviceIdBuilder
    {
        public WindowsDeviceIdBuilder(DeviceIdBuilder baseBuilder)
        {
            BaseBuilder = baseBuilder;
        }

        public DeviceIdBuilder BaseBuilder { get; }
    }

    public static class WindowsDeviceIdBuilderOnWindowsExtensions
    {
        public static DeviceIdBuilder OnWindows(this DeviceIdBuilder builder, Action<WindowsDeviceIdBuilder> windowsBuilderConfiguration)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                windowsBuilderConfiguration?.Invoke(new WindowsDeviceIdBuilder(builder));
            }
            return builder;
        }
    }
}
