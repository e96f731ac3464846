using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
/// Kind of image stream.
public enum KinectImageStreamType
{
  Color,
  Depth,
};  // enum KinectImageStreamType

/// Size of an image stream's frames.
public enum KinectImageStreamResolution
{
  Resolution320x240,
  Resolution640x480,
};  // enum KinectImageStreamResolution

public sealed class KinectImageStream
{
  /// Constructor
  internal KinectImageStream( IntPtr stream )
  {
    // The wrapper keeps the native handle as given; freeing it is left to Dispose or the
    // finalizer.
    this.m_stream = stream;
  }  // KinectImageStream()

  /// Destructor
  ~KinectImageStream()
  {
    // Runs on the finalizer thread, so Dispose may also run a second time after an explicit call.
    this.Dispose();
  }  // ~KinectImageStream()

  /// Dispose of the resources of the KinectImageStream object
  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern void Dispose();

  /// Get the texture corresponding to this image stream
  public Texture GetTexture()
  {
    return this.GetTexture_INTERNAL();
  }  // GetTexture()

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern Texture GetTexture_INTERNAL();

  public extern KinectImageStreamResolution Resolution
  {
    [MethodImpl( MethodImplOptions.InternalCall )]
    [ WrapperlessIcall ]
    get;
  }  // Resolution

  /// Create the image stream
  public static KinectImageStream Create( KinectImageStreamType type )
  {
    // A zero handle means the native side could not open the stream.
    IntPtr stream = KinectImageStream.Create_INTERNAL( type );

    if ( stream != IntPtr.Zero )
    {
      return new KinectImageStream( stream );
    }
    else 
    {
      // Callers must check for null instead of catching an exception.
      return null;
    }
  }  // Create()

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private static extern IntPtr Create_INTERNAL( KinectImageStreamType type );

  /// Native handle for our Kinect stream
  internal IntPtr m_stream;
};  // class KinectImageStream
}  // namespace UnityEngine
