using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// The sensor core and its image streams.
public class KinectCoreTests
{
  [Fact]
  public void StartInitializesTheSensor()
  {
    KinectCore.Start( KinectSyncMode.Async );
    Assert.True( KinectCore.IsInitialized() );
    Assert.Equal( 0u, KinectCore.GetSensorStatus() );
  }  // StartInitializesTheSensor()

  [Fact]
  public void FramesPauseAndBindingRaiseTheirEvents()
  {
    KinectCore.Start( KinectSyncMode.Async );
    int frames = 0;
    List<UInt32> pauses = new List<UInt32>(), binds = new List<UInt32>();
    KinectCore.NewFrameEvent onFrame = () => frames++;
    KinectCore.GestureEvent onPause = pauses.Add;
    KinectCore.UserEvent onBind = binds.Add;
    KinectCore.OnNewFrameEvent += onFrame;
    KinectCore.OnPauseGesture += onPause;
    KinectCore.OnNuiBindingChanged += onBind;
    StandIn.standin_frame();
    StandIn.standin_frame();
    StandIn.standin_pause( 5 );
    // A 60000 ms delay suppresses the pause from player 6, and a delay of 0 lets player 7 through
    // again, which gives 5 and 7.
    KinectCore.DelayPauseGesture( 60000 );
    StandIn.standin_pause( 6 );
    KinectCore.DelayPauseGesture( 0 );
    StandIn.standin_pause( 7 );
    StandIn.standin_bind( 2 );
    KinectCore.OnNewFrameEvent -= onFrame;
    KinectCore.OnPauseGesture -= onPause;
    KinectCore.OnNuiBindingChanged -= onBind;
    Assert.Equal( 2, frames );
    Assert.Equal( new UInt32[]{ 5, 7 }, pauses );
    Assert.Equal( new UInt32[]{ 2 }, binds );
  }  // FramesPauseAndBindingRaiseTheirEvents()

  [Fact]
  public void StreamsFollowTheirTypeAndOpenOnce()
  {
    KinectCore.Start( KinectSyncMode.Async );
    KinectImageStream depth = KinectImageStream.Create( KinectImageStreamType.Depth );
    Assert.Equal( KinectImageStreamResolution.Resolution320x240, depth.Resolution );
    Assert.NotNull( depth.GetTexture() );
    // A second stream of a type that is already open is refused with null until the first is
    // disposed.
    Assert.Null( KinectImageStream.Create( KinectImageStreamType.Depth ) );
    depth.Dispose();
    // Disposing a stream twice must not throw.
    depth.Dispose();
    KinectImageStream again = KinectImageStream.Create( KinectImageStreamType.Depth );
    Assert.NotNull( again );
    // This stream is disposed so the depth type is free for any later Create.
    again.Dispose();
  }  // StreamsFollowTheirTypeAndOpenOnce()
};  // class KinectCoreTests
