/*
 * Keeps bundle entries in an XML file under a single Root element, one child element per entry.
 * Every public method first makes sure the file exists, then loads the whole document, changes it
 * in memory and writes it back once. Entry names become element names through SwithXmlTitle. This
 * is how an entry is both found and created.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;

namespace Bundle
{
    /// <summary>
    /// Xml数据表存储类
    /// </summary>
    public class BundleXmlDataEditor
    {

        private static void InitBaseXmlData(string filePath)
        {
            if (!File.Exists(filePath))
            {
                // When the file is missing, it is created holding only an empty Root, written as
                // UTF-8 without a byte order mark. This lets the later Load calls succeed on a
                // first run.
                string[] findback = new string[3];
                findback[0] = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
                findback[1] = "<Root>";
                findback[2] = "</Root>";
                UTF8Encoding utf8 = new UTF8Encoding(false);
                File.WriteAllLines(filePath, findback, utf8);
            }
        }

        /// <summary>
        /// 将资源数据从数据库中移除
        /// </summary>
        public static void RemoveDataGroupFromXml(List<string> dataNameGroup, string path)
        {
            InitBaseXmlData(path);
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(path);
            XmlNode root = xmlDoc.SelectSingleNode("Root"); //查找<骨架>
            for (int i = 0; i < dataNameGroup.Count; i++)
            {
                // The name must be escaped the same way SaveDataGroupToXml escapes it, or the
                // lookup finds no element.
                string dataName = SwithXmlTitle(dataNameGroup[i], true);
                XmlNode node = root.SelectSingleNode(dataName);
                if (node!=null)
                {
                    // Names with no matching element are skipped silently.
                    root.RemoveChild(node);
                }
            }
            xmlDoc.Save(path);
        }


        /// <summary>
        /// 存储数据存储组到XML文件
        /// </summary>
        public static void SaveDataGroupToXml(List<BundleDataConfig> dataGroup, string path, SaveBundleVersionFileProgressCallBack callBack)
        {
            InitBaseXmlData(path);
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(path);
            XmlNode root = xmlDoc.SelectSingleNode("Root"); //查找<骨架>
            for (int i = 0; i < dataGroup.Count;i++ )
            {
                if (callBack != null)
                {
                    // The progress value is the index before the item is saved. With 4 items it
                    // reports 0, 0.25, 0.5 and 0.75, and the loop itself never reports 1.
                    callBack("正在保存配置", i / (float)dataGroup.Count);
                }
                BundleDataConfig data = dataGroup[i];
                string dataName = SwithXmlTitle(data.mDataName, true);
                // An element is matched by its escaped name as a direct child of Root. A match is
                // updated in place, and any other name gets a new element.
                XmlNode node = root.SelectSingleNode(dataName);
                if (node != null)
                {
                    XmlElement xe1 = (XmlElement)node;                            //将子节点类型转换为XmlElement类型
                    xe1.SetAttribute("mDataName", data.mDataName);
                    xe1.SetAttribute("RelativePath", data.RelativePath);
                    xe1.SetAttribute("mMD5", data.mMD5);
                    xe1.SetAttribute("mFileSize", data.mFileSize.ToString());
                    xe1.SetAttribute("DependDataStr", data.DependDataStr);
                    // Appending a node that is already a child moves it, so an updated entry ends
                    // up last under Root.
                    root.AppendChild(xe1);     //添加到<Node>节点中
                }
                else
                {
                    XmlElement element = xmlDoc.CreateElement(dataName);                            //创建新节点
                    element.SetAttribute("mDataName", data.mDataName);
                    element.SetAttribute("RelativePath", data.RelativePath);
                    element.SetAttribute("mMD5", data.mMD5);
                    element.SetAttribute("mFileSize", data.mFileSize.ToString());
                    element.SetAttribute("DependDataStr", data.DependDataStr);
                    root.AppendChild(element);     //添加到<Node>节点中

                }
            }
            // Nothing reaches disk until every entry has been processed.
            xmlDoc.Save(path);
        }


        /// <summary>
        /// 加载所有数据显示在列表中
        /// </summary>
        public static List<BundleDataConfig> LoadAllDataGroup(string path)
        {
            InitBaseXmlData(path);
            List<BundleDataConfig> dataGroup = new List<BundleDataConfig>();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(path);
            XmlNode root = xmlDoc.SelectSingleNode("Root");     //查找<Node>
            XmlNodeList nodeList = root.ChildNodes;  //获取<Node>下所有子节点

            // Every child of Root becomes one entry, in document order.
            foreach (XmlNode node in nodeList)
            {
                XmlElement xmlEle = (XmlElement)node;
                BundleDataConfig data = new BundleDataConfig();
                data.mDataName = SwithXmlTitle( xmlEle.GetAttribute("mDataName"),false);
                // Assigning DependDataStr rebuilds the dependency list by splitting on '#'.
                data.DependDataStr = xmlEle.GetAttribute("DependDataStr");
                // mFileSize must be stored as a whole-number string, because long.Parse throws
                // otherwise.
                data.mFileSize = long.Parse ( xmlEle.GetAttribute("mFileSize"));
                data.mMD5 = xmlEle.GetAttribute("mMD5");
                data.RelativePath = xmlEle.GetAttribute("RelativePath");
                dataGroup.Add(data);
            }
            return dataGroup;
        }

        /// <summary>
        /// 转换xml非法标签
        /// </summary>
        private static string SwithXmlTitle(string resStr, bool isToXml)
        {
            // Characters that cannot appear in an element name are replaced with text markers, and
            // the reverse direction puts them back. For example, "a@b#c" becomes
            // "aSpecialSymbol_OAbSpecialSymbol_type1c". The order of the replacements matters: the
            // "(ProOnly)" step inserts a '#', which the following step then turns into a marker.
            string toXml = string.Empty;
            if (isToXml)
            {
                toXml = resStr.Replace("@", "SpecialSymbol_OA").Replace("(ProOnly)", "SSSProOnlyReplaceSSS#").Replace("#", "SpecialSymbol_type1");
            }
            else
            {
                toXml = resStr.Replace("SpecialSymbol_OA", "@").Replace("SSSProOnlyReplaceSSS", "(ProOnly)").Replace("SpecialSymbol_type1", "#");
            }
            return toXml;
        }
    }
}
