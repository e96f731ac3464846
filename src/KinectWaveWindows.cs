/*
 * Exposes wave-gesture tracking: switching it on or off, reading a state struct for each of two
 * tracked players, and reading the tracking ID that owns the gesture with its progress. The state
 * struct stores each hand's direction flag as an int and exposes it as a bool.
 */
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
// struct KinectWavePlayerState
public struct KinectWavePlayerState
{
  public float LeftHandProgress;
  /// <summary>
  /// Stored as int and read through LeftHandLastMotionToLeft, where any nonzero value counts as
  /// true; for example 2 reads as true and 0 as false.
  /// </summary>
  private int _LeftHandLastMotionToLeft;
  public float RightHandProgress;
  /// <summary>
  /// Same int-to-bool rule as the left hand, read through RightHandLastMotionToLeft.
  /// </summary>
  private int _RightHandLastMotionToLeft;

  public UInt32 TrackingId;

  public bool LeftHandLastMotionToLeft
  {
    get { return this._LeftHandLastMotionToLeft != 0; }
  }  // LeftHandLastMotionToLeft

  public bool RightHandLastMotionToLeft
  {
    get { return this._RightHandLastMotionToLeft != 0; }
  }  // RightHandLastMotionToLeft
};  // struct KinectWavePlayerState

/// class KinectWave
public sealed class KinectWave
{
  /// Constructor
  internal KinectWave()
  {
  }  // KinectWave()

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool SetEnabled( bool enabled );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool GetState(
    out KinectWavePlayerState tracked1,
    out KinectWavePlayerState tracked2 );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool GetGestureOwnerProgress(
    out UInt32 trackingId,
    out float progress );
};  // class KinectWave
}  // namespace UnityEngine
