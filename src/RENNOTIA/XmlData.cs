using System.Xml;

namespace RENNOTIA
{
    /// <summary>
    /// Reads a flat XML list, such as the server list or the notices: one element per entry under
    /// the root, its values in attributes.
    /// </summary>
    public class XmlData
    {
        private XmlDocument mDoc;

        public void OpenString(string text)
        {
            mDoc = new XmlDocument();
            mDoc.LoadXml(text);
        }

        /// <summary>
        /// The root's child elements; comments and text are left out.
        /// </summary>
        public XmlNodeList ReadAll()
        {
            return mDoc.DocumentElement.SelectNodes("*");
        }
    }
}
