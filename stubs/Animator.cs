// Stand-in for the Unity engine's Animator (UnityEngine): bools, triggers and named states with a length
// and animation events, as a controller asset would give them. It plays no clip and leaves out
// transitions, blend trees, layers and every parameter kind no script uses.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, (float length, (string method, int argument, float time)[] events)> states = new();
        readonly Dictionary<string, bool> bools = new();
        readonly List<string> triggers = new();
        float stateTime;

        /// <summary>Host side: the current state, Idle by default.</summary>
        public string State { get; private set; } = "Idle";

        /// <summary>Host side: a state of the controller, with its clip length and animation events.</summary>
        public void AddState(string name, float length, params (string method, int argument, float time)[] events) =>
            states[name] = (length, events);

        public void SetTrigger(string name)
        {
            if (!triggers.Contains(name))
            {
                triggers.Add(name);
            }
        }

        public void ResetTrigger(string name) => triggers.Remove(name);

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;

        public void Play(string stateName)
        {
            State = stateName;
            stateTime = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(State);

        /// <summary>In Idle a set trigger naming a state is taken; a state's events are sent as its time passes them.</summary>
        internal void Advance(float deltaTime)
        {
            if (deltaTime <= 0)
            {
                return;
            }
            var next = State == "Idle" ? triggers.FirstOrDefault(states.ContainsKey) : null;
            if (next != null)
            {
                triggers.Remove(next);
                Play(next);
            }
            if (!states.TryGetValue(State, out var state))
            {
                return;
            }
            var name = State;
            float from = stateTime;
            stateTime += deltaTime;
            bool ended = stateTime >= state.length;
            foreach (var e in state.events.Where(e => e.time >= from && (e.time < stateTime || ended)))
            {
                Engine.SendAll(gameObject, e.method, e.argument);
            }
            if (ended && State == name)
            {
                Play("Idle");
            }
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) => this.state = state;

        public bool IsName(string name) => state == name;
    }
}
