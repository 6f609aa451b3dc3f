// Stand-in for the Unity engine: Animator. An animator plays the states of its controller on the
// frame clock: a trigger enters the state its transition names (or the state of the trigger's own
// name), a state that has played its length exits, and each exit is reported to the controller's
// StateMachineBehaviours. Animation events call their method on the animator's GameObject.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName;
        public float time;
        public int intParameter;
        public float floatParameter;
        public string stringParameter;
        public Object objectReferenceParameter;
    }

    public class AnimatorState
    {
        public string name;
        public float length;
        public string next;
        public List<AnimationEvent> events = new List<AnimationEvent>();
    }

    public class RuntimeAnimatorController : Object
    {
        public string defaultState;
        public readonly Dictionary<string, AnimatorState> states = new Dictionary<string, AnimatorState>();
        public readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        public RuntimeAnimatorController State(string name, float length, string next = null, params AnimationEvent[] events)
        {
            states[name] = new AnimatorState { name = name, length = length, next = next, events = events.ToList() };
            return this;
        }

        public RuntimeAnimatorController Transition(string trigger, string state)
        {
            transitions[trigger] = state;
            return this;
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string stateName;
        public readonly float length;
        internal AnimatorStateInfo(string stateName, float length) { this.stateName = stateName; this.length = length; }
        /// <summary>
        /// Matches the bare state name only, not the layer-qualified path Unity also accepts.
        /// </summary>
        public bool IsName(string name) { return stateName == name; }
        public override string ToString() { return stateName; }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        /// <summary>
        /// Called here on every behaviour in the controller whenever any state exits, where Unity
        /// calls only those placed on the exiting state.
        /// </summary>
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : MonoBehaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>Every trigger set on this animator, in order.</summary>
        public readonly List<string> triggers = new List<string>();
        private AnimatorState current;
        private float elapsed;
        private int firedEvents;
        private bool begun;

        public string currentState { get { return current == null ? null : current.name; } }

        /// <summary>
        /// The state changes within this call, where Unity keeps the trigger and takes the
        /// transition in a later animator update.
        /// </summary>
        public void SetTrigger(string name)
        {
            triggers.Add(name);
            var controller = runtimeAnimatorController;
            if (controller == null) return;
            string state;
            if (!controller.transitions.TryGetValue(name, out state)) state = name;
            if (controller.states.ContainsKey(state)) Play(state);
        }

        public void Play(string stateName)
        {
            begun = true;
            if (current != null) Exit();
            current = runtimeAnimatorController.states[stateName];
            elapsed = 0f;
            firedEvents = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored here.
            return new AnimatorStateInfo(currentState, current == null ? 0f : current.length);
        }

        private void Exit()
        {
            var info = GetCurrentAnimatorStateInfo(0);
            current = null;
            foreach (var behaviour in runtimeAnimatorController.behaviours.ToList()) behaviour.OnStateExit(this, info, 0);
        }

        private void Update()
        {
            if (!begun && runtimeAnimatorController != null && runtimeAnimatorController.defaultState != null)
                Play(runtimeAnimatorController.defaultState);
            begun = true;
            if (current == null) return;
            var state = current;
            elapsed += Time.deltaTime;
            while (firedEvents < state.events.Count && state.events[firedEvents].time <= elapsed)
            {
                var e = state.events[firedEvents++];
                gameObject.SendMessage(e.functionName, e);
            }
            if (state.length > 0f && elapsed + 0.0001f >= state.length && current == state)
            {
                Exit();
                if (current == null && state.next != null) Play(state.next);
            }
        }
    }
}
