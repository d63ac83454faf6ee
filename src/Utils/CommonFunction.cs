using System.Windows.Forms;

namespace JalreLix.Utils
{
    public static class CommonFunction
    {
        /// <summary>
        /// Reads the element's "value" attribute, so text typed into an input is read from the live
        /// page rather than the markup.
        /// </summary>
        public static string GetValue(HtmlElement htmlElement)
        {

            return htmlElement.GetAttribute(CommonDictionary.Value); 
        }
        public static void SetValue(HtmlElement htmlElement, string value)
        {
            htmlElement.SetAttribute(CommonDictionary.Value,value);
            
            
        }
        /// <summary>
        /// Calls the element's "click" member, which runs its script handlers as a real click
        /// would.
        /// </summary>
        public static void InvokeClick(HtmlElement htmlElement)
        {
            htmlElement.InvokeMember(CommonDictionary.Click);
        }
    }
}
