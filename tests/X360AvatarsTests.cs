using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// Avatar requests, animations, cursors and models.
public class X360AvatarsTests
{
  [Fact]
  public void ARandomAvatarArrivesWithItsBodyTypeOneRequestAtATime()
  {
    List<X360AvatarModel> first = new List<X360AvatarModel>(), second = new List<X360AvatarModel>();
    Assert.True( X360Avatars.RequestRandomAvatar( X360AvatarBodyType.Female, ( model, assets ) => first.Add( model ) ) );
    // This request is refused while the female request is still pending, and its callback is never
    // called.
    Assert.False( X360Avatars.RequestRandomAvatar( X360AvatarBodyType.Male, ( model, assets ) => second.Add( model ) ) );
    X360Avatars.DebugWaitForRequestToComplete();
    Assert.Equal( X360AvatarBodyType.Female, Assert.Single( first ).bodyType );
    Assert.Empty( second );
    // A null custom avatar pointer is refused.
    Assert.False( X360Avatars.RequestCustomAvatar( IntPtr.Zero, ( model, assets ) => second.Add( model ) ) );
  }  // ARandomAvatarArrivesWithItsBodyTypeOneRequestAtATime()

  [Fact]
  public void AnExRequestKeepsItsColoursAndAssets()
  {
    string path = Path.GetTempFileName();
    File.WriteAllText( path, "assets" );
    X360AvatarModel loaded = null;
    IntPtr loadedAssets = IntPtr.Zero;
    KinectCore.Start( KinectSyncMode.Async );
    // A missing asset file makes the Ex request fail up front.
    Assert.False( X360Avatars.RequestRandomAvatarEx( X360AvatarBodyType.Male, null, path + ".missing", null ) );
    Assert.True( X360Avatars.RequestLocalUserAvatarEx( 0, ( model, assets ) => { loaded = model; loadedAssets = assets; },
      path, new[]{ new Color32{ r = 255, g = 0, b = 51, a = 255 } } ) );
    StandIn.standin_frame();
    Assert.NotEqual( IntPtr.Zero, loadedAssets );
    // Colours become floats from 0 to 1 by dividing each byte by 255, so (255, 0, 51, 255) gives
    // (1, 0, 0.2, 1). Slot 1 was given no colour and reads as white.
    Vector4 colour = loaded.getShaderParam( 0, 0 ).value, white = loaded.getShaderParam( 0, 1 ).value;
    Assert.Equal( new[]{ 1, 0, 0.2f, 1 }, new[]{ colour.x, colour.y, colour.z, colour.w } );
    Assert.Equal( new[]{ 1f, 1, 1, 1 }, new[]{ white.x, white.y, white.z, white.w } );
    List<uint> changed = new List<uint>();
    X360Avatars.DelegateAvatarChanged onChanged = changed.Add;
    X360Avatars.OnAvatarChanged += onChanged;
    StandIn.standin_avatar_changed( 2 );
    X360Avatars.OnAvatarChanged -= onChanged;
    Assert.Equal( new[]{ 2u }, changed );
  }  // AnExRequestKeepsItsColoursAndAssets()

  [Fact]
  public void AnimationsLoadWithTheirDuration()
  {
    X360AvatarAnimation wave = X360AvatarAnimation.LoadStock( X360AvatarStockAnim.Wave );
    Assert.Equal( X360AvatarLoadStatus.Loaded, wave.GetStatus() );
    Assert.Equal( 2f, wave.Duration() );
    wave.Dispose();
    // A second Dispose must not throw.
    wave.Dispose();
    // An empty buffer yields null instead of an animation.
    Assert.Null( X360AvatarAnimation.LoadBuffer( IntPtr.Zero, 0 ) );
  }  // AnimationsLoadWithTheirDuration()

  [Fact]
  public void CursorsWrapWhenLoopingAndStopWhenPlayedOnce()
  {
    // A cursor cannot be created without an animation.
    Assert.Throws<ArgumentException>( () => new X360AvatarAnimCursor( null, 1, X360AvatarAnimPlayMode.Loop ) );
    X360AvatarAnimation wave = X360AvatarAnimation.LoadStock( X360AvatarStockAnim.Wave );
    X360AvatarAnimCursor loop = new X360AvatarAnimCursor( wave, 2, X360AvatarAnimPlayMode.Loop );
    X360AvatarAnimCursor once = new X360AvatarAnimCursor( wave, 2, X360AvatarAnimPlayMode.Once );
    // Speed 2 scales each step, so 0.25 s moves the cursor to 0.5.
    loop.Update( 0.25f );
    once.Update( 0.25f );
    Assert.Equal( new[]{ 0.5f, 2 }, new[]{ loop.Time(), loop.Speed() } );
    // Another 2 s puts the looping cursor at 2.5, which wraps by the 2 s duration to 0.5. The once
    // cursor is expected to stay at 0.5 instead.
    loop.Update( 1 );
    once.Update( 1 );
    Assert.Equal( new[]{ 0.5f, 2 }, new[]{ loop.Time(), once.Time() } );
    // A cursor keeps its animation alive when the script drops it; the lambda leaves the animation on no
    // frame of this method, where the collector could still see it.
    Func<X360AvatarAnimCursor> create = () => new X360AvatarAnimCursor( X360AvatarAnimation.LoadStock( X360AvatarStockAnim.Wave ), 2, X360AvatarAnimPlayMode.Loop );
    X360AvatarAnimCursor kept = create();
    // Collecting and running finalizers before Update would expose an animation freed while the
    // cursor still needs it. Here 1.25 s at speed 2 is 2.5, which wraps to 0.5.
    GC.Collect();
    GC.WaitForPendingFinalizers();
    kept.Update( 1.25f );
    Assert.Equal( 0.5f, kept.Time() );
  }  // CursorsWrapWhenLoopingAndStopWhenPlayedOnce()

  [Fact]
  public void ModelsHaveAJointChainAndDriveARenderer()
  {
    X360AvatarModel loaded = null;
    X360Avatars.RequestRandomAvatar( X360AvatarBodyType.Male, ( model, assets ) => loaded = model );
    // This waits for the callback so that loaded is set before it is used.
    X360Avatars.DebugWaitForRequestToComplete();
    List<uint> parents = new List<uint>();
    for ( uint i = 0; i < 5; i++ )
    {
      parents.Add( loaded.GetJointParentIndex( i ) );
    }
    // Joints 0 to 3 form one chain with joint 0 as its root, and joint 4 also has no parent.
    Assert.Equal( new uint[]{ X360AvatarModel.InvalidJointIndex, 0, 1, 2, X360AvatarModel.InvalidJointIndex }, parents );
    // In the bind pose the root sits at y 0 and joint 3 at y 0.25, and joint 1's rotation is the
    // identity quaternion.
    Assert.Equal( new[]{ 0, 0.25f }, new[]{ loaded.GetJointBindPoseLocalPosition( 0 ).y, loaded.GetJointBindPoseLocalPosition( 3 ).y } );
    Vector4 rotation = loaded.GetJointBindPoseLocalRotation( 1 );
    Assert.Equal( new[]{ 0, 0, 0, 1f }, new[]{ rotation.x, rotation.y, rotation.z, rotation.w } );
    SkinnedMeshRenderer renderer = new SkinnedMeshRenderer();
    // A default pose is enough for the renderer to be given a mesh.
    loaded.ApplyToRenderer( renderer, new X360AvatarPose() );
    Assert.NotNull( renderer.sharedMesh );
  }  // ModelsHaveAJointChainAndDriveARenderer()
};  // class X360AvatarsTests
