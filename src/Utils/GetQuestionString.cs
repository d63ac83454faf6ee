using System;
using System.Linq;
using System.Text;
using System.Xml;
using JalreLix.Common;
using System.Text.RegularExpressions;
using System.IO;

namespace JalreLix.Utils
{
   public class GetQuestionString
    {
         private static XmlNodeList pagernodelist;

         /// <summary>
         /// 根据试题ID 获取html 文本
         /// </summary>
         /// <param name="questionid">试题ID</param>
         /// <returns></returns>
         public static string GetQuestionHtmlString(string questionid)
         {
             // Returns an empty string when the question or its Url attribute is missing, so
             // callers get empty text rather than an exception.
             XmlNode SourceQuestion = PagerAttribute.FindQuestionNodeById(questionid);
             if (SourceQuestion == null) { return ""; }
            
             if (SourceQuestion.Attributes["Url"] == null)
                 return "";
             string htmlPath = SourceQuestion.Attributes["Url"].Value;

             return GetHtmlByUrl(htmlPath); 
         }

         public static string GetHtmlByUrl(string url)
         {
             // Url is taken as relative to the Html folder of the unpacked paper.
             String filepath = GlobalData.GetFilePath(PagerFileType.Html)+System.IO.Path.DirectorySeparatorChar+ url;
             if (!File.Exists(filepath)) return "";



             StreamReader stream = new StreamReader(filepath, Encoding.UTF8);

             string temp = "";
             StringBuilder sb = new StringBuilder();
             // Lines are joined without separators and blank lines are dropped, so text split
             // across lines is run together.
             while (temp != null)
             {
                 temp = stream.ReadLine();
                 if (temp != null && !temp.Equals(""))
                     sb.Append(temp);
             }
             
             stream.Close();

             return GetNewHtml(sb.ToString());
         }
         /// <summary>
         /// Returns the src value of every img tag, in document order.
         /// </summary>
         public static String[] GetHtmlImageUrlList(String sHtmlText)
         {
             // 定义正则表达式用来匹配 img 标签
             Regex regImg = new Regex(@"<img\b[^<>]*?\bsrc[\s\t\r\n]*=[\s\t\r\n]*[""']?[\s\t\r\n]*(?<imgUrl>[^\s\t\r\n""'<>]*)[^<>]*?/?[\s\t\r\n]*>", RegexOptions.IgnoreCase);

             // 搜索匹配的字符串
             MatchCollection matches = regImg.Matches(sHtmlText);
             int i = 0;
             string[] sUrlList = new string[matches.Count];

             // 取得匹配项列表
             foreach (Match match in matches)
                 sUrlList[i++] = match.Groups["imgUrl"].Value;
             return sUrlList;
         }

         private static String questionstr="";
        /// <summary>
        /// 替换 html文件中 的图片地址为 本地地址
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
         private static String GetNewHtml(String html)
         {



             questionstr = html;
             //匹配所有src=“”链接
             Regex.Replace(html,
                       @"<img\b[^<>]*?\bsrc[\s\t\r\n]*=[\s\t\r\n]*[""']?[\s\t\r\n]*(?<imgUrl>[^\s\t\r\n""'<>]*)[^<>]*?/?[\s\t\r\n]*>", GetNewImageTag,
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

             return questionstr;
         }

         //将原来的路径替换成新的路径  
         private static String GetNewImageTag(Match match)
         {
      
         
             String tag = match.Value;//原始tag
             String srcUrl = match.Groups["imgUrl"].Value;
             String name="";
             

             if (srcUrl.Contains("/"))
             {
                 name = srcUrl.Substring(srcUrl.LastIndexOf('/')+1);
             }
             else
             {
                 name = srcUrl;
             }

             String imagepath= GlobalData.GetFilePath(PagerFileType.Images);
           
             String imgPath = imagepath + "/" + name;

             // An empty src has nothing to replace, so its tag stays as it is.
             String newTag = srcUrl.Length == 0 ? tag : tag.Replace(srcUrl, imgPath);//将旧的src替换成新的scr 
             // Replaces every identical copy of this tag, so repeated tags are rewritten together.
             questionstr = questionstr.Replace(tag, newTag);
             return newTag;


         }
         private static String GetNewImageUrl(Match match) 
         {



             String srcUrl = match.Value;//原始tag
             String imagepath= GlobalData.GetFilePath(PagerFileType.Images);
             String imgname = "";
             // The substring includes the separator itself, so a separator is added twice when the
             // path is joined.
             if (srcUrl.Contains(System.IO.Path.DirectorySeparatorChar.ToString()))
             {
                 imgname = srcUrl.Substring(srcUrl.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
             }
             else
             {
                 imgname = srcUrl;
             }
             String newsrcUrl = imagepath + System.IO.Path.DirectorySeparatorChar + imgname;
             return newsrcUrl;
         }
    }
}
