using UnityEngine;
using DarkTonic.MasterAudio;

namespace BehaviorDesigner.Runtime.Tasks.MA {
    [TaskCategory("Master Audio/Play Audio")]
    public class MAPlayAudio : Action {

        public string name;
        public Transform source;
        public bool attachToSource;

        /// <summary>
        /// The sound fires once at start; OnUpdate reports Success straight away without waiting
        /// for playback.
        /// </summary>
        public override void OnStart() {
            // When attached, the sound follows the source as it moves; otherwise it plays where
            // the source was at start.
            if (attachToSource) {
                MasterAudio.PlaySound3DFollowTransformAndForget(name, source);
            } else {
                MasterAudio.PlaySound3DAtTransformAndForget(name, source);
            }
        }

        public override TaskStatus OnUpdate() {
            return TaskStatus.Success;
        }

        public override void OnReset() {
        }
    }
}
