// Stand-in for the `Animation` namespace of the UI animation package that CallInProgress and
// Credit import; they use none of its members, so it holds only a marker.
namespace Animation
{
    internal static class AnimationPackage { }
}
