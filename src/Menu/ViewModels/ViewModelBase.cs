/*
 * A MonoBehaviour that only carries a settable IsListView flag.
 */
using Packages.M4u.Scripts.Rallenex;
using UnityEngine;
using Controllers;

namespace Menu.ViewModels
{
    public class ViewModelBase : MonoBehaviour
    {
        public bool IsListView {get; set;}
    }
}
