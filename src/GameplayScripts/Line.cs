using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GameplayScripts
{
    /// <summary>
    /// The swipe line: keeps the holders it joins, in swipe order, and is shown while it joins any.
    /// </summary>
    public class Line : MonoBehaviour
    {
        public List<LetterDataHolder> Holders { get; private set; } = new List<LetterDataHolder>();

        public void Join(IEnumerable<LetterDataHolder> holders)
        {
            Holders = holders.ToList();
            gameObject.SetActive(Holders.Count > 0);
        }
    }
}
