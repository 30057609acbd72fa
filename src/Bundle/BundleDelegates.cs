/*
 * Callback signatures for bundle work. Version comparison, text and byte downloads and object
 * loads pass a success flag first and then their result. Dependency loads pass a config with its
 * AssetBundle, and progress callbacks pass a float, with version saving also passing a tip string.
 */
using System.Collections.Generic;

namespace Bundle
{
    public delegate void CompareBundleVersionCallBack(bool sucess, List<BundleDataConfig> newVersion, string newVersionMD5);

    public delegate void DownLoadBundleFileProgressCallBack(float progress);

    public delegate void DownLoadBytesFileCallBack(bool sucess, byte[] callbackObj);

    public delegate void DownLoadTxtFileCallBack(bool sucess, string callbackObj);

    public delegate void LoadBundleObjectFileCallBack(bool sucess, UnityEngine.Object callbackObj);

    public delegate void LoadDependCallBack(BundleDataConfig config, UnityEngine.AssetBundle bundle);

    public delegate void SaveBundleVersionFileProgressCallBack(string tips, float progress);
}
