// Stands in for UnityEngine.Animation and AnimationClip: hold the clip; sampling changes nothing.
namespace UnityEngine
{
    public partial class Animation : Behaviour
    {
        public AnimationClip clip;
    }

    public partial class AnimationClip : Object
    {
        public float length;

        public void SampleAnimation(GameObject go, float time) { }
    }
}
