namespace Packages.M4u.Scripts.Rallenex
{
    /// <summary>
    /// A bindable value behind a view model property.
    /// </summary>
    public class OblanixProp<T>
    {
        public OblanixProp()
        {
        }

        public OblanixProp(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }
}
