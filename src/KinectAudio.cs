using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
/// What the microphone captures.
public enum KinectAudioType
{
  Raw,
};  // enum KinectAudioType

/// class KinectAudio
public sealed class KinectAudio
{
  /// Constructor
  internal KinectAudio()
  {
  }  // KinectAudio()

  /// Delegate that will be called for each update and can be null.
  public delegate void MicDataDelegate( float[] data );  // can be null

  /// Event triggered when audio data is retrieved from the Kinect NUI.
  public static MicDataDelegate OnMicData;

  /// <summary>
  /// Native callback; the data array may be null, and subscribers must handle that.
  /// </summary>
  private static void TriggerOnMicData( float[] data )
  {
    if ( KinectAudio.OnMicData != null )
    {
      KinectAudio.OnMicData( data );
    }
  }  // KinectAudio.TriggerOnMicData()

  // Start the mic capture
  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool Start( KinectAudioType audioType );

  // Stop the mic capture
  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static void Stop();
};  // class KinectAudio
}  // namespace UnityEngine
