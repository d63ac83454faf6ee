using System;
using JalreLix.Utils;

namespace JalreLix.Model
{
    public class VoiceFileInfo : IComparable
    {
        decimal number;
        public decimal Number
        {
            set
            {
                number = value;
            }

            get
            {
                return number;
            }
        } 
        string key;
        public string Key
        {
            set
            {
                key = value;
            }

            get
            {
                return key;
            }
        } 
        string filepath;
        public string Filepath
        {
            set
            {
                filepath = value;
            }

            get
            {
                return filepath;
            }
        } 
        string filename;
        public string Filename
        {
            set
            {
                filename = value;
            }

            get
            {
                return filename;
            }
        }
        /// <summary>
        /// Orders by Number ascending, so 2.5 before 10 gives -1, and equal Numbers by Key, so
        /// "1-1" comes before "1-2" whatever order the folder lists them in. A null
        /// or non-VoiceFileInfo argument, or an overflowing subtraction, is logged and returns 0
        /// instead of throwing.
        /// </summary>
        public int CompareTo(Object obj)
        {
            int ret = 0;
            try
            {
                VoiceFileInfo val = (VoiceFileInfo)obj;
                if (this.Number - val.Number > 0) ret = 1;
                if (this.Number - val.Number < 0) ret = -1;
                if (ret == 0) ret = string.CompareOrdinal(this.Key, val.Key);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message + ex.Source);
            }
            return ret;
        }
    }
}
