using JalreLix.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace JalreLix.Utils
{
   public class GetHtmlString
    {
       /// <summary>
       /// Builds the highlighted navigation entry for the current question. The Questionnumber text
       /// has "[value]" replaced by the id.
       /// </summary>
       public static string GetSelectHtmlString(string id)
       {

           EditType editType = GetEditType(id);
           String content = JalreLix.Common.GlobalData.languagestring.Questionnumber;
           content = content.Replace("[value]",id);
          
           if (editType == EditType.Edited)
           { 
             return "<div style='background-color: #11C1EE;width: 278px;\theight: 40px;' align='left' valign='bottom'  ><span style='float:left;'>" + content + "</span><div class='lvEdited' name='"+id+"'></div> </div>";
           }
           else if (editType == EditType.Marked)
           {
               return "<div style='background-color: #11C1EE;width: 278px;\theight: 40px;' align='left' valign='bottom'  ><span style='float:left;'>" + content + "</span><div class='lvMarked' name='" + id + "'></div> </div>";
           }
           else
           {
               return "<div style='background-color: #11C1EE;width: 278px;\theight: 30px;' align='left' valign='bottom'  ><span style='float:left;'> "+content+"</span> </div>";

           }
       }
        /// <summary>
        /// Marked takes priority over Edited. Otherwise the question counts as Edited if any of its
        /// RESPONSE identifiers has a non-empty saved answer.
        /// </summary>
        private static EditType GetEditType(string qid)
        {
            XmlNode  Source= PagerAttribute.GetQuestionNodeById(qid);

            EditType currentType = EditType.NoAnswer;
            // Source is used here before the null check below, so an unknown id throws at this
            // line.
            if (Source.Attributes["Marked"].Value == "True")
            {
                currentType = EditType.Marked;
            }
            else {
                
                // 获取选择题选项 数组
                List<string> Arrayoptions = new List<string>();
                if (Source != null)
                {

                    // Response holds one or more identifiers joined by ':'. For each one
                    // containing "RESPONSE", the part after the first '_' is the SaveResponse key;
                    // for example "RESPONSE_5" gives "5".
                    string responsestr = Source.Attributes["Response"].Value;


                    if (responsestr.Split(':').Length > 1)
                    {
                        //多答案选择
                        string[] strarry = responsestr.Split(':');
                        for (int i = 0; i < strarry.Length; i++)
                        {
                            string responseName = strarry[i];
                            if (responseName.Contains("RESPONSE"))
                            {
                                Arrayoptions.Add(responseName.Split('_')[1]);
                            }
                        }
                    }
                    else
                    {
                        if (responsestr.Contains("RESPONSE"))
                        {
                            
                            Arrayoptions.Add(responsestr.Split('_')[1]);

                        }
                    }
                    
                }

                  //通过选择题选项来获取修改记录

                String EditStr="";
                for (int i = 0; i < Arrayoptions.Count; i++)
                {
                    if (SaveResponse.Response.ContainsKey(Arrayoptions[i]))
                    {
                        EditStr= SaveResponse.Response[Arrayoptions[i]];

                        if (EditStr!="")
                        {

                            currentType = EditType.Edited;
                            break;
                        }
                    }
                }
               
            }
            return currentType;
        }
       /// <summary>
       /// Same entry as GetSelectHtmlString but unhighlighted, with click handlers that call back
       /// into the page script.
       /// </summary>
       public static string GetUnSelectHtmlString(string id)
       {
           EditType editType = GetEditType(id);
           String content = JalreLix.Common.GlobalData.languagestring.Questionnumber;
           content = content.Replace("[value]", id);
          
           if (editType == EditType.Edited)
           { 
             return "<div align='left' valign='bottom' ><span style='float:left;'>" + content + "</span><img src='../Styles/images/unselect.gif' /><div class='lvEdited' name='" + id + "' onclick='AnswerClick(this)'></div> </div>";
           }
           else if (editType == EditType.Marked)
           {
               return "<div align='left' valign='bottom' ><span style='float:left;'>" + content + "</span><img src='../Styles/images/unselect.gif' /><div class='lvMarked' name='"+id+"' onclick='MarkClick(this)'></div> </div>";
           }
           else
           {
               return "<div align='left' valign='bottom' ><span style='float:left;'>" + content + "</span><img src='../Styles/images/unselect.gif' /></div>";
          
               
              
           }
       }
       /// <summary>
       /// 写作题
       /// </summary>
       public static string GetListingHtmlString(string id)
       {

           EditType editType = GetEditType(id);
           String content = JalreLix.Common.GlobalData.languagestring.Questionnumber;
           content = content.Replace("[value]", id);

           if (editType == EditType.Edited)
           {
               return "<div align='left' valign='bottom' ><span style='float:left;'>" + content + "</span><img src='../Styles/images/unselect.gif' /><div class='lvEdited'  onclick='AnswerClick(this)'></div></div>";
           }
           else if (editType == EditType.Marked)
           {
               return "<div align='left' valign='bottom' ><span style='float:left;'>" + content + "</span><img src='../Styles/images/unselect.gif' /><div class='lvMarked'  onclick='MarkClick(this)'></div> </div>";
           }
           else
           {
               return "<div style='background-color: #11C1EE;width: 278px;\theight: 30px;' align='left' valign='bottom'  ><span style='float:left;'>" + content + "</span><img width: 10px;\theight: 10px;   src='index/MediaPlayTop.gif' /></div>";
              
               
               
           }
       }
    }
}
