/// <summary>
/// bundle资源类型
/// </summary>
public enum BundleAssetType
{
    Scene = 0,
    Texture = 1,
    Mat = 2,
    Fbx = 3,
    Shader = 4,
    Asset = 5,
    Prefab = 6,
    Config = 7,
    Anim = 8,
    Exr = 9,
    Controller = 10,
    /// <summary>
    /// The leading underscore is needed because a C# identifier cannot begin with a digit.
    /// </summary>
    _3ds = 11,
    Cs = 12,
    Js = 13,
    Ttf = 14,
    Sound = 15,
    DllFile = 16,
    BytesFile = 17,
}
