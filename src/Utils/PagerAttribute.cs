/*
 * Holds the structure of an exam paper loaded from an XML file, along with the current position in
 * it. The NodeList root holds part nodes, which hold section nodes, which hold question nodes;
 * CurrentQuestionType is a part node and CurrentQuestion a question node. Navigation moves
 * CurrentQuestion within the current part, while Bottom and Skip move to the next part's first
 * question. All state is static, and the Pagernodelist getter must run first: it loads the file,
 * sets the starting position, and fills the field that FindQuestionNodeById and
 * GetAllQuestionNodes read directly.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Xml;

using JalreLix.Common;


using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JalreLix.Utils
{
    public class PagerAttribute
    {


        /// <summary>
        /// 题型
        /// </summary>
        public enum ItemType
        {
            /// <summary>
            /// 单选
            /// </summary>
            SingleChoice = 0,
            /// <summary>
            /// 多选
            /// </summary>
            MultipleChoice = 1,
            /// <summary>
            /// 问答
            /// </summary>
            EssayQuestion = 2,
            JMix=3,
        }
        private static XmlNodeList pagernodelist;
        public static XmlNodeList Pagernodelist
        {
            get
            {
                // Loads the file only once, so later reads return the cached list and do not see
                // changes to the file. The first load also sets both CurrentQuestion and
                // CurrentQuestionType to the first part node.
                if (pagernodelist == null)
                {
                    string filepath = GlobalData.GetFilePath(PagerFileType.PagerAttribute);
                    XmlDocument doc = new XmlDocument();
                    doc.Load(filepath);
                    pagernodelist = doc.SelectSingleNode("NodeList").ChildNodes;
                    XmlNode firstPart = pagernodelist[0];
                    CurrentQuestion = firstPart;
                    CurrentQuestionType = firstPart;
                }
                return pagernodelist;
            }
        }

        private static XmlNode currentQuestionType;
        /// <summary>
        /// 表示当前题型
        /// </summary>
        public static XmlNode CurrentQuestionType { get { return currentQuestionType; } set { currentQuestionType = value; } }


        /// <summary>
        /// 根据问题ID找到问题节点
        /// </summary>
        /// <param name="questionId"></param>
        /// <returns></returns>
        public static XmlNode FindQuestionNodeById(string questionId)
        {
            

            // Checks part ids, then section ids, then question ids in document order and returns
            // the first hit, so an id used at two levels finds the higher node. Returns null when
            // nothing matches.
            foreach (XmlNode partNode in pagernodelist)
            {

                if (partNode.Attributes["id"].Value == questionId)
                   return partNode;
                foreach (XmlNode sectionNode in partNode.ChildNodes)
                {                  
                    if (sectionNode.Attributes["id"].Value == questionId)
                        return sectionNode;
                    foreach (XmlNode questionNode in sectionNode.ChildNodes)
                    {
                        
                        if (questionNode.Attributes["id"].Value == questionId)
                            return questionNode;
                    }
                }
            }
            return null;
        }


        private static XmlNode currentQuestion;
        /// <summary>
        /// 保存当前题目信息
        /// </summary>
        public static XmlNode CurrentQuestion { get { return currentQuestion; } set { currentQuestion = value; } }

        /// <summary>
        /// 点了跳过
        /// </summary>
        public static void Skip()
        {
            Bottom();
        }

        /// <summary>
        /// 跳到当前题型的第一个
        /// </summary>
        public static void Top()
        {
            // Picks the first question whose grandparent is the current part. Enumerable.First
            // throws InvalidOperationException when that part has no questions.
            CurrentQuestion = AllQuestionNodes.First(node => node.ParentNode.ParentNode == CurrentQuestionType);
        }


        /// <summary>
        /// 跳到下一个题
        /// </summary>
        public static string Next(string currentid)
        {
            // Advances only to a question in the same part and returns its id; otherwise returns
            // currentid unchanged. With q1 and q2 in part A and q3 in part B, Next("q2") returns
            // "q2" and leaves CurrentQuestion alone. An unknown id behaves the same way.
            string qid = currentid;
            for (int i = 0; i < AllQuestionNodes.Count;i++ )
            {
                if (currentid == AllQuestionNodes[i].Attributes["id"].Value)
                {
                    if (i + 1 < AllQuestionNodes.Count && AllQuestionNodes[i + 1].ParentNode.ParentNode == CurrentQuestionType)
                    {
                        qid = AllQuestionNodes[i + 1].Attributes["id"].Value;
                        CurrentQuestion = AllQuestionNodes[i + 1];
                    }
                    break;
                }
              
            }
            return qid;

        }



        /// <summary>
        /// 跳到上一个题
        /// </summary>
        public static void Previous()
        {
            // IndexOf gives -1 when CurrentQuestion is not in the list, such as while it is still
            // the first part node, and then nothing changes. The first question of a part also
            // stays where it is.
            int i = AllQuestionNodes.IndexOf(CurrentQuestion);
            if (i > 0 && AllQuestionNodes[i - 1].ParentNode.ParentNode == CurrentQuestionType)
            {
                CurrentQuestion = AllQuestionNodes[i - 1];
            }
        }

        /// <summary>
        /// 跳到当前题型的下一个题型
        /// </summary>
        public static void Bottom()
        {
            // NextSibling of the last part is null, so at the final part nothing changes.
            XmlNode next = GetSkipQuestionXmlNode();
            if (next != null)
            {
                CurrentQuestionType = next;
                Top();
            }
        }


        /// <summary>
        /// 获取当前试卷的跳过题目列表（根据试卷结构序列化）
        /// </summary>
        /// <returns></returns>
        public static  XmlNode GetSkipQuestionXmlNode()
        {
            return GetSkipQuestionNode();
        }


        private static XmlNode GetSkipQuestionNode()
        {
           
     
            return CurrentQuestionType.NextSibling; 
            

        }


        private static List<XmlNode> allQuestionNodes;

        /// <summary>
        /// 获取试卷的所有问题节点
        /// </summary>
        /// <returns></returns>
        public static List<XmlNode> GetAllQuestionNodes()
        {

            // Builds a new list on every call, in document order, from the three-level walk;
            // AllQuestionNodes caches one such list.
            List<XmlNode> allQuestionNodes = new List<XmlNode>();
            foreach (XmlNode partNode in pagernodelist)
            {
                foreach (XmlNode sectionNode in partNode.ChildNodes)
                {                   
                    foreach (XmlNode questionNode in sectionNode.ChildNodes)
                    {
                        allQuestionNodes.Add(questionNode);
                    }
                }
            }
            return allQuestionNodes;
        }


        public static List<XmlNode> AllQuestionNodes
        {
            get {
                // Filled on first read. Setting it to null makes the next read rebuild it from
                // pagernodelist.
                if (allQuestionNodes == null)
                {
                    allQuestionNodes = GetAllQuestionNodes();
                }                       
                return allQuestionNodes; }
            set { allQuestionNodes = value; }
        }

        /// <summary>
        /// 根据所有问题节点，列出候选人的所有答案
        /// </summary>
        /// <returns></returns>
        public static List<string> GetQuestionNumber()
        {
            // Splits each question's Response attribute on colons and, for every piece containing
            // RESPONSE, collects the text between its first and second underscore. For example,
            // "RESPONSE_1:RESPONSE_2" adds "1" and "2", and "RESPONSE_7" adds "7".
            List<String> responseIds = new List<string>();
  
            List<XmlNode> allQuestionNodes = GetAllQuestionNodes();



            for (int i = 0; i < allQuestionNodes.Count; i++)
            {
                XmlNode childNode = allQuestionNodes[i];

                string Response = childNode.Attributes["Response"].Value;
                if (Response.Split(':').Length>1)
                {
                    string[] ReList = Response.Split(':');
                    for (int j = 0; j < ReList.Length; j++)
                    {
                        if (ReList[j].Contains("RESPONSE"))
                        {
                            responseIds.Add(ReList[j].Split('_')[1]);
                        }
                    }
                   
                }
                else
                {
                    if (Response.Contains("RESPONSE"))
                    {
                        responseIds.Add(Response.Split('_')[1]);
                    }   
                }
                
              
            }
            return responseIds;
        }

        /// <summary>
        /// Looks only at question nodes, unlike FindQuestionNodeById, which also matches parts and
        /// sections. Returns null when the id is absent.
        /// </summary>
        public static XmlNode GetQuestionNodeById(string qid)
        {
            for (int i = 0; i < AllQuestionNodes.Count; i++)
            {              
                if (AllQuestionNodes[i].Attributes["id"].Value == qid)
                {
                    return AllQuestionNodes[i];
                }
            }
            return null; 
        }

        public static string GetItemTypeById(string id)
        {
            string itype = "";
            for (int i = 0; i < AllQuestionNodes.Count; i++)
            {
                if (AllQuestionNodes[i].Attributes["id"].Value == id)
                {
                    // Returns the ItemType attribute of the first matching question, or "" when no
                    // question has the id.
                    return AllQuestionNodes[i].Attributes["ItemType"].Value;
                }
            }
            return itype;
        }

        public static string GetResponseNameById(string id)
        {
            for (int i = 0; i < AllQuestionNodes.Count; i++)
            {
                if (AllQuestionNodes[i].Attributes["id"].Value == id)
                {
                   // Returns the raw Response attribute, which may hold several colon-separated
                   // names, as parsed in GetQuestionNumber. Returns "" when the id is not found.
                   return AllQuestionNodes[i].Attributes["Response"].Value;
                   
                }
            }
            

            
                return "";
          

        }
        #region 在试卷属性中保存，考生对于问题的标记

        public static void MarkQuestion(string id)
        {
            for (int i = 0; i < AllQuestionNodes.Count; i++)
            {
                if (AllQuestionNodes[i].Attributes["id"].Value == id)
                {
                    // Changes the Marked attribute on the cached node, which must already exist
                    // there. The file itself is not written.
                    AllQuestionNodes[i].Attributes["Marked"].Value = "True";
                    break;
                }
            }
            
        }
        public static void RemoveMark(string id)
        {
            for (int i = 0; i < AllQuestionNodes.Count; i++)
            {
                if (AllQuestionNodes[i].Attributes["id"].Value == id)
                {
                    // Uses the same lookup as MarkQuestion; only the first question with the id is
                    // changed.
                    AllQuestionNodes[i].Attributes["Marked"].Value = "False";
                    break;
                }
            }
        }
        #endregion
    }
}
