/*
 * Holds a ring's capacity and its optional Animator, and fires the ring's show animation. Both
 * methods do nothing when no Animator is assigned. EnableAnimator switches the Animator on, and
 * ShowAnimation sets its "ShowRing" trigger, which a disabled Animator does not play.
 */
using UnityEngine;

namespace GameplayScripts
{
    /// <summary>
    /// The letter ring of a letter count. Its holders are its LetterDataHolder children.
    /// </summary>
    public class LettersRing : MonoBehaviour
    {
        #region Serialized Fields

        [SerializeField] private int _capacity;
        [SerializeField] private Animator _animator;

        #endregion

        #region Properties

        public int Capacity
        {
            get => _capacity;
            set => _capacity = value;
        }

        public Animator Animator
        {
            get => _animator;
            set => _animator = value;
        }

        #endregion

        public void EnableAnimator()
        {
            if (Animator)
            {
                Animator.enabled = true;
            }
        }

        public void ShowAnimation()
        {
            if (Animator)
            {
                Animator.SetTrigger("ShowRing");
            }
        }
    }
}
