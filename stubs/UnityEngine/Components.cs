// Stand-in for the Unity engine (Animator, Animation, SpriteRenderer, ParticleSystem): components that only hold values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>Every trigger set, in order.</summary>
        [NonSerialized] public List<string> Triggers = new List<string>();

        public void SetTrigger(string name) => Triggers.Add(name);
    }

    public class Animation : Behaviour
    {
    }

    public class SpriteRenderer : Component
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite
        {
            get => m_Sprite;
            set => m_Sprite = value;
        }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] private bool m_EnableEmission = true;

        public bool enableEmission
        {
            get => m_EnableEmission;
            set => m_EnableEmission = value;
        }
    }
}
