// Stands in for PlayMaker (Hutong Games): a state machine that runs no states, so an event sent to it does nothing.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    public FsmVariables FsmVariables { get; } = new FsmVariables();

    public void SendEvent(string eventName)
    {
    }
}
