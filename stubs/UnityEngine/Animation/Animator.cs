// Stand-in for the Unity engine (headless): Animator state machine (states that last their clip, parameters, StateMachineBehaviour callbacks).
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
    /// builds them with AddState/AddTransition. The first state added is the default state.
    /// </summary>
    public class RuntimeAnimatorController : Object {
        /// <summary>How long a state without a clip lasts, in seconds.</summary>
        internal const float DefaultStateLength = 1f;

        internal class State {
            public string name;
            public int shortNameHash;
            public int fullPathHash;
            public AnimationClip clip;
            public bool loop;
            /// <summary>The state to go to when this one has played through; null for the default state.</summary>
            public string next;
            /// <summary>A float parameter that scales the state's speed, if any.</summary>
            public string speedParameter;
            public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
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

        internal State AddState(string name, AnimationClip clip = null, params StateMachineBehaviour[] behaviours) {
            var state = new State {
                name = name,
                shortNameHash = Animator.StringToHash(name),
                fullPathHash = Animator.StringToHash("Base Layer." + name),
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
    /// One layer. A state entered by Play, CrossFade or a transition lasts its clip's length (scaled by
    /// speed), then goes to its next state or the default state; a looping state stays. Advanced each
    /// frame after Update, and by Update(deltaTime).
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
        [NonSerialized] RuntimeAnimatorController.State current;
        [NonSerialized] int currentHash;
        [NonSerialized] float stateTime;
        [NonSerialized] bool started;
        [NonSerialized] bool hasPending;
        [NonSerialized] int pendingHash;
        [NonSerialized] float pendingNormalizedTime;
        [NonSerialized] Dictionary<int, float> floats = new Dictionary<int, float>();
        [NonSerialized] Dictionary<int, bool> bools = new Dictionary<int, bool>();
        [NonSerialized] Dictionary<int, int> ints = new Dictionary<int, int>();
        [NonSerialized] HashSet<int> triggers = new HashSet<int>();

        public float speed { get; set; } = 1f;
        public bool fireEvents { get; set; } = true;
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        public bool applyRootMotion { get; set; }
        public bool isInitialized => controller != null;

        public RuntimeAnimatorController runtimeAnimatorController {
            get => controller;
            set {
                if (controller == value) return;
                controller = value;
                behaviours = null;
                current = null;
                currentHash = 0;
                started = false;
            }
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

        /// <summary>Enters the state at the next animator update (normalizedTime -infinity keeps a state that is already playing).</summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) {
            if (controller != null && controller.States.Count > 0 && controller.Find(stateNameHash) == null) return;
            hasPending = true;
            pendingHash = stateNameHash;
            pendingNormalizedTime = normalizedTime;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) =>
            Play(StringToHash(stateName), layer, normalizedTimeOffset);

        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) =>
            Play(stateHashName, layer, normalizedTimeOffset);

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

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => StateInfo();
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => ClipInfo();

        /// <summary>The clip of the state being entered or playing (a blank clip when it has none).</summary>
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) => ClipInfo();

        /// <summary>Back to the default state with all parameters cleared.</summary>
        public void Rebind() {
            current = null;
            currentHash = 0;
            started = false;
            hasPending = false;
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
                    copies[i] = (StateMachineBehaviour)ScriptableObject.CreateInstance(state.behaviours[i].GetType());
                    copies[i].name = state.behaviours[i].name;
                }
                behaviours[state] = copies;
            }
            return behaviours;
        }

        StateMachineBehaviour[] BehavioursOf(RuntimeAnimatorController.State state) =>
            state != null && Behaviours().TryGetValue(state, out var list) ? list : new StateMachineBehaviour[0];

        float Length => current != null ? controller.LengthOf(current) : RuntimeAnimatorController.DefaultStateLength;
        bool Loops => current != null && current.loop;

        float SpeedMultiplier {
            get {
                if (current == null || string.IsNullOrEmpty(current.speedParameter)) return 1f;
                return GetFloat(current.speedParameter);
            }
        }

        AnimatorStateInfo StateInfo() {
            if (currentHash == 0) return default;
            return new AnimatorStateInfo {
                shortNameHash = currentHash,
                fullPathHash = current != null ? current.fullPathHash : currentHash,
                normalizedTime = stateTime / Length,
                length = Length,
                speed = 1f,
                speedMultiplier = SpeedMultiplier,
                loop = Loops,
            };
        }

        AnimatorClipInfo[] ClipInfo() {
            var clip = current != null ? controller.ClipOf(current) : null;
            return new[] { new AnimatorClipInfo { clip = clip ?? new AnimationClip(), weight = 1f } };
        }

        void Advance(float deltaTime) {
            bool entered = false;
            if (!started) {
                started = true;
                if (!hasPending && currentHash == 0 && controller != null && controller.States.Count > 0) {
                    Enter(controller.States[0], 0f);
                    entered = true;
                }
            }
            if (hasPending) {
                hasPending = false;
                var target = controller != null ? controller.Find(pendingHash) : null;
                bool same = currentHash == pendingHash || (current != null && current == target);
                if (!(same && float.IsNegativeInfinity(pendingNormalizedTime))) {
                    float start = float.IsNegativeInfinity(pendingNormalizedTime) ? 0f : pendingNormalizedTime;
                    if (target != null) Enter(target, start);
                    else EnterBare(pendingHash, start);
                    entered = true;
                }
            }
            if (controller != null) {
                foreach (var t in controller.Transitions) {
                    bool fire = triggers.Contains(t.Key) || (GetBool(t.Key) && (current == null || current.name != t.Value));
                    var target = controller.Find(t.Value);
                    if (!fire || target == null) continue;
                    triggers.Remove(t.Key);
                    Enter(target, 0f);
                    entered = true;
                    break;
                }
            }
            if (currentHash == 0) return;

            float prev = stateTime;
            stateTime += deltaTime * speed * SpeedMultiplier;
            var clip = current != null ? controller.ClipOf(current) : null;
            if (clip != null && fireEvents) clip.FireEventsBetween(gameObject, prev, stateTime, Loops);
            if (!entered) {
                var info = StateInfo();
                foreach (var b in BehavioursOf(current)) Callback(() => b.OnStateUpdate(this, info, 0));
            }

            if (Loops || stateTime < Length || current == null) return;
            var next = controller.Find(current.next) ?? (controller.States.Count > 0 ? controller.States[0] : null);
            if (next != null && (next != current || current.next != null)) Enter(next, 0f);
        }

        void Enter(RuntimeAnimatorController.State state, float normalizedTime) {
            Exit();
            current = state;
            currentHash = state.shortNameHash;
            stateTime = normalizedTime * controller.LengthOf(state);
            var info = StateInfo();
            foreach (var b in BehavioursOf(state)) Callback(() => b.OnStateEnter(this, info, 0));
        }

        /// <summary>A state that no controller describes (no controller, or one with no states): it only has a name hash.</summary>
        void EnterBare(int hash, float normalizedTime) {
            Exit();
            current = null;
            currentHash = hash;
            stateTime = normalizedTime * RuntimeAnimatorController.DefaultStateLength;
        }

        /// <summary>As in Unity, an exception in a behaviour is logged and the state machine goes on.</summary>
        void Callback(Action call) {
            try { call(); } catch (Exception e) { Debug.LogException(e, this); }
        }

        void Exit() {
            if (currentHash == 0) return;
            var info = StateInfo();
            var old = current;
            foreach (var b in BehavioursOf(old)) Callback(() => b.OnStateExit(this, info, 0));
        }
    }
}
