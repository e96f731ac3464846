/*
 * Wraps native avatar animations, poses, animation cursors and models as managed objects that each
 * hold a raw handle. Animations come from LoadStock or LoadBuffer, which return null when the
 * native loader yields a zero handle. A cursor is built over an animation and advanced with
 * Update, and Blend passes the animation, cursor and pose handles with a weight to the native
 * side. A model applies a pose to a SkinnedMeshRenderer. Every class has a finalizer that calls
 * Dispose, and the cursor keeps a reference to its animation because each cursor call that needs
 * the animation handle reads it from there.
 */
using System;
using System.Runtime.CompilerServices;
 
namespace UnityEngine
{
/// Stock animations of the avatar system.
public enum X360AvatarStockAnim
{
  Idle,
  Wave,
};  // enum X360AvatarStockAnim

/// Load status of an animation.
public enum X360AvatarLoadStatus
{
  /// <summary>
  /// Pending is the zero value, so a default X360AvatarLoadStatus reads as Pending.
  /// </summary>
  Pending,
  Loaded,
};  // enum X360AvatarLoadStatus

/// How an animation cursor plays its animation.
public enum X360AvatarAnimPlayMode
{
  /// <summary>
  /// Loop is the zero value and so the default play mode.
  /// </summary>
  Loop,
  Once,
};  // enum X360AvatarAnimPlayMode

/// Shader of a batch of the avatar's mesh.
public enum X360AvatarBatchShaderType
{
  Opaque,
  AlphaBlend,
};  // enum X360AvatarBatchShaderType

/// A shader parameter of a batch.
public struct X360AvatarShaderParam
{
  /// <summary>
  /// Each shader parameter carries exactly one Vector4.
  /// </summary>
  public Vector4 value;
};  // struct X360AvatarShaderParam

/// class X360AvatarAnimation
public sealed class X360AvatarAnimation
{
  /// <summary>
  /// Native animation handle; the static loaders never store zero here because they return null
  /// instead.
  /// </summary>
  internal IntPtr m_anim;

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern void Dispose();

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern static IntPtr LoadStock_INTERNAL( X360AvatarStockAnim animId );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern static IntPtr LoadBuffer_INTERNAL( IntPtr buffer, uint size );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern X360AvatarLoadStatus GetStatus();

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern float Duration();

  // Constructors
  internal X360AvatarAnimation( IntPtr anim )
  {
    // Ownership of the handle passes to this wrapper, whose finalizer calls Dispose.
    m_anim = anim;
  }  // X360AvatarAnimation()

  ~X360AvatarAnimation()
  {
    this.Dispose();
  }  // ~X360AvatarAnimation()

  public IntPtr Raw
  {
    get { return this.m_anim; }
  }  // Raw

  public static X360AvatarAnimation LoadStock( X360AvatarStockAnim animId )
  {
    IntPtr anim = X360AvatarAnimation.LoadStock_INTERNAL( animId );
    // A zero handle means no animation object, so callers must check the result for null.
    if ( anim != IntPtr.Zero )
    {
      return new X360AvatarAnimation( anim );
    }

    return null;
  }  // LoadStock()

  public static X360AvatarAnimation LoadBuffer( IntPtr buffer, uint size )
  {
    // Buffer and size are passed through unchanged; no length check is made in managed code.
    IntPtr anim = X360AvatarAnimation.LoadBuffer_INTERNAL( buffer, size );
    if ( anim != IntPtr.Zero )
    {
      return new X360AvatarAnimation( anim );
    }

    return null;
  }  // LoadBuffer()
};  // class X360AvatarAnimation

/// class X360AvatarPose
public sealed class X360AvatarPose
{
  /// <summary>
  /// Native pose handle, set to zero by Dispose.
  /// </summary>
  internal IntPtr m_pose;

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern static void Dispose_INTERNAL( IntPtr pose );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern static IntPtr CreatePose_INTERNAL();

  public X360AvatarPose()
  {
    // The created handle is stored without a zero check.
    m_pose = CreatePose_INTERNAL();
  }  // X360AvatarPose()

  ~X360AvatarPose()
  {
    this.Dispose();
  }  // ~X360AvatarPose()

  public void Dispose()
  {
    Dispose_INTERNAL( m_pose );
    // Zeroing means a second Dispose, such as the finalizer running after an explicit call, passes
    // zero to Dispose_INTERNAL instead of the released handle.
    m_pose = IntPtr.Zero;
  }  // Dispose()

  public IntPtr Raw
  {
    get { return this.m_pose; }
  }  // Raw
};  // class X360AvatarPose

/// class X360AvatarAnimCursor
public sealed class X360AvatarAnimCursor
{
  /// <summary>
  /// Holds the animation so it stays reachable for as long as the cursor is.
  /// </summary>
  internal X360AvatarAnimation m_animation;
  internal IntPtr m_cursor;

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern void Dispose_INTERNAL( IntPtr animPtr, IntPtr cursorPtr );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern static IntPtr CreateCursor_INTERNAL( IntPtr animPtr, float speed, X360AvatarAnimPlayMode playMode );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern static void Update_INTERNAL( IntPtr animPtr, IntPtr cursorPtr, float dT );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern static float Time_INTERNAL( IntPtr cursorPtr );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern static float Speed_INTERNAL( IntPtr cursorPtr );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern static void Blend_INTERNAL( IntPtr animPtr, IntPtr cursorPtr, IntPtr posePtr, float weight );

  /// <summary>
  /// The cursor holds the animation object, so the animation outlives the cursor.
  /// </summary>
  public X360AvatarAnimCursor( X360AvatarAnimation animation, float speed, X360AvatarAnimPlayMode playMode )
  {
    // A null animation fails here, before any native cursor is created.
    if ( animation == null )
    {
      throw new ArgumentException( "X360AvatarAnimCursor requires a valid animation." );
    }
    m_animation = animation;
    // Speed and play mode are fixed at creation; nothing here changes them later, and Speed()
    // reads the value back from the native cursor.
    m_cursor = CreateCursor_INTERNAL( animation.Raw, speed, playMode );
  }  // X360AvatarAnimCursor()

  ~X360AvatarAnimCursor()
  {
    this.Dispose();
  }  // ~X360AvatarAnimCursor

  public void Dispose()
  {
    // Both handles are needed to release the cursor; the cursor's is zeroed afterward. An animation
    // finalized first in the same collection, or none when the constructor threw, hands a zero handle.
    Dispose_INTERNAL( this.m_animation == null ? IntPtr.Zero : this.m_animation.Raw, this.m_cursor );
    // As with the pose, zeroing makes a repeated Dispose pass zero instead of the released cursor
    // handle.
    this.m_cursor = IntPtr.Zero;
  }  // Dispose()

  public void Update( float dT )
  {
    // The elapsed time is passed straight to the native side along with both handles.
    Update_INTERNAL( this.m_animation.Raw, this.m_cursor, dT );
  }  // Update()

  public float Time()
  {
    // Needs only the cursor handle, unlike Update and Blend.
    return Time_INTERNAL( this.m_cursor );
  }  // Time()

  public float Speed()
  {
    return Speed_INTERNAL( this.m_cursor );
  }  // Speed()

  public void Blend( X360AvatarPose pose, float weight )
  {
    // The pose must not be null, since pose.Raw is read before the native call; a disposed pose
    // passes a zero handle.
    X360AvatarAnimCursor.Blend_INTERNAL( this.m_animation.Raw, this.m_cursor, pose.Raw, weight );
  }  // Blend()
};  // class X360AvatarAnimCursor

/// class X360AvatarModel
public sealed class X360AvatarModel
{
  /// <summary>
  /// Native model handle, set by the internal constructor from the loaded-avatar pointer.
  /// </summary>
  internal IntPtr m_model;

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern void Dispose();

  // Model information
  public const uint InvalidJointIndex = 0xff;

  public extern int batchCount
  {
    [MethodImpl( MethodImplOptions.InternalCall )]
    [ WrapperlessIcall ]
    get;
  }  // batchCount

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern X360AvatarBatchShaderType getBatchShaderType( int batchIndex );

  public extern Mesh mesh
  {
    [MethodImpl( MethodImplOptions.InternalCall )]
    [ WrapperlessIcall ]
    get;
  }  // mesh

  public extern int boneCount
  {
    [MethodImpl( MethodImplOptions.InternalCall )]
    [ WrapperlessIcall ]
    get;
  }  // boneCount

  /// <summary>
  /// Both indexes go straight to the native side with no range check in managed code.
  /// </summary>
  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern X360AvatarShaderParam getShaderParam( int batchIndex, uint paramIndex );

  public extern uint textureCount
  {
    [MethodImpl( MethodImplOptions.InternalCall )]
    [ WrapperlessIcall ]
    get;
  }  // textureCount

  /// <summary>
  /// Takes a texture index and a layer; getTextureLayerCount returns a count for the same texture
  /// index.
  /// </summary>
  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern Texture getTexture( uint textureIndex, uint layer );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern uint getTextureLayerCount( uint textureIndex );

  public extern X360AvatarBodyType bodyType
  {
    [MethodImpl( MethodImplOptions.InternalCall )]
    [ WrapperlessIcall ]
    get;
  }  // bodyType

  // Model helper functions
  public extern IntPtr internalSkeleton
  {
    [MethodImpl( MethodImplOptions.InternalCall )]
    [ WrapperlessIcall ]
    get;
  }  // internalSkeleton

  /// <summary>
  /// Returns a raw pointer that no managed wrapper here takes ownership of.
  /// </summary>
  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern IntPtr createNuiMapper();

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern uint GetJointParentIndex( uint index );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern Vector3 GetJointBindPoseLocalPosition( uint index );

  /// <summary>
  /// The rotation comes back as a Vector4 rather than a Quaternion, so callers convert it
  /// themselves.
  /// </summary>
  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern Vector4 GetJointBindPoseLocalRotation( uint index);

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern void ApplyToRenderer_INTERNAL(
    SkinnedMeshRenderer renderer,
    IntPtr pose );

  // Constructors
  internal X360AvatarModel( IntPtr model )
  {
    // No zero check is made; the handle is stored as given.
    m_model = model;
  }  // X360AvatarModel()

  ~X360AvatarModel()
  {
    this.Dispose();
  }  // ~X360AvatarModel()

  public void ApplyToRenderer( SkinnedMeshRenderer renderer, X360AvatarPose pose )
  {
    // The pose must not be null, since its Raw handle is read before the native call.
    this.ApplyToRenderer_INTERNAL( renderer, pose.Raw );
  }  // ApplyToRenderer()
};  // class X360AvatarModel
}  // namespace UnityEngine
