/*
 * Keeps a label's string in a serialized field, which code reads and writes through the lowercase
 * text property.
 */
using UnityEngine;

namespace OblanixComponents
{
    /// <summary>
    /// A text label.
    /// </summary>
    public class OblanixText : MonoBehaviour
    {
        [SerializeField] private string _text;

        public string text
        {
            get => _text;
            set => _text = value;
        }
    }
}
