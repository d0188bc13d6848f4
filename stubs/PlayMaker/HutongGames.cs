// Stands in for PlayMaker (Hutong Games): the variable, action and attribute types the game names.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        /// <summary>The GameObject the machine runs on.</summary>
        public GameObject Owner { get; set; }

        /// <summary>The GameObject that the owner default names, else the machine's owner; none without an owner default.</summary>
        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            if (ownerDefault == null)
            {
                return null;
            }

            return ownerDefault.GameObject ? ownerDefault.GameObject : Owner;
        }
    }

    public class FsmOwnerDefault
    {
        /// <summary>The GameObject named; none stands for the machine's owner.</summary>
        public GameObject GameObject { get; set; }
    }

    public class FsmBool
    {
        public bool Value { get; set; }
    }

    public class FsmInt
    {
        public int Value { get; set; }
    }

    public class FsmVariables
    {
        private readonly Dictionary<string, FsmInt> _ints = new Dictionary<string, FsmInt>();

        /// <summary>The int variable of that name, made on first use and kept.</summary>
        public FsmInt FindFsmInt(string name)
        {
            if (!_ints.TryGetValue(name, out var variable))
            {
                _ints[name] = variable = new FsmInt();
            }
            return variable;
        }
    }

    public class FsmStateAction
    {
        public Fsm Fsm { get; set; }

        public virtual void Reset()
        {
        }

        public virtual void OnEnter()
        {
        }

        // No state machine runs here to move on to the next state.
        public void Finish()
        {
        }
    }

    public class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category)
        {
        }
    }

    public class CheckForComponentAttribute : Attribute
    {
        public CheckForComponentAttribute(Type type0)
        {
        }
    }

    public class RequiredFieldAttribute : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text)
        {
        }
    }
}
