// Stand-in for the Unity engine's Animator: the host gives it its controller's data (which trigger
// enters which state, and that state's length); a state that ends returns to the default one.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private const string DefaultState = "Idle";
        private readonly Dictionary<string, (string state, float length)> _transitions = new Dictionary<string, (string, float)>();
        private readonly HashSet<string> _triggers = new HashSet<string>();
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        private string _state = DefaultState;
        private float _stateTime, _stateLength;

        /// <summary> Stand-in only: the controller's data. </summary>
        public void AddState(string trigger, string state, float length) => _transitions[trigger] = (state, length);

        public void SetTrigger(string name) => _triggers.Add(name);
        public float GetFloat(string name) => _floats.TryGetValue(name, out float value) ? value : 0f;
        public void SetFloat(string name, float value) => _floats[name] = value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo(_state, _stateLength > 0 ? _stateTime / _stateLength : 0f);

        /// <summary> Runs after Update, so a trigger set in Update is taken at the end of that frame. </summary>
        internal void Step()
        {
            if (_stateLength > 0 && (_stateTime += Time.deltaTime) >= _stateLength) {
                _state = DefaultState;
                _stateTime = _stateLength = 0;
            }
            foreach (var trigger in _triggers.Where(_transitions.ContainsKey).ToList()) {
                (_state, _stateLength) = _transitions[trigger];
                _stateTime = 0;
                _triggers.Remove(trigger);
            }
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string _name;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            _name = name;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }
        public bool IsName(string name) => name == _name;
    }
}
