using System;
using System.Runtime.InteropServices;
using UnityEngine;

/// A game's script: starts the sensor, follows its frames and pause gesture, and opens a
/// colour stream, with the stand-in engine standing for the player.
public static class Example
{
  [DllImport( "__Internal" )]
  private static extern void standin_frame();

  [DllImport( "__Internal" )]
  private static extern void standin_pause( UInt32 trackingId );

  public static void Main()
  {
    KinectCore.Start( KinectSyncMode.Async );
    Console.WriteLine( "Sensor status: " + KinectCore.GetSensorStatus() + ", initialized: " + KinectCore.IsInitialized() );
    KinectCore.OnNewFrameEvent += () => Console.WriteLine( "New frame" );
    KinectCore.OnPauseGesture += trackingId => Console.WriteLine( "Pause gesture by player " + trackingId );
    Example.standin_frame();
    Example.standin_frame();
    Example.standin_pause( 7 );

    KinectImageStream colour = KinectImageStream.Create( KinectImageStreamType.Color );
    Console.WriteLine( "Colour stream: " + colour.Resolution );
    colour.Dispose();
  }  // Main()
};  // class Example
