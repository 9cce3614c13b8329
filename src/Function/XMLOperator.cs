/*
 * Keeps the remembered login users in users.xml under the cache folder. The constructor loads the
 * file into an in-memory XmlDocument, or starts from an empty users root if the file is missing.
 * The read, add and delete methods work only on that in-memory copy. Nothing reaches disk until
 * Save is called, and each instance holds its own copy.
 */
using System.IO;
using System.Xml;
using SelroRex.Tool;

namespace SelroRex.Function
{
    /// <summary>
    /// 本地用户记录文件（缓存目录下的 users.xml）：&lt;users&gt;&lt;user name="" pwd=""/&gt;&lt;/users&gt;
    /// </summary>
    public class XMLOperator
    {
        /// <summary>
        /// Each XMLOperator loads its own document, so changes made through one instance are not
        /// seen by another until Save and a new load.
        /// </summary>
        private XmlDocument oDoc = new XmlDocument();
        private string strPath;

        public XMLOperator()
        {
            string strDir = Path.Combine(csStaticObject.strBufferPath, "国学诵读");
            // Creates the 国学诵读 folder if it is missing and does nothing if it already exists, so
            // the Save path is always valid.
            Directory.CreateDirectory(strDir);
            strPath = Path.Combine(strDir, "users.xml");
            if (File.Exists(strPath))
            {
                oDoc.Load(strPath);
            }
            else
            {
                // With no file yet, the document starts with just a root element named users, so
                // lookups of "users" still succeed.
                oDoc.LoadXml("<users/>");
            }
        }

        /// <summary>
        /// 取父节点下的最后一个元素，没有时返回 null
        /// </summary>
        public XmlElement GetLastElement(string strParent)
        {
            // "//" + strParent matches the first element with that name anywhere in the document.
            XmlNode oParent = oDoc.SelectSingleNode("//" + strParent);
            // Also returns null when the last child is not an element, such as a text or comment
            // node.
            return oParent == null ? null : oParent.LastChild as XmlElement;
        }

        /// <summary>
        /// 在父节点下追加一个带属性的元素（属性名、值成对给出）
        /// </summary>
        public void AddElement(string strParent, string strName, params string[] saAttributes)
        {
            // strParent must name an existing element; otherwise oParent is null and AppendChild
            // throws.
            XmlNode oParent = oDoc.SelectSingleNode("//" + strParent);
            XmlElement oElement = oDoc.CreateElement(strName);
            // Reads the attributes as name/value pairs, and an unpaired last name is ignored. For
            // example, ("users","user","name","a","pwd","b") appends <user name="a" pwd="b"/>.
            for (int i = 0; i + 1 < saAttributes.Length; i += 2)
            {
                oElement.SetAttribute(saAttributes[i], saAttributes[i + 1]);
            }
            oParent.AppendChild(oElement);
        }

        /// <summary>
        /// 删除父节点下的最后一个元素
        /// </summary>
        public void DeleteLastElement(string strParent)
        {
            XmlElement oLast = GetLastElement(strParent);
            if (oLast != null)
            {
                // Removes one element per call; callers loop to clear them all.
                oLast.ParentNode.RemoveChild(oLast);
            }
        }

        public void Save()
        {
            // Writes the whole in-memory document over the file at strPath.
            oDoc.Save(strPath);
        }
    }
}
