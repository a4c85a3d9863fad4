/*
 * Lets a whole Animator array be driven with one call. Each method loops over the array in order
 * and forwards the same arguments to the matching Animator method, so all animators get the same
 * transition, state or parameter. An empty array does nothing. A null array or a null element
 * throws when reached, and animators earlier in the array are left already changed.
 */
using UnityEngine;

namespace Talmenix {
    public static class AnimatorExtensions {
        /// <summary>
        /// transitionDuration and normalizedTime are fractions of state length, as in
        /// Animator.CrossFade; layer 0 is the base layer.
        /// </summary>
        public static void CrossFade(this Animator[] anims, string stateName, float transitionDuration, int layer = 0, float normalizedTime = 0f) {
            foreach (Animator anim in anims) {
                anim.CrossFade(stateName, transitionDuration, layer, normalizedTime);
            }
        }

        /// <summary>
        /// Takes a state hash, such as one from Animator.StringToHash, instead of the state name.
        /// </summary>
        public static void CrossFade(this Animator[] anims, int stateNameHash, float transitionDuration, int layer = 0, float normalizedTime = 0f) {
            foreach (Animator anim in anims) {
                anim.CrossFade(stateNameHash, transitionDuration, layer, normalizedTime);
            }
        }

        /// <summary>
        /// Here transitionDuration is in seconds rather than a fraction of the state length.
        /// </summary>
        public static void CrossFadeInFixedTime(this Animator[] anims, string stateName, float transitionDuration, int layer = 0, float normalizedTime = 0f) {
            foreach (Animator anim in anims) {
                anim.CrossFadeInFixedTime(stateName, transitionDuration, layer, normalizedTime);
            }
        }

        public static void CrossFadeInFixedTime(this Animator[] anims, int stateNameHash, float transitionDuration, int layer = 0, float normalizedTime = 0f) {
            foreach (Animator anim in anims) {
                anim.CrossFadeInFixedTime(stateNameHash, transitionDuration, layer, normalizedTime);
            }
        }

        /// <summary>
        /// normalizedTime sets where in the state playback starts, 0 being its beginning and 1 its
        /// end.
        /// </summary>
        public static void Play(this Animator[] anims, int stateNameHash, int layer = 0, float normalizedTime = 0f) {
            foreach (Animator anim in anims) {
                anim.Play(stateNameHash, layer, normalizedTime);
            }
        }

        public static void Play(this Animator[] anims, string stateName, int layer = 0, float normalizedTime = 0f) {
            foreach (Animator anim in anims) {
                anim.Play(stateName, layer, normalizedTime);
            }
        }

        /// <summary>
        /// fixedTime is the start offset in seconds rather than a normalized fraction.
        /// </summary>
        public static void PlayInFixedTime(this Animator[] anims, int stateNameHash, int layer = 0, float fixedTime = 0f) {
            foreach (Animator anim in anims) {
                anim.PlayInFixedTime(stateNameHash, layer, fixedTime);
            }
        }

        public static void PlayInFixedTime(this Animator[] anims, string stateName, int layer = 0, float fixedTime = 0f) {
            foreach (Animator anim in anims) {
                anim.PlayInFixedTime(stateName, layer, fixedTime);
            }
        }

        /// <summary>
        /// Clears a trigger that was set but not yet consumed by a transition.
        /// </summary>
        public static void ResetTrigger(this Animator[] anims, string name) {
            foreach (Animator anim in anims) {
                anim.ResetTrigger(name);
            }
        }

        public static void ResetTrigger(this Animator[] anims, int id) {
            foreach (Animator anim in anims) {
                anim.ResetTrigger(id);
            }
        }

        /// <summary>
        /// String overloads find the parameter by name; int overloads take its hash from
        /// Animator.StringToHash.
        /// </summary>
        public static void SetBool(this Animator[] anims, string name, bool value) {
            foreach (Animator anim in anims) {
                anim.SetBool(name, value);
            }
        }

        public static void SetBool(this Animator[] anims, int id, bool value) {
            foreach (Animator anim in anims) {
                anim.SetBool(id, value);
            }
        }

        public static void SetFloat(this Animator[] anims, string name, float value) {
            foreach (Animator anim in anims) {
                anim.SetFloat(name, value);
            }
        }

        public static void SetFloat(this Animator[] anims, int id, float value) {
            foreach (Animator anim in anims) {
                anim.SetFloat(id, value);
            }
        }

        public static void SetInteger(this Animator[] anims, string name, int value) {
            foreach (Animator anim in anims) {
                anim.SetInteger(name, value);
            }
        }

        public static void SetInteger(this Animator[] anims, int id, int value) {
            foreach (Animator anim in anims) {
                anim.SetInteger(id, value);
            }
        }

        /// <summary>
        /// Each animator's trigger stays set until a transition consumes it or ResetTrigger clears
        /// it.
        /// </summary>
        public static void SetTrigger(this Animator[] anims, string name) {
            foreach (Animator anim in anims) {
                anim.SetTrigger(name);
            }
        }

        public static void SetTrigger(this Animator[] anims, int id) {
            foreach (Animator anim in anims) {
                anim.SetTrigger(id);
            }
        }
    }
}
