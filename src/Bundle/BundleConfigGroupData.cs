/*
 * Describes asset bundle entries and gives access to the XML file that stores them.
 * BundleDataConfig is one entry: a name, relative path, MD5, size and a list of dependency names.
 * That list travels through the file as one '#'-joined string. BundleConfigGroupData is bound to
 * one file path and passes loading, saving and removal to BundleXmlDataEditor.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Bundle
{
    /// <summary>
    /// ab包数据类
    /// </summary>
    public class BundleDataConfig
    {
        public string mDataName;
        public string RelativePath;
        public string mMD5;
        public long mFileSize;
        public List<string> mDependDataGroup;//依赖资源组

        /// <summary>
        /// 存储依赖资源组
        /// </summary>
        public string DependDataStr
        {
            // Each name is followed by '#'. For example, ["a","b"] gives "a#b#", and a null list
            // gives "".
            get
            {
                StringBuilder str = new StringBuilder();
                if (mDependDataGroup != null)
                {
                    int count = mDependDataGroup.Count;
                    for (int i = 0; i < count; i++)
                    {
                        str.Append(mDependDataGroup[i]);
                        str.Append("#");
                    }
                }
                return str.ToString();
            }

            set
            {
                // The setter replaces the whole list rather than adding to it.
                mDependDataGroup = new List<string>();
                string[] strGroup = value.Split('#');
                int groupCount = strGroup.Length;
                for (int i = 0; i < groupCount; i ++)
                {
                    // Empty pieces are dropped, so the trailing '#' the getter writes creates no
                    // entry: "a#b#" splits to "a","b","" and gives ["a","b"].
                    if(!string.IsNullOrEmpty(strGroup[i]))
                        mDependDataGroup.Add(strGroup[i]);
                }
            }
        }
    }

    public class BundleConfigGroupData
    {
        /// <summary>
        /// 数据路劲
        /// </summary>
        public string mDbDataPath;
        List<BundleDataConfig> bundleGroupData;
        public string TableName = "AssetBundleConfig";
        public BundleConfigGroupData(string dataPath)
        {
            mDbDataPath = dataPath;
        }

        public List<BundleDataConfig> mBundleGroupData
        {
            // The file is read only on first access and the list is cached. Later calls to
            // SaveAllBundleGroupData or DeleteToConfig write the file but do not refresh this
            // list.
            get
            {
                if (bundleGroupData == null)
                {
                    bundleGroupData = BundleXmlDataEditor.LoadAllDataGroup(mDbDataPath);
                }
                return bundleGroupData;
            }
         }


        //添加到数据库
        public void SaveAllBundleGroupData(List<BundleDataConfig> dataGroup, SaveBundleVersionFileProgressCallBack progressCallBack)
        {
            BundleXmlDataEditor.SaveDataGroupToXml(dataGroup, mDbDataPath,progressCallBack);
         }

        //从数据库移除
        public void DeleteToConfig(List<string> RemoveDataNameGroup)
        {
            BundleXmlDataEditor.RemoveDataGroupFromXml(RemoveDataNameGroup, mDbDataPath);
        }
    }
  } 
