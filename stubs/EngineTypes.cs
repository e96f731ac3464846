// A plain stand-in for the native engine's own managed types, so that src/ builds and runs in
// the stand-in engine of stubs/engine.c; it is not the engine.
using System;

namespace UnityEngine
{
/// Marks an internal call that the engine binds without a wrapper.
[AttributeUsage( AttributeTargets.Method )]
internal sealed class WrapperlessIcallAttribute : Attribute
{
};  // class WrapperlessIcallAttribute

/// struct Vector3
public struct Vector3
{
  public float x, y, z;
};  // struct Vector3

/// struct Vector4
public struct Vector4
{
  public float x, y, z, w;
};  // struct Vector4

/// struct Color32
public struct Color32
{
  public byte r, g, b, a;
};  // struct Color32

/// class Texture
public class Texture
{
};  // class Texture

/// class Mesh
public class Mesh
{
};  // class Mesh

/// class SkinnedMeshRenderer
public class SkinnedMeshRenderer
{
  /// The mesh drawn; the avatar stand-in writes it.
  public Mesh sharedMesh;
};  // class SkinnedMeshRenderer
}  // namespace UnityEngine
