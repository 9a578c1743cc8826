// Stands in for PlayMaker's FSM component (PlayMakerFSM) and its Fsm. There is no state graph in the
// repo (it lives in the scene), so the host sets ActiveStateName and may add transitions; every
// event the game sends is recorded in SentEvents for runs and tests to read.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    /// <summary>Host-facing: every SendEvent, in order.</summary>
    public readonly List<string> SentEvents = new List<string>();
    [System.NonSerialized] Fsm fsm; // a copy starts its own run
    public Fsm Fsm { get { return fsm ?? (fsm = new Fsm()); } }
    /// <summary>Read by the game; the host may set it (the state the scene's FSM is in).</summary>
    public string ActiveStateName { get { return Fsm.ActiveStateName; } set { Fsm.ActiveStateName = value; } }

    public void SendEvent(string eventName)
    {
        SentEvents.Add(eventName);
        Fsm.Event(eventName);
    }
}

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        string active = "", previous = "";
        // (state, event) -> state
        readonly Dictionary<(string, string), string> transitions = new Dictionary<(string, string), string>();

        public string ActiveStateName
        {
            get { return active; }
            set { previous = active; active = value ?? ""; }
        }

        /// <summary>Host-facing: the scene FSM's transition on an event.</summary>
        public void AddTransition(string fromState, string eventName, string toState)
        {
            transitions[(fromState, eventName)] = toState;
        }

        internal void Event(string eventName)
        {
            string to;
            if (transitions.TryGetValue((active, eventName), out to))
                ActiveStateName = to;
        }

        public void GotoPreviousState()
        {
            ActiveStateName = previous;
        }
    }
}
