/*
 * Starts avatar loads for a local user, a random body type or caller-supplied metadata, and
 * reports results through callbacks. Each request method first asks IsIdle and returns false
 * without touching any state if the answer is no; otherwise it stores the caller's delegate in one
 * shared static field and starts the native request. TriggerOnAvatarLoaded wraps the incoming
 * model pointer in an X360AvatarModel and passes it, with the asset pointer, to that stored
 * delegate, so only the callback from the latest accepted request is reached. Avatar changes for a
 * player are reported through a separate public static delegate.
 */
using System;
using System.Runtime.CompilerServices;
 
namespace UnityEngine
{
/// Body type of an avatar.
public enum X360AvatarBodyType
{
  Male,
  Female,
};  // enum X360AvatarBodyType

/// class X360Avatars
public sealed class X360Avatars
{
  /// Constructor.
  internal X360Avatars()
  {
  }  // X360Avatars()
 
  /// Delegate used for avatar loaded events.
  public delegate void BasicDelegateAvatar( X360AvatarModel model, IntPtr assets );
  /// <summary>
  /// Holds one callback at a time; each accepted request overwrites it.
  /// </summary>
  private static BasicDelegateAvatar m_onAvatarLoaded;

  private static void TriggerOnAvatarLoaded( IntPtr model, IntPtr assets )
  {
    // The wrapper is created even when no callback is set; its finalizer calls Dispose, so a model
    // nobody keeps is disposed when collected.
    X360AvatarModel avatarModel = new X360AvatarModel( model );

    if ( m_onAvatarLoaded != null )
    {
      m_onAvatarLoaded( avatarModel, assets );
    }
  }  // X360Avatars.TriggerOnAvatarLoaded()

  /// Delegate used for avatar changed events.
  public delegate void DelegateAvatarChanged( uint playerIndex );

  /// Event trigger when the avatar changes for a specific player.
  public static DelegateAvatarChanged OnAvatarChanged;

  private static void TriggerOnAvatarChanged( uint playerIndex )
  {
    if ( X360Avatars.OnAvatarChanged != null )
    {
      // A public field, so assigning with = replaces every subscriber.
      X360Avatars.OnAvatarChanged( playerIndex );
    }
  }  // X360Avatars.TriggerOnAvatarChanged()

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern static bool IsIdle();

  // Avatar
  public static bool RequestLocalUserAvatar(
    uint userIndex,
    X360Avatars.BasicDelegateAvatar onAvatarLoaded )
  {
    // The busy check comes before the delegate is stored, so a rejected request leaves the
    // callback of the request in progress in place.
    if ( !IsIdle() )
    {
      return false;
    }

    // Stored before the native call so it is in place when the load reports back; it stays stored
    // even if the native call returns false.
    m_onAvatarLoaded = onAvatarLoaded;
    // Null asset path and colors select the plain request; the Ex variant passes the caller's
    // values through the same native call.
    return RequestLocalUserAvatar_INTERNAL( userIndex, null, null );
  }  // X360Avatars.RequestLocalUserAvatar()

  public static bool RequestLocalUserAvatarEx(
    uint userIndex,
    X360Avatars.BasicDelegateAvatar onAvatarLoaded,
    string customAssetPath, Color32[] customColors )
  {
    if ( !IsIdle() )
    {
      return false;
    }

    m_onAvatarLoaded = onAvatarLoaded;
    return RequestLocalUserAvatar_INTERNAL( userIndex, customAssetPath, customColors );
  }  // X360Avatars.RequestLocalUserAvatarEx()

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern static bool RequestLocalUserAvatar_INTERNAL(
    uint userIndex,
    string customAssetPath,
    Color32[] customColors );

  /// <summary>
  /// Same sequence as RequestLocalUserAvatar, keyed by body type instead of user index.
  /// </summary>
  public static bool RequestRandomAvatar(
    X360AvatarBodyType bodyType,
    X360Avatars.BasicDelegateAvatar onAvatarLoaded )
  {
    if ( !IsIdle() )
    {
      return false;
    }

    m_onAvatarLoaded = onAvatarLoaded;
    return RequestRandomAvatar_INTERNAL( bodyType, null, null );
  }  // X360Avatars.RequestRandomAvatar()

  public static bool RequestRandomAvatarEx(
    X360AvatarBodyType bodyType,
    X360Avatars.BasicDelegateAvatar onAvatarLoaded,
    string customAssetPath,
    Color32[] customColors )
  {
    if ( !IsIdle() )
    {
      return false;
    }

    m_onAvatarLoaded = onAvatarLoaded;
    return RequestRandomAvatar_INTERNAL( bodyType, customAssetPath, customColors );
  }  // X360Avatars.RequestRandomAvatarEx()

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern static bool RequestRandomAvatar_INTERNAL(
    X360AvatarBodyType bodyType,
    string customAssetPath,
    Color32[] customColors );

  /// <summary>
  /// The metadata pointer is handed to the native side unchanged; this method does not read it.
  /// </summary>
  public static bool RequestCustomAvatar(
    IntPtr metaData,
    X360Avatars.BasicDelegateAvatar onAvatarLoaded )
  {
    if ( !IsIdle() )
    {
      return false;
    }

    m_onAvatarLoaded = onAvatarLoaded;
    return RequestCustomAvatar_INTERNAL( metaData );
  }  // X360Avatars.RequestCustomAvatar()

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  private extern static bool RequestCustomAvatar_INTERNAL( IntPtr metaData );

  // Animation
  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static IntPtr LoadAnimationFromBuffer( IntPtr buffer, uint size  );

  [MethodImpl( MethodImplOptions.InternalCall )]
  [ WrapperlessIcall ]
  public extern static void DebugWaitForRequestToComplete();
};  // class X360Avatars
}  // namespace UnityEngine
