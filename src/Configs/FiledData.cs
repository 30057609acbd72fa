/*
 * Declares FiledData, a struct of three private strings: filedName, filedType and filedDesc.
 */
namespace Configs
{
    public struct FiledData
    {
        private string filedName;
        private string filedType;
        private string filedDesc;
    }
}
