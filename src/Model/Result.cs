/*
 * Builds an HTML table of the candidate's score and writes it into the loaded page. The
 * constructor looks up the "BtnLeave" and "result" elements and calls GetResult at once, so it
 * must run after the document has loaded. GetResult walks every child of the answer-key root node
 * from SaveResult and fetches the candidate's answer by question id. It adds a question's score
 * only when the two answers match exactly. Any exception is logged, and the page is then left
 * unchanged.
 */
using System;
using System.Xml;
using System.Text;
using System.Windows.Forms;
using JalreLix.Common;
using System.Web;
using JalreLix.Utils;

namespace JalreLix.Model
{
	public class Result
	{
		WebBrowser webBrowserMain;
		public HtmlElement BtnLeave { get; set; }
		public HtmlElement result { get; set; }  
		public Result(WebBrowser webBrowser)
		{ 
			this.webBrowserMain=webBrowser;
			HtmlDocument document = webBrowserMain.Document;
			BtnLeave = document.All["BtnLeave"];
			result = document.All["result"];  
			this.GetResult();
		}
		private void GetResult()
		{
					try
					{
						StringBuilder sb = new StringBuilder();
						string strBegin = @"
 <table class='ResponseResult' cellspacing='0' cellpadding='0'>
                    <tbody ><tr>
                            <th>题号</th>
                            <th>考生作答</th>
                            <th>标准答案</th>
                            <th>对错</th>
                            <th>分数</th>";
						sb.Append(strBegin);
						int Score = 0;
						XmlNode xn = SaveResult.GetRightResultRootNode();  
							int rightItemCount = 0;                         
							// Each key node must carry questionId, answer and score attributes. A
							// missing attribute, or a non-integer id or score, throws into the
							// catch below, so no table is written.
							for (int k = 0; k < xn.ChildNodes.Count; k++)
							{
								string rightquestionid = xn.ChildNodes[k].Attributes["questionId"].Value;
								string rightAnswer = xn.ChildNodes[k].Attributes["answer"].Value;
								string rightScore = xn.ChildNodes[k].Attributes["score"].Value; 
								string candiAnswer =SaveResult.GetAnswerById(int.Parse( rightquestionid));
								string wrongrightstr = "<td><span style='COLOR: red'>×</span></td>";
								int rightscore = 0;
								// This is exact, case-sensitive string equality. For example, a
								// key answer "B" worth "2" and a candidate answer "B" adds 2 and
								// counts one right answer, while "b", or an empty or missing
								// answer, scores 0.
								if (rightAnswer == candiAnswer)
								{
									wrongrightstr = "<td><span style='COLOR: green'>√</span></td>";
									rightscore = int.Parse(rightScore);
									rightItemCount += 1;
								}
								string str = "   <tr>\r\n" +
														"                                                <td>" + rightquestionid + "</td>\r\n" +
														"                                                <td>" + candiAnswer + "</td>\r\n" +
														"                                                <td>" + rightAnswer + "</td>" + wrongrightstr + " <td>" + rightscore + "</td>";
								sb.Append(str);
								Score =Score+rightscore;

							}
						
						// These are the summary rows. With three questions, two right and worth 2
						// and 3, they show 2 under 正确题数 and 5 under 得分.
						sb.Append(" <tr>\r\n" +
										"                                    <th colspan='3'>正确题数</th>\r\n" +
				   "                                    <th>" + rightItemCount + "</th>\r\n" +
										"                                </tr>\r\n" +
				   "<tr>\r\n" +
										"                                    <th colspan='3'>得分</th>\r\n" +
				   "                                    <th>" + Score + "</th>\r\n" +
										"                                </tr>\r\n" +
										"                </tbody>\r\n" +
										"                </table>");
						result.InnerHtml=sb.ToString();
					}
					catch (Exception ex)
					{
						LogHelper.Error(ex.Message + ex.Source);
					}
		}

		
        
	}
}
