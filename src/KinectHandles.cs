/*
 * Wraps runtime-implemented calls for the hand cursors: starting them, choosing which skeleton
 * index drives them, reading a raw native arms pointer, and reading or writing the global
 * smoothing and sensitivity pair. Both getters fill the tuning struct through an out parameter and
 * the setter takes it by value, so a caller can read the values, change one field and write the
 * struct back.
 */
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
/// Global tuning of the hand cursors.
public struct KinectHandlesTuningParamsGlobal
{
  public float Smoothing;
  public float Sensitivity;
};  // struct KinectHandlesTuningParamsGlobal

/// class KinectHandles
public sealed class KinectHandles
{
  /// Constructor.
  internal KinectHandles()
  {
  }  // KinectHandles()

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool Start();

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static void SetSkeletonIndex( UInt32 index );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static IntPtr GetArmsPtr();

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool GlobalGetDefaultTuningParam(
    out KinectHandlesTuningParamsGlobal globalParams );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool GlobalGetTuningParams(
    out KinectHandlesTuningParamsGlobal globalParams );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static bool GlobalSetTuningParams(
    KinectHandlesTuningParamsGlobal globalParams );
};  // class KinectHandles
}  // namespace UnityEngine
