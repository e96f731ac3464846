/*
 * Declares a frame-data struct holding a floor plane, a gravity normal, skeleton entries and four
 * stream textures, plus one static instance of it.
 */
namespace UnityEngine
{
/// struct KinectSkeletonData
struct KinectSkeletonData
{
};  // struct KinectSkeletonData

struct KinectXstudioData
{
  internal Vector4 FloorClipPlane { get; set; }
  internal Vector3 NormalToGravity { get; set; }
  internal KinectSkeletonData[] SkeletonData { get; set; }
  internal Texture ColourStream { get; set; }
  internal Texture DepthStream { get; set; }
  internal Texture ColorInDepthSpaceStream { get; set; }
  internal Texture DepthInColorSpaceStream { get; set; }
};  // struct KinectXstudioData

/// class KinectXstudio
sealed class KinectXstudio
{
  /// Constructor
  public KinectXstudio()
  {
  }  // KinectXstudio()

  /// <summary>
  /// Starts with six empty skeleton slots; every other property keeps its default, so the texture
  /// properties stay null until assigned.
  /// </summary>
  internal static KinectXstudioData frameEvent = new KinectXstudioData{
    SkeletonData = new KinectSkeletonData[ 6 ] };
};  // class KinectXstudio
}  // namespace UnityEngine
