/*
 * Declares the one member an add-on plugin must expose, its name.
 */
namespace ModuleManager.Interfaces
{
    public interface IAddonModule
    {

        string AddonModuleName { get; }

    }
}
