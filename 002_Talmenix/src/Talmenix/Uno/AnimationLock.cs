/*
 * Holds a transform's world position and rotation fixed. Start records them, and each frame the
 * locked ones are written back in both Update and LateUpdate, undoing changes made by other
 * scripts or by animation. Turning a lock on through its property first re-records the current
 * value, so the object stays where it is at that moment.
 */
using UnityEngine;

namespace Talmenix.Uno {
    [ScriptExecutionOrder(10000)]
    public class AnimationLock : MonoBehaviour {
        [SerializeField]
        private bool _lockPosition;

        [SerializeField]
        private bool _lockRotation;

        private Quaternion _rotation;

        private Vector3 _position;

        #region API
        public bool LockPosition {
            get { return _lockPosition; }
            set {
                // Capturing only on the false-to-true change keeps a repeated true assignment from
                // moving the stored pose.
                if (value && !_lockPosition) {
                    _position = transform.position;
                }
                _lockPosition = value;
            }
        }

        public bool LockRotation {
            get { return _lockRotation; }
            set {
                if (value && !LockRotation) {
                    _rotation = transform.rotation;
                }
                _lockRotation = value;
            }
        }
        #endregion

        private void Start() {
            _rotation = transform.rotation;
            _position = transform.position;
        }

        private void Update() {
            // Writing back in Update as well means scripts whose Update runs after this one
            // already read the locked values.
            LateUpdate();
        }

        private void LateUpdate() {
            if (_lockRotation) {
                transform.rotation = _rotation;
            }
            if (_lockPosition) {
                transform.position = _position;
            }
        }
    }
}
