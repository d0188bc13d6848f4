/*
 * Binding context that attaches a SettingsPopupBindingViewModel to a view.
 */
using Menu.ViewModels;
using Packages.M4u.Scripts.Rallenex;

namespace Menu.Contexts
{
    public class SettingsPopupBindingContext : OblanixContextBehaviour<SettingsPopupBindingViewModel>
    {
    }
}
