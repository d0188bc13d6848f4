using System.Linq;
using System.Reflection;
using Menu.ViewModels;
using UnityEngine;

namespace Packages.M4u.Scripts.Rallenex
{
    /// <summary>
    /// The binding root of a view: binds the view model on this GameObject (adding it when
    /// missing), and hands the view model the components it asks for from its view.
    /// </summary>
    public class OblanixContextBehaviour<TViewModel> : MonoBehaviour where TViewModel : ViewModelBase
    {
        #region properties

        public TViewModel ViewModel { get; private set; }

        #endregion

        #region methods

        protected virtual void Awake()
        {
            ViewModel = GetComponent<TViewModel>();
            if (!ViewModel)
            {
                ViewModel = gameObject.AddComponent<TViewModel>();
            }
        }

        /// <summary>
        /// Each settable public property of a component type, declared by a view model, gets
        /// through its setter the component of that type on this GameObject or its children (the
        /// one on a GameObject named like the property first).
        /// </summary>
        protected virtual void Start()
        {
            var all = GetComponentsInChildren<Component>(true);
            foreach (var property in typeof(TViewModel).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || !typeof(Component).IsAssignableFrom(property.PropertyType) ||
                    !typeof(ViewModelBase).IsAssignableFrom(property.DeclaringType))
                {
                    continue;
                }

                var components = all.Where(property.PropertyType.IsInstanceOfType).ToList();
                var component = components.FirstOrDefault(c => c.gameObject.name == property.Name) ?? components.FirstOrDefault();
                if (component)
                {
                    property.SetValue(ViewModel, component);
                }
            }
        }

        #endregion
    }
}
