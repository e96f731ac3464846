using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

/// The class of the gesture database Jump.gbd, as a gesture tool generates it.
public static class Jump
{
  public static UInt32[] DIGEST = { 1, 2 };
  public static UInt32 SIGNATURE = 7;
  public static int initialized, terminated;

  /// <summary>
  /// Sequential layout puts confidence at byte offset 4, after the int, and the result handler
  /// reads those four bytes as an Int32.
  /// </summary>
  public struct FRAME
  {
    public int detected;
    public float confidence;
  };  // struct FRAME

  /// <summary>
  /// These count calls; the running test expects exactly one after Start and exactly one after
  /// Stop.
  /// </summary>
  public static void INITIALIZE_NUI_GESTURE_FRAME()
  {
    Jump.initialized++;
  }  // INITIALIZE_NUI_GESTURE_FRAME()

  public static void TERM_NUI_GESTURE_FRAME()
  {
    Jump.terminated++;
  }  // TERM_NUI_GESTURE_FRAME()
};  // class Jump

/// Visual gestures, the wave gesture and hand cursors.
public class KinectGestureTests
{
  private static string Database( string name, string text )
  {
    string path = Path.Combine( Path.GetTempPath(), name + ".gbd" );
    File.WriteAllText( path, text );
    return path;
  }  // Database()

  [Fact]
  public void LoadNeedsTheDatabaseAndItsClass()
  {
    // A missing file throws FileNotFoundException. An existing file with no class of its name
    // throws ArgumentException. An empty Jump database loads as false.
    Assert.Throws<FileNotFoundException>( () => KinectGesture.Load( Path.Combine( Path.GetTempPath(), "Missing.gbd" ) ) );
    Assert.Throws<ArgumentException>( () => KinectGesture.Load( KinectGestureTests.Database( "NoSuchGesture", "db" ) ) );
    Assert.False( KinectGesture.Load( KinectGestureTests.Database( "Jump", "" ) ) );
    // Assert.Throws<Exception> matches only the exact type, so Start without a loaded gesture must
    // throw a plain Exception.
    Assert.Throws<Exception>( () => KinectGesture.Start() );
  }  // LoadNeedsTheDatabaseAndItsClass()

  [Fact]
  public void ARunningGestureBringsZeroedFramesUntilStopped()
  {
    KinectCore.Start( KinectSyncMode.Async );
    List<int> results = new List<int>();
    // A null pointer is logged as -1, so a frame sent while stopped would still show up. The
    // expected [0] is one zeroed frame from the running gesture.
    KinectGesture.GestureResult onResult = data => results.Add( data == IntPtr.Zero ? -1 : Marshal.ReadInt32( data, 4 ) );
    KinectGesture.OnGestureResult += onResult;
    Assert.True( KinectGesture.Load( KinectGestureTests.Database( "Jump", "db" ) ) );
    KinectGesture.Start();
    Assert.Equal( 1, Jump.initialized );
    StandIn.standin_frame();
    Assert.True( KinectGesture.Enable( 1, true ) );
    KinectGesture.Stop();
    Assert.Equal( 1, Jump.terminated );
    // Enabling fails once the gesture is stopped, and the frame after Stop raises no result at
    // all.
    Assert.False( KinectGesture.Enable( 1, true ) );
    StandIn.standin_frame();
    KinectGesture.OnGestureResult -= onResult;
    Assert.Equal( new[]{ 0 }, results );
  }  // ARunningGestureBringsZeroedFramesUntilStopped()

  [Fact]
  public void WaveGivesThePlayersAndTheFurthestHand()
  {
    KinectWavePlayerState one, two;
    UInt32 owner;
    float progress;
    KinectWave.SetEnabled( false );
    Assert.False( KinectWave.GetState( out one, out two ) );
    Assert.True( KinectWave.SetEnabled( true ) );
    StandIn.standin_wave( 1, 11, 0, 0, 0, 0 );
    StandIn.standin_wave( 2, 12, 0, 0, 0, 0 );
    // All four hand progresses are 0, so there is no owner yet.
    Assert.False( KinectWave.GetGestureOwnerProgress( out owner, out progress ) );
    StandIn.standin_wave( 1, 11, 0.25f, 1, 0.125f, 0 );
    // A nonzero flag such as 7 reads as true.
    StandIn.standin_wave( 2, 12, 0.5f, 0, 0.75f, 7 );
    Assert.True( KinectWave.GetState( out one, out two ) );
    Assert.Equal( new object[]{ 11u, 0.25f, true, false }, new object[]{ one.TrackingId, one.LeftHandProgress, one.LeftHandLastMotionToLeft, one.RightHandLastMotionToLeft } );
    Assert.Equal( new object[]{ 12u, 0.75f, false, true }, new object[]{ two.TrackingId, two.RightHandProgress, two.LeftHandLastMotionToLeft, two.RightHandLastMotionToLeft } );
    Assert.True( KinectWave.GetGestureOwnerProgress( out owner, out progress ) );
    Assert.Equal( 12u, owner );
    // The owner is the player with the furthest hand: of 0.25, 0.125, 0.5 and 0.75, the right hand
    // of player 12 wins.
    Assert.Equal( 0.75f, progress );
  }  // WaveGivesThePlayersAndTheFurthestHand()

  [Fact]
  public void HandCursorsStartAndKeepTheirTuning()
  {
    KinectHandlesTuningParamsGlobal defaults, tuning;
    KinectCore.Start( KinectSyncMode.Async );
    Assert.True( KinectHandles.Start() );
    Assert.NotEqual( IntPtr.Zero, KinectHandles.GetArmsPtr() );
    Assert.True( KinectHandles.GlobalGetDefaultTuningParam( out defaults ) );
    // 0.875 and 2 are exact in binary floats, so the values read back compare equal.
    Assert.True( KinectHandles.GlobalSetTuningParams( new KinectHandlesTuningParamsGlobal{ Smoothing = 0.875f, Sensitivity = 2 } ) );
    Assert.True( KinectHandles.GlobalGetTuningParams( out tuning ) );
    Assert.Equal( new[]{ 0.875f, 2 }, new[]{ tuning.Smoothing, tuning.Sensitivity } );
    // This restores the defaults so later tests start from them. Assert.Equal compares the struct
    // field by field.
    KinectHandles.GlobalSetTuningParams( defaults );
    KinectHandles.GlobalGetTuningParams( out tuning );
    Assert.Equal( defaults, tuning );
  }  // HandCursorsStartAndKeepTheirTuning()
};  // class KinectGestureTests
