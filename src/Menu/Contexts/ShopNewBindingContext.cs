/*
 * Second binding context type for the same ShopBindingViewModel that ShopBindingContext uses.
 */
using Menu.ViewModels;
using Packages.M4u.Scripts.Rallenex;

namespace Menu.Contexts
{
    public class ShopNewBindingContext : OblanixContextBehaviour<ShopBindingViewModel>
    {
    }
}
