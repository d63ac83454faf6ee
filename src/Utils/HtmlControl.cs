/*
 * Finds five named elements in the page loaded in a WinForms WebBrowser and keeps them as settable
 * properties, so form code can use them without searching the document again. The constructor
 * looks up each one in the document's All collection, using the names from the static htmlName_
 * properties.
 */
using System.Windows.Forms;

namespace JalreLix.Utils
{
    public class HtmlControl
    {
        private HtmlElement txtNameElement;
        public HtmlElement txtName
        {
            get { return txtNameElement; }
            set { this.txtNameElement = value; }
        }

        private HtmlElement txtAgeElement;
        public HtmlElement txtAge
        {
            get { return txtAgeElement; }
            set { this.txtAgeElement = value; }
        }

        private HtmlElement btnAlertElement;
        public HtmlElement btnAlert
        {
            get { return btnAlertElement; }
            set { this.btnAlertElement = value; }
        }

        private HtmlElement btnGetValueElement;
        public HtmlElement btnGetValue
        {
            get { return btnGetValueElement; }
            set { this.btnGetValueElement = value; }
        }

        private HtmlElement btnClouseElement;
        public HtmlElement btnClouse
        {
            get { return btnClouseElement; }
            set { this.btnClouseElement = value; }
        }

        public HtmlControl(WebBrowser webBrowser)
        {
            // The constructor reads webBrowser.Document only once, so a page must already be
            // loaded. Elements that are added or replaced after construction are not picked up; a
            // new instance is needed after the page reloads.
            HtmlDocument doc = webBrowser.Document;
            txtName = doc.All[htmlName_txtName];
            txtAge = doc.All[htmlName_txtAge];
            btnAlert = doc.All[htmlName_btnAlert];
            btnGetValue = doc.All[htmlName_btnGetValue];
            btnClouse = doc.All[htmlName_btnClouse];
        }

        /// <summary>
        /// Each of these properties returns a fixed string that is used as the key into doc.All.
        /// The page must use that same name or id for the element to be found.
        /// </summary>
        public static string htmlName_txtName
        {
            get
            {
                return "txtName";
            }
        }

        public static string htmlName_txtAge
        {
            get
            {
                return "txtAge";
            }
        }

        public static string htmlName_btnAlert
        {
            get
            {
                return "btnAlert";
            }
        }

        public static string htmlName_btnGetValue
        {
            get
            {
                return "btnGetValue";
            }
        }

        public static string htmlName_btnClouse
        {
            get
            {
                return "btnClouse";
            }
        }

     
    }
}
