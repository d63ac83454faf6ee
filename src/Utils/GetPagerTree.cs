using System;
using System.Linq;
using System.Text;
using System.Xml;

namespace JalreLix.Utils
{
    /// <summary>
    /// Builds the left navigation as three levels of nested divs: part, section, question. The
    /// element ids come from the paper's "id" attributes.
    /// </summary>
    public class GetPagerTree
    {

        static XmlNodeList pagernodelist;



        /// <summary>
        /// 获取左侧树菜单 数据
        /// </summary>
        /// <returns></returns>
        public static string GetPagerLeftTree()
        {
            StringBuilder sb = new StringBuilder();
            pagernodelist = PagerAttribute.Pagernodelist;
            // Every node must have "id", "ImgSrc" and "Tittle" attributes, and sections need "id"
            // and "Tittle"; a missing one throws NullReferenceException.
            foreach (XmlNode node in pagernodelist)
            {
                string nodeId = node.Attributes["id"].Value;
                string imgSrc = node.Attributes["ImgSrc"].Value;
                string title = node.Attributes["Tittle"].Value;
                String html = " <div class='MenuPanel'>\r\n        <div class='typtall_list_bk' id='" + nodeId + "'><img src='../Styles/images/" + imgSrc + "' width='20' height='20' style=' margin-top:5px; float:left; margin-left:5px'/>\r\n        <span style='margin-top:2px; float:left; margin-right:5px' > " + title + "</span></div>";
                sb.Append(html);
                foreach (XmlNode mainnode in node.ChildNodes)
                {
                    string mainId = mainnode.Attributes["id"].Value;
                    string mainTitle = mainnode.Attributes["Tittle"].Value;
                    html = "  <div class='MenuPanelOne'>\r\n        <div class='exam_listbox-3' id='" + mainId + "'>" + mainTitle + "</div>";
                    sb.Append(html);
                    foreach (XmlNode questionnode in mainnode.ChildNodes)
                    {
                        string questionId = questionnode.Attributes["id"].Value;
                        html = "<div class='exam_listbox-2' id='" + questionId + "'> \r\n        <span style='float:left;'>第" + questionId + "题</span>   </div>   ";
                        sb.Append(html);
                    }
                    // Closes the MenuPanelOne div opened for each section; the outer append closes
                    // MenuPanel.
                    sb.Append("</div> ");
                }
                sb.Append("</div>");
            }
            return sb.ToString();
        }
    }
}
