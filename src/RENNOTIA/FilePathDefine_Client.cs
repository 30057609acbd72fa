/*
 * Holds the dialog config resource path and the folder path for dialog data.
 */
namespace RENNOTIA
{
    //文件路径
    public class FilePathDefine_Client
    {
        public const string C_DialogConfig =  "Data/Dialog/StoryDlgConfig";
        public const string C_DialogPath = "Data/Dialog/";
    }
}
