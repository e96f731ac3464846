using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
/// How Start syncs with the sensor's frames.
public enum KinectSyncMode
{
  Async,
};  // enum KinectSyncMode

/// class KinectCore
public sealed class KinectCore
{
  /// Constructor
  internal KinectCore()
  {
  }  // KinectCore()

  /// Get the status of the Kinect sensor.
  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static UInt32 GetSensorStatus();

  /// Start Kinect.
  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static void Start( KinectSyncMode syncMode );

  /// Is the Kinect subsystem initialized?
  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool IsInitialized();

  /// Show the Kinect troubleshooter UI.
  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool ShowTroubleshooterUI();

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static UInt32 GetMillisecondsPassedSinceLastSkeletonUpdate();

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static void DelayPauseGesture( UInt32 milliseconds );

  /// Delegate used for gesture events.
  public delegate void GestureEvent( UInt32 trackingId );

  /// Event triggered when a pause gesture is detected.
  public static GestureEvent OnPauseGesture;

  /// <summary>
  /// Invoked from native code by name, so renaming or changing the signature breaks the callback.
  /// </summary>
  private static void TriggerOnPauseGesture( UInt32 trackingId )
  {
    // With no subscriber the event is silently dropped.
    if ( KinectCore.OnPauseGesture != null )
    {
      KinectCore.OnPauseGesture( trackingId );
    }
  }  // KinectCore.TriggerOnPauseGesture()

  /// Delegate used for new frame events.
  public delegate void NewFrameEvent();

  /// Event triggered when a new Kinect SDK frame is available.
  public static NewFrameEvent OnNewFrameEvent;

  /// <summary>
  /// Native callback, raised once per new sensor frame; only the null check guards it.
  /// </summary>
  private static void TriggerOnNewFrameEvent()
  {
    if ( KinectCore.OnNewFrameEvent != null )
    {
      KinectCore.OnNewFrameEvent();
    }
  }  // KinectCore.TriggerOnNewFrameEvent()

  /// Delegate used for NUI binding events.
  public delegate void UserEvent( UInt32 userIndex );

  /// NUI binding events
  public static UserEvent OnNuiBindingChanged;

  /// <summary>
  /// Native callback; the index passed through is the user index, not a tracking id.
  /// </summary>
  private static void TriggerOnNuiBindingChanged( UInt32 userIndex )
  {
    if ( KinectCore.OnNuiBindingChanged != null )
    {
      KinectCore.OnNuiBindingChanged( userIndex );
    }
  }  // KinectCore.TriggerOnNuiBindingChanged()
};  // class KinectCore
}  // namespace UnityEngine
