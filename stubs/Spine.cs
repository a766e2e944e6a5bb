// Stand-in for Spine's Unity runtime (Spine.Unity): keeps the animation that is set and draws
// nothing. Not Spine's code.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public string AnimationName;
        public bool loop;
    }
}
