using System;

namespace JalreLix.Utils
{
    public static class CommonDictionary
    {
        /// <summary>
        /// Attribute name used by CommonFunction to read and write an element's value.
        /// </summary>
        public static String Value
        {
            
            get{ return "value";}
        }
        public static String Click
        {

            get { return "click"; }
        }
    }
}
