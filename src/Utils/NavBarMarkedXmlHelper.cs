/*
 * Keeps a state string for each named navigation bar in an XML file: one Marked element per bar,
 * with barname and barstate attributes, under a NavBarMarked root. The path is fixed from
 * GlobalData when the class is first used, and all methods share one static XmlDocument.
 * SaveNavBarState and GetNavBarState first run CheckFile, which creates the file or rebuilds it
 * empty if it will not load, and then reload the shared document from disk, so each call works on
 * the file's current contents.
 */
using System;
using System.IO;
using System.Xml;
using JalreLix.Common;

namespace JalreLix.Utils
{
    public class NavBarMarkedXmlHelper
    {
        #region 得到xml文件
        //文件不存在则返回空，否则返回xml内容
        static XmlDocument doc;
        /// <summary>
        /// Returns "" when the file is missing. Once a save or a read has loaded the shared
        /// document, it returns that document's contents without reading the file again.
        /// </summary>
        public static string GetXml()
        {
            //需要判断一下文件是否存在 
            if (!File.Exists(filepath))
            {
                return "";
            }

            if (doc == null)
            {
                doc = new XmlDocument();//实例xml解析器
                doc.Load(filepath);//打开xml文档

            }
            return doc.InnerXml;
        }
        #endregion
        static string filepath = GlobalData.GetFilePath(PagerFileType.NavBarMarked);

        public static void SaveNavBarState(string barname,string barstate)
        {
              CheckFile();
              if (doc == null) doc = new XmlDocument();//实例xml解析器
              doc.Load(filepath);
              XmlNode rootNode = doc.SelectSingleNode("NavBarMarked");//找到根结点
              //判断上一次是否保存进去了            
              bool found = true;//判断默认为true
              // An empty root is handled separately because the loop below would never run to set
              // found false.
              if (rootNode.ChildNodes.Count > 0)//如果根节点存在节点就遍历找到对应的节点
              {
                  // A match updates barstate in place and breaks before the last-index check, so
                  // found stays true; found becomes false only when the last child is passed with
                  // no match. With three children and a match at index 1, the loop stops there.
                  // With no match, the check at index 2 sets found to false.
                  for (int i = 0; i < rootNode.ChildNodes.Count; i++)
                  {
                      if (rootNode.ChildNodes[i].Attributes["barname"].Value == barname)
                      {
                          rootNode.ChildNodes[i].Attributes["barstate"].Value = barstate;
                          break;
                      }
                      if (i == rootNode.ChildNodes.Count - 1)
                      {
                          found = false;
                      }
                  }
                  // A bar not seen before is appended as a new Marked element at the end of the
                  // root.
                  if (found == false)
                  {
                      //创建标记节点容器
                      XmlNode root = doc.SelectSingleNode("NavBarMarked");
                      XmlElement element = doc.CreateElement("Marked"); //创建存储标记的节点 

                      element.SetAttribute("barname", barname);//存储导航栏名称
                      element.SetAttribute("barstate", barstate);//存储导航栏状态
                      root.AppendChild(element);
                  }
              }
              else//不存在节点的时候存储
              {
                  //创建标记节点容器
                  XmlNode root = doc.SelectSingleNode("NavBarMarked");
                  XmlElement element = doc.CreateElement("Marked"); //创建存储标记的节点 

                  element.SetAttribute("barname", barname);//存储导航栏名称
                  element.SetAttribute("barstate", barstate);//存储导航栏状态
                  root.AppendChild(element);
              }
              XmlWriterSettings set = new XmlWriterSettings();
              // UTF8Encoding(false) writes no byte order mark. Close then flushes the writer and
              // releases the file.
              set.Encoding = new System.Text.UTF8Encoding(false);
              set.Indent = true;//伸缩

              XmlWriter xmlWriter = XmlWriter.Create(filepath, set);

              doc.Save(xmlWriter);

              xmlWriter.Close();

        }
        /// <summary>
        /// Reloads the file from disk and returns the barstate of the first Marked whose barname
        /// matches, or "" when none does.
        /// </summary>
        public static string GetNavBarState(string barname)
        {
            CheckFile();
            string barstate = "";
            if (doc == null) doc = new XmlDocument();//实例xml解析器

            doc.Load(filepath);
            XmlNode rootNode = doc.SelectSingleNode("NavBarMarked");
            for (int i = 0; i < rootNode.ChildNodes.Count; i++)
            {
                if (rootNode.ChildNodes[i].Attributes["barname"].Value == barname)
                {
                    barstate = rootNode.ChildNodes[i].Attributes["barstate"].Value;
                    break;
                }
            }
            return barstate;
        }

        /// <summary>
        /// 检查文件，不存在或无法读取时重新创建
        /// </summary>
        private  static void CheckFile()
        {

            // A missing file is created with a declaration and an empty NavBarMarked root, so
            // callers always find a root to select.
            if (!File.Exists(filepath))
            {
                XmlDocument doc = new XmlDocument();
                XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(dec);
                XmlElement root = doc.CreateElement("NavBarMarked");
                doc.AppendChild(root);

                doc.Save(filepath);
            }
            else
            {
                // A file that exists but will not load, such as one with broken XML, is deleted
                // and rewritten empty, so every stored state is lost.
                try
                {
                    if (doc == null) doc = new XmlDocument();
                    doc.Load(filepath);
                }
                catch (Exception)
                {
                    System.IO.File.Delete(filepath);
                    XmlDocument doc = new XmlDocument();
                    XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                    doc.AppendChild(dec);
                    XmlElement root = doc.CreateElement("NavBarMarked");
                    doc.AppendChild(root);
                    doc.Save(filepath);
                }
            }
        }


    }
}
