/*
 * States a module can be in; each new module starts Disabled.
 */
namespace Launcher.Enums
{
    internal enum ModuleState
    {
        Enabled,
        Disabled,
        Error
    }
}
