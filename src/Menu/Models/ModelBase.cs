/*
 * Base for the menu models: an integer Id plus an abstract ToViewModel that each model implements
 * to fill a view model.
 */
namespace Menu.Models
{
    public abstract class ModelBase
    {
        #region properties

        public int Id { get; set; }

        #endregion

        #region methods

        public abstract void ToViewModel<TViewModel>(TViewModel viewModel);

        #endregion
    }
}
