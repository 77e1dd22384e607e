// Stand-in for the Unity engine (headless): Animator state machine (layers of states that last their clip, parameters, transitions, StateMachineBehaviour callbacks).
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class StateMachineBehaviour : ScriptableObject {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo {
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public int nameHash => fullPathHash;
        public int tagHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; internal set; }
        public float speedMultiplier { get; internal set; }
        public bool loop { get; internal set; }

        public bool IsName(string name) {
            int hash = Animator.StringToHash(name);
            return hash == shortNameHash || hash == fullPathHash;
        }

        public bool IsTag(string tag) => Animator.StringToHash(tag) == tagHash;
    }

    public struct AnimatorClipInfo {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    /// <summary>
    /// The states of an animator controller. There are no controller assets here: the host or a test
    /// builds them with AddState/AddTransition. The first state added to a layer is its default state.
    /// </summary>
    public class RuntimeAnimatorController : Object {
        /// <summary>How long a state without a clip lasts, in seconds.</summary>
        internal const float DefaultStateLength = 1f;

        internal class State {
            public string name;
            public int layer;
            public int shortNameHash;
            public int fullPathHash;
            public AnimationClip clip;
            public bool loop;
            /// <summary>The state to go to when this one has played through; null for the default state.</summary>
            public string next;
            /// <summary>A float parameter that scales the state's speed, if any.</summary>
            public string speedParameter;
            public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
            /// <summary>Transitions out of this state: to a state when a parameter holds, at once or at the state's end.</summary>
            public List<(int parameter, string to, bool atEnd)> transitions = new List<(int, string, bool)>();
        }

        readonly List<State> states = new List<State>();
        readonly List<KeyValuePair<int, string>> transitions = new List<KeyValuePair<int, string>>();

        public AnimationClip[] animationClips {
            get {
                var clips = new List<AnimationClip>();
                foreach (var s in States) if (ClipOf(s) != null) clips.Add(ClipOf(s));
                return clips.ToArray();
            }
        }

        internal virtual List<State> States => states;
        internal virtual List<KeyValuePair<int, string>> Transitions => transitions;
        internal virtual AnimationClip ClipOf(State state) => state.clip;

        internal State AddState(string name, AnimationClip clip = null, params StateMachineBehaviour[] behaviours) =>
            AddState(0, name, clip, behaviours);

        /// <summary>A state on the given layer (0 the base layer).</summary>
        internal State AddState(int layer, string name, AnimationClip clip = null, params StateMachineBehaviour[] behaviours) {
            var state = new State {
                name = name,
                layer = layer,
                shortNameHash = Animator.StringToHash(name),
                fullPathHash = Animator.StringToHash((layer == 0 ? "Base Layer." : "Layer " + layer + ".") + name),
                clip = clip,
                loop = clip != null && clip.isLooping,
                behaviours = behaviours ?? new StateMachineBehaviour[0],
            };
            states.Add(state);
            return state;
        }

        /// <summary>From any state, go to state when the trigger of this name is set or the bool of this name is true.</summary>
        internal void AddTransition(string parameter, string state) =>
            transitions.Add(new KeyValuePair<int, string>(Animator.StringToHash(parameter), state));

        /// <summary>From state from, go to state to when the trigger of this name is set or the bool of this name is true: at once, or with atEnd once from has played through.</summary>
        internal void AddTransition(string from, string parameter, string to, bool atEnd = false) =>
            Find(from).transitions.Add((Animator.StringToHash(parameter), to, atEnd));

        internal int LayerCount {
            get { int count = 1; foreach (var s in States) count = Math.Max(count, s.layer + 1); return count; }
        }

        internal State DefaultOf(int layer) => States.Find(s => s.layer == layer);

        internal State Find(int hash) {
            foreach (var s in States) if (s.shortNameHash == hash || s.fullPathHash == hash) return s;
            return null;
        }

        internal State Find(string name) => name == null ? null : Find(Animator.StringToHash(name));

        internal float LengthOf(State state) {
            var clip = ClipOf(state);
            return clip != null && clip.length > 0f ? clip.length : DefaultStateLength;
        }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController {
        readonly Dictionary<AnimationClip, AnimationClip> overrides = new Dictionary<AnimationClip, AnimationClip>();

        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        internal override List<State> States => runtimeAnimatorController != null ? runtimeAnimatorController.States : base.States;
        internal override List<KeyValuePair<int, string>> Transitions => runtimeAnimatorController != null ? runtimeAnimatorController.Transitions : base.Transitions;

        internal override AnimationClip ClipOf(State state) {
            var original = runtimeAnimatorController != null ? runtimeAnimatorController.ClipOf(state) : state.clip;
            return original != null && overrides.TryGetValue(original, out var clip) && clip != null ? clip : original;
        }

        public int overridesCount => OriginalClips().Count;

        public AnimationClip this[string name] {
            get { foreach (var c in OriginalClips()) if (c.name == name) return this[c]; return null; }
            set { foreach (var c in OriginalClips()) if (c.name == name) this[c] = value; }
        }

        public AnimationClip this[AnimationClip clip] {
            get => clip != null && overrides.TryGetValue(clip, out var o) ? o : null;
            set { if (clip != null) overrides[clip] = value; }
        }

        public void GetOverrides(List<KeyValuePair<AnimationClip, AnimationClip>> overrides) {
            overrides.Clear();
            foreach (var c in OriginalClips()) overrides.Add(new KeyValuePair<AnimationClip, AnimationClip>(c, this[c]));
        }

        public void ApplyOverrides(IList<KeyValuePair<AnimationClip, AnimationClip>> overrides) {
            foreach (var pair in overrides) this[pair.Key] = pair.Value;
        }

        List<AnimationClip> OriginalClips() {
            var clips = new List<AnimationClip>();
            foreach (var s in States) {
                var c = runtimeAnimatorController != null ? runtimeAnimatorController.ClipOf(s) : s.clip;
                if (c != null && !clips.Contains(c)) clips.Add(c);
            }
            return clips;
        }
    }

    /// <summary>
    /// Each layer plays one state. A state entered by Play, CrossFade or a transition lasts its clip's
    /// length (scaled by speed), then goes to the state of a transition of its end whose parameter holds,
    /// or its next state, or its layer's default state; a looping state stays. Advanced each frame after
    /// Update, and by Update(deltaTime).
    /// </summary>
    public class Animator : Behaviour {
        static Animator() {
            EngineLoop.AfterUpdate += () => {
                foreach (var animator in Object.FindObjectsOfType<Animator>()) {
                    if (animator == null || !animator.enabled || !animator.gameObject.activeInHierarchy) continue;
                    try { animator.Advance(Time.deltaTime); } catch (Exception e) { Debug.LogException(e, animator); }
                }
            };
        }

        RuntimeAnimatorController controller;
        // Play state: not copied by Instantiate.
        [NonSerialized] Dictionary<RuntimeAnimatorController.State, StateMachineBehaviour[]> behaviours;
        [NonSerialized] List<Layer> layers = new List<Layer>();
        [NonSerialized] Dictionary<int, float> floats = new Dictionary<int, float>();
        [NonSerialized] Dictionary<int, bool> bools = new Dictionary<int, bool>();
        [NonSerialized] Dictionary<int, int> ints = new Dictionary<int, int>();
        [NonSerialized] HashSet<int> triggers = new HashSet<int>();

        public float speed { get; set; } = 1f;
        public bool fireEvents { get; set; } = true;
        /// <summary>
        /// Stored only and never read here, whereas Unity uses it to keep the state machine's state
        /// when the animator is disabled.
        /// </summary>
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        /// <summary>
        /// Stored only: no root motion moves the transform here, unlike Unity.
        /// </summary>
        public bool applyRootMotion { get; set; }
        public bool isInitialized => controller != null;

        public RuntimeAnimatorController runtimeAnimatorController {
            get => controller;
            set {
                if (controller == value) return;
                controller = value;
                behaviours = null;
                layers.Clear();
            }
        }

        /// <summary>A layer's play state: its state and time, and a Play waiting for the next update.</summary>
        sealed class Layer {
            public int index;
            public RuntimeAnimatorController.State current;
            public int currentHash;
            public float stateTime;
            public bool started;
            public bool hasPending;
            public int pendingHash;
            public float pendingNormalizedTime;
        }

        Layer LayerAt(int index) {
            while (layers.Count <= index) layers.Add(new Layer { index = layers.Count });
            return layers[index];
        }

        public static int StringToHash(string name) {
            uint crc = 0xFFFFFFFFu;
            foreach (char ch in name ?? "") {
                crc ^= (byte)ch;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return (int)~crc;
        }

        // ---- parameters ----

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id) => triggers.Add(id);
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => triggers.Remove(id);
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => bools.TryGetValue(id, out var v) && v;
        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public void SetFloat(int id, float value) => floats[id] = value;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => floats.TryGetValue(id, out var v) ? v : 0f;
        public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
        public void SetInteger(int id, int value) => ints[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => ints.TryGetValue(id, out var v) ? v : 0;

        // ---- playback ----

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Play(StringToHash(stateName), layer, normalizedTime);

        /// <summary>
        /// Enters the state at the next animator update, on the given layer or (-1) on the layer that holds
        /// it (normalizedTime -infinity keeps a state that is already playing).
        /// </summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) {
            var state = controller != null ? controller.Find(stateNameHash) : null;
            // An unknown state makes Play return silently here, while Unity logs a warning that
            // the state could not be found.
            if (controller != null && controller.States.Count > 0 && state == null) return;
            Layer l = LayerAt(layer >= 0 ? layer : state != null ? state.layer : 0);
            l.hasPending = true;
            l.pendingHash = stateNameHash;
            l.pendingNormalizedTime = normalizedTime;
        }

        /// <summary>
        /// normalizedTransitionDuration is ignored. The state is entered outright at the next
        /// update, as by Play, with no blend, while Unity fades from the current state over that
        /// share of its length.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) =>
            Play(StringToHash(stateName), layer, normalizedTimeOffset);

        /// <summary>
        /// Here too the duration is ignored and no blend takes place.
        /// </summary>
        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) =>
            Play(stateHashName, layer, normalizedTimeOffset);

        /// <summary>
        /// layerIndex is ignored, so a state on any layer counts, while Unity looks only on the
        /// given layer.
        /// </summary>
        public bool HasState(int layerIndex, int stateID) => controller != null && controller.Find(stateID) != null;

        public T GetBehaviour<T>() where T : StateMachineBehaviour {
            foreach (var list in Behaviours().Values)
                foreach (var b in list) if (b is T t) return t;
            return null;
        }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour {
            var found = new List<T>();
            foreach (var list in Behaviours().Values)
                foreach (var b in list) if (b is T t) found.Add(t);
            return found.ToArray();
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => StateInfo(LayerAt(layerIndex));
        /// <summary>
        /// Always the default value here, since nothing blends between states. Unity gives the
        /// target state's info while a transition plays.
        /// </summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => ClipInfo(LayerAt(layerIndex));

        /// <summary>The clip of the state being entered or playing (a blank clip when it has none).</summary>
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) => ClipInfo(LayerAt(layerIndex));

        /// <summary>Back to the default state with all parameters cleared.</summary>
        public void Rebind() {
            layers.Clear();
            floats.Clear();
            bools.Clear();
            ints.Clear();
            triggers.Clear();
        }

        /// <summary>Advances the animator by deltaTime now (0 applies a pending Play).</summary>
        public void Update(float deltaTime) => Advance(deltaTime);

        // ---- the state machine ----

        Dictionary<RuntimeAnimatorController.State, StateMachineBehaviour[]> Behaviours() {
            if (behaviours != null) return behaviours;
            // Each animator gets its own copies of the controller's behaviours, as in Unity.
            behaviours = new Dictionary<RuntimeAnimatorController.State, StateMachineBehaviour[]>();
            if (controller == null) return behaviours;
            foreach (var state in controller.States) {
                var copies = new StateMachineBehaviour[state.behaviours.Length];
                for (int i = 0; i < copies.Length; i++) {
                    // Only the type and name carry over, so each copy has its class's default
                    // field values, while Unity's per-animator copies keep the serialized values
                    // set on the original behaviour.
                    copies[i] = (StateMachineBehaviour)ScriptableObject.CreateInstance(state.behaviours[i].GetType());
                    copies[i].name = state.behaviours[i].name;
                }
                behaviours[state] = copies;
            }
            return behaviours;
        }

        StateMachineBehaviour[] BehavioursOf(RuntimeAnimatorController.State state) =>
            state != null && Behaviours().TryGetValue(state, out var list) ? list : new StateMachineBehaviour[0];

        float LengthOf(Layer l) => l.current != null ? controller.LengthOf(l.current) : RuntimeAnimatorController.DefaultStateLength;
        static bool Loops(Layer l) => l.current != null && l.current.loop;

        float SpeedMultiplier(Layer l) {
            if (l.current == null || string.IsNullOrEmpty(l.current.speedParameter)) return 1f;
            return GetFloat(l.current.speedParameter);
        }

        AnimatorStateInfo StateInfo(Layer l) {
            if (l.currentHash == 0) return default;
            // speed is fixed at 1 here, while Unity reports the speed set on the state.
            return new AnimatorStateInfo {
                shortNameHash = l.currentHash,
                fullPathHash = l.current != null ? l.current.fullPathHash : l.currentHash,
                normalizedTime = l.stateTime / LengthOf(l),
                length = LengthOf(l),
                speed = 1f,
                speedMultiplier = SpeedMultiplier(l),
                loop = Loops(l),
            };
        }

        AnimatorClipInfo[] ClipInfo(Layer l) {
            var clip = l.current != null ? controller.ClipOf(l.current) : null;
            // A state with no clip gives one blank clip of weight 1 here, where Unity gives an
            // empty array.
            return new[] { new AnimatorClipInfo { clip = clip ?? new AnimationClip(), weight = 1f } };
        }

        void Advance(float deltaTime) {
            int count = controller != null ? controller.LayerCount : 1;
            for (int i = 0; i < count; i++) Advance(LayerAt(i), deltaTime);
        }

        void Advance(Layer l, float deltaTime) {
            bool entered = false;
            if (!l.started) {
                l.started = true;
                var first = controller != null ? controller.DefaultOf(l.index) : null;
                if (!l.hasPending && l.currentHash == 0 && first != null) {
                    Enter(l, first, 0f);
                    entered = true;
                }
            }
            if (l.hasPending) {
                l.hasPending = false;
                var target = controller != null ? controller.Find(l.pendingHash) : null;
                bool same = l.currentHash == l.pendingHash || (l.current != null && l.current == target);
                if (!(same && float.IsNegativeInfinity(l.pendingNormalizedTime))) {
                    float start = float.IsNegativeInfinity(l.pendingNormalizedTime) ? 0f : l.pendingNormalizedTime;
                    if (target != null) Enter(l, target, start);
                    else EnterBare(l, l.pendingHash, start);
                    entered = true;
                }
            }
            if (controller != null) {
                RuntimeAnimatorController.State to = null;
                foreach (var t in controller.Transitions) {
                    bool fire = triggers.Contains(t.Key) || (GetBool(t.Key) && (l.current == null || l.current.name != t.Value));
                    var target = controller.Find(t.Value);
                    if (!fire || target == null || target.layer != l.index) continue;
                    triggers.Remove(t.Key);
                    to = target;
                    break;
                }
                to = to ?? Leave(l.current, false);
                if (to != null) {
                    Enter(l, to, 0f);
                    entered = true;
                }
            }
            if (l.currentHash == 0) return;

            float prev = l.stateTime;
            l.stateTime += deltaTime * speed * SpeedMultiplier(l);
            var clip = l.current != null ? controller.ClipOf(l.current) : null;
            if (clip != null && fireEvents) clip.FireEventsBetween(gameObject, prev, l.stateTime, Loops(l));
            if (!entered) {
                var info = StateInfo(l);
                foreach (var b in BehavioursOf(l.current)) Callback(() => b.OnStateUpdate(this, info, l.index));
            }

            if (Loops(l) || l.stateTime < LengthOf(l) || l.current == null) return;
            var next = Leave(l.current, true) ?? controller.Find(l.current.next) ?? controller.DefaultOf(l.index);
            if (next != null && (next != l.current || l.current.next != null)) Enter(l, next, 0f);
        }

        /// <summary>The state that a transition of state goes to, at once or at its end, when the transition's parameter holds (a trigger is used up).</summary>
        RuntimeAnimatorController.State Leave(RuntimeAnimatorController.State state, bool atEnd) {
            if (state == null) return null;
            foreach (var t in state.transitions)
                if (t.atEnd == atEnd && (triggers.Remove(t.parameter) || GetBool(t.parameter))) return controller.Find(t.to);
            return null;
        }

        void Enter(Layer l, RuntimeAnimatorController.State state, float normalizedTime) {
            Exit(l);
            l.current = state;
            l.currentHash = state.shortNameHash;
            l.stateTime = normalizedTime * controller.LengthOf(state);
            var info = StateInfo(l);
            foreach (var b in BehavioursOf(state)) Callback(() => b.OnStateEnter(this, info, l.index));
        }

        /// <summary>A state that no controller describes (no controller, or one with no states): it only has a name hash.</summary>
        void EnterBare(Layer l, int hash, float normalizedTime) {
            Exit(l);
            l.current = null;
            l.currentHash = hash;
            l.stateTime = normalizedTime * RuntimeAnimatorController.DefaultStateLength;
        }

        /// <summary>As in Unity, an exception in a behaviour is logged and the state machine goes on.</summary>
        void Callback(Action call) {
            try { call(); } catch (Exception e) { Debug.LogException(e, this); }
        }

        void Exit(Layer l) {
            if (l.currentHash == 0) return;
            var info = StateInfo(l);
            var old = l.current;
            foreach (var b in BehavioursOf(old)) Callback(() => b.OnStateExit(this, info, l.index));
        }
    }
}
