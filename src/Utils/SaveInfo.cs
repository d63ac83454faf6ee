/*
 * Saves and reads back a question index and a time for each examinee in a LocalInfo XML file, with
 * one UserInfo element per examinee, matched by its UserSn attribute against
 * GlobalData.Userinfo.ExamineeSn. Each call runs CheckFile, then loads the whole file and, when
 * saving, rewrites it, so no document is kept between calls.
 */
using JalreLix.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace JalreLix.Utils
{
    public class SaveInfo
    {
        static string filepath = GlobalData.GetFilePath(PagerFileType.LocalInfo);

        public static void SaveListingIndex(string questionindex, string time)
        {
            CheckFile();
            XElement root = XElement.Load(filepath);//找到根节点
            //遍历节点
            List<XElement> xelist = root.Elements().Where(element => element.Attribute("UserSn").Value == GlobalData.Userinfo.ExamineeSn).ToList();
            // Only the first matching element is updated; a new examinee gets an element appended
            // at the end.
            if (xelist.Count > 0)//---加载时读取此节点
            {
                XElement xe1 = xelist[0];
                xe1.SetAttributeValue("QuestionIndex", questionindex);
                xe1.SetAttributeValue("time", time);
            }
            else
            {
                //不存在该考生节点
                XElement xe = new XElement("UserInfo", new XAttribute("QuestionIndex", questionindex), new XAttribute("time", time), new XAttribute("UserSn", GlobalData.Userinfo.ExamineeSn));
                root.Add(xe);
            }
            root.Save(filepath);
        }

        public static string GetListingQuestionIndex()
        {
            CheckFile();
            string quesind = "";
            XElement root = XElement.Load(filepath);//找到根节点
            //遍历节点
            List<XElement> xelist = root.Elements().Where(element => element.Attribute("UserSn").Value == GlobalData.Userinfo.ExamineeSn).ToList();
            if (xelist.Count > 0)
            {
                XElement x = xelist[0];
                // The two values are joined with '&', so index 5 and time 120 give "5&120". An
                // empty string means this examinee has nothing saved.
                quesind = x.Attribute("QuestionIndex").Value + "&" + x.Attribute("time").Value;
            }
            return quesind;
        }

        /// <summary>
        /// 检查文件，不存在时创建
        /// </summary>
        private static void CheckFile()
        {

            // Only a missing file is created; an existing file that fails to parse makes
            // XElement.Load throw in the callers.
            if (!File.Exists(filepath))
            {
                XmlDocument doc = new XmlDocument();
                XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(dec);
                XmlElement root = doc.CreateElement("LocalInfo");
                doc.AppendChild(root);
                doc.Save(filepath);
            }
        }
    }
}
