/*
 * Exposes runtime-implemented calls for per-player activity tracking, fitness summaries, body
 * profile records and two system UI screens. Tracking calls are keyed by a tracking ID, while
 * summaries, profiles and UI screens are keyed by a user index. The two summary wrappers call
 * private native counterparts and turn the raw 64-bit file-time stamp into a DateTime, mapping
 * zero to DateTime.MinValue.
 */
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
/// Gender of a body profile.
public enum KinectGender
{
  /// <summary>
  /// Unknown is the zero value, so a KinectGender left at its default reads as Unknown.
  /// </summary>
  Unknown,
  Male,
  Female,
};  // enum KinectGender

/// class KinectFitness
public sealed class KinectFitness
{
  /// Constructor.
  internal KinectFitness()
  {
  }  // KinectFitness()

  //--- Activity Tracking

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool Start(
    UInt32 trackingID,
    UInt32 userIndex );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool Stop( UInt32 trackingID );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool GetFitnessLevels(
    UInt32 trackingID,
    out float averageMET,
    out UInt32 durationMS,
    out UInt32 joules );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern static bool GetOverallSummary_INTERNAL(
    UInt32 userIndex,
    out UInt64 time,
    out float averageMET,
    out UInt32 durationSec,
    out UInt32 joules );

  /// <summary>
  /// Zero from the native side becomes DateTime.MinValue rather than the 1601 epoch; a nonzero
  /// value such as 864000000000 (one day of 100-nanosecond ticks) becomes 2 January 1601 UTC, given
  /// in local time because FromFileTime returns local time.
  /// </summary>
  public static bool GetOverallSummary(
    UInt32 userIndex,
    out DateTime time,
    out float averageMET,
    out UInt32 durationSec,
    out UInt32 joules )
  {
    UInt64 _time;
    // The native call runs on every call and its bool is returned unchanged; the time is converted
    // whether or not that call reported success.
    bool ret = KinectFitness.GetOverallSummary_INTERNAL(
      userIndex, out _time, out averageMET, out durationSec, out joules );
    // Convert 100-nanosecond intervals since 1601 directly to DateTime.
    time = (_time == 0) ? DateTime.MinValue : DateTime.FromFileTime( (Int64)_time );
    return ret;
  }  // GetOverallSummary()

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern static bool GetCurrentTitleSummary_INTERNAL(
    UInt32 userIndex,
    out UInt64 time,
    out float averageMET,
    out UInt32 durationSec,
    out UInt32 joules );

  /// <summary>
  /// Same flow as GetOverallSummary, differing only in which native summary call it makes.
  /// </summary>
  public static bool GetCurrentTitleSummary(
    UInt32 userIndex,
    out DateTime time,
    out float averageMET,
    out UInt32 durationSec,
    out UInt32 joules )
  {
    UInt64 _time;
    bool ret = KinectFitness.GetCurrentTitleSummary_INTERNAL(
      userIndex, out _time, out averageMET, out durationSec, out joules );
    // Convert 100-nanosecond intervals since 1601 directly to DateTime.
    time = (_time == 0) ? DateTime.MinValue : DateTime.FromFileTime((Int64)_time );
    return ret;
  }  // GetCurrentTitleSummary()

  //--- Body Profile

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool GetBodyProfileRecord(
    uint userIndex,
    out float height,
    out float weight,
    out UInt16 yearOfBirth,
    out KinectGender gender );

  /// <summary>
  /// Takes the profile fields by value, matching the out parameters of GetBodyProfileRecord.
  /// </summary>
  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool SetBodyProfileRecord(
    uint userIndex,
    float height,
    float weight,
    UInt16 yearOfBirth,
    KinectGender gender );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static void ShowBodyProfileUI( UInt32 userIndex );

  //--- Privacy Settings

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static void ShowPrivacySettingsUI( UInt32 userIndex );
};  // class KinectFitness
}  // namespace UnityEngine
