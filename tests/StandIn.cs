using System;
using System.Runtime.InteropServices;

/// The stand-in engine's input of the person and room in front of the sensor.
static class StandIn
{
  [DllImport( "__Internal" )]
  public static extern void standin_frame();

  [DllImport( "__Internal" )]
  public static extern void standin_pause( UInt32 trackingId );

  [DllImport( "__Internal" )]
  public static extern void standin_bind( UInt32 userIndex );

  [DllImport( "__Internal" )]
  public static extern void standin_sound( float[] samples, int count );

  [DllImport( "__Internal" )]
  public static extern void standin_wave( int slot, UInt32 trackingId, float leftProgress, int leftToLeft, float rightProgress, int rightToLeft );

  [DllImport( "__Internal" )]
  public static extern void standin_avatar_changed( UInt32 playerIndex );
};  // class StandIn
