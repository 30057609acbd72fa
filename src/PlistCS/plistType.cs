/*
 * Plist format choice, where Auto is the default value 0.
 */
namespace PlistCS
{
    public enum plistType
    {
        Auto = 0,
        Binary = 1,
        Xml = 2,
    }
}
