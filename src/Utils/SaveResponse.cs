/*
 * Keeps each answer in a static in-memory dictionary keyed by response id, which is created on
 * first use.
 */
using JalreLix.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalreLix.Utils
{
    public class SaveResponse
    {
        
        private static Dictionary<string,string> response;


        public static Dictionary<string,string> Response
        {
            get {
                if(response == null)
                    response = new Dictionary<string, string>();

                return response; }
            set { response = value; }
        }
        

        /// <summary>
        /// 保存用户选择的值
        /// </summary>
        /// <param name="resname">问题Id</param>
        /// <param name="resValue"></param>
        public static void Save(string resname,string resValue)
        {
            if (resValue == null)
                resValue = "";
            // The key is the text between the first and second underscore, so "RESPONSE_12" gives
            // "12". A later save for the same id overwrites the earlier value, and a null value is
            // stored as "".
            string resnameId = resname.Split('_')[1];
            if (Response == null)
                Response = new Dictionary<string, string>();
            if (Response.ContainsKey(resnameId))
            {
                Response[resnameId] = resValue;
            }
            else
            {
                Response.Add(resnameId, resValue);
            }
        }
    }
}
