// Stands in for PlayMaker (Hutong Games): a state machine that records the events sent to it.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    /// <summary>The events sent to this machine, in order.</summary>
    public List<string> Events = new List<string>();

    public FsmVariables FsmVariables { get; } = new FsmVariables();

    public void SendEvent(string eventName)
    {
        Events.Add(eventName);
    }
}
