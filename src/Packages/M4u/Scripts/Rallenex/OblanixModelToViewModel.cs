using System;
using System.Collections.Generic;
using Menu.Models;
using Menu.ViewModels;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Packages.M4u.Scripts.Rallenex
{
    /// <summary>
    /// Turns a list of models into a list of view models.
    /// </summary>
    public static class OblanixModelToViewModel
    {
        /// <summary>
        /// Refills viewModels in place: the old view models are destroyed, then each model gets a
        /// new one of viewModelType, on its own child of parent, and copies itself into it.
        /// </summary>
        public static void ToViewModels<TModel, TViewModel, TParent>(this IEnumerable<TModel> models,
            List<TViewModel> viewModels, TParent parent, Type viewModelType)
            where TModel : ModelBase where TViewModel : ViewModelBase
        {
            foreach (var viewModel in viewModels)
            {
                if (viewModel)
                {
                    Object.Destroy(viewModel.gameObject);
                }
            }

            viewModels.Clear();
            var parentObject = parent as GameObject;
            foreach (var model in models)
            {
                var item = new GameObject(viewModelType.Name);
                item.transform.SetParent(parentObject.transform);
                var viewModel = (TViewModel)item.AddComponent(viewModelType);
                model.ToViewModel(viewModel);
                viewModels.Add(viewModel);
            }
        }
    }
}
