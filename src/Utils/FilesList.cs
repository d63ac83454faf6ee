using System;
using System.Collections.Generic;
using System.IO;
using JalreLix.Common;
using JalreLix.Model;

namespace JalreLix.Utils
{
    /// <summary>
    /// Lists the audio files of the paper, sorted by VoiceFileInfo's own ordering.
    /// </summary>
    public class FilesList
    {
        public static List<VoiceFileInfo> Voicelist = null;


        public static void GetFileList()
        {
            Voicelist = new List<VoiceFileInfo>();

            BindFilePathToList(GlobalData.GetFilePath(PagerFileType.Voice), ref Voicelist);
            FilesList.Sort();
        }
        public static void Sort()
        {
            Voicelist.Sort();
        }


        /// <summary>
        /// Only top-level files are read; subfolders are skipped. A file name without an extension
        /// makes LastIndexOf return -1 and Substring throw.
        /// </summary>
        public static void BindFilePathToList(string fileDirectory, ref List<VoiceFileInfo> Files)
        {
            DirectoryInfo dir = new DirectoryInfo(fileDirectory);

            FileSystemInfo[] nodefir = dir.GetFileSystemInfos();


            foreach (FileSystemInfo f in nodefir)
            {

                if (f is DirectoryInfo)
                {
                    //文件夹
                }
                else
                {
                    //文件
                    VoiceFileInfo fileinfo = new VoiceFileInfo();
                    fileinfo.Key = f.Name.Substring(0, f.Name.LastIndexOf('.'));
                    fileinfo.Filename = f.Name;
                    fileinfo.Filepath = f.FullName;
                    
                    // Split always returns at least one element, so the number is the part before
                    // the first '-'. For example, "12-3.mp3" gives 12, and a non-numeric prefix
                    // throws.
                    if (fileinfo.Key.Split('-').Length > 0)
                    {
                        fileinfo.Number = Decimal.Parse(fileinfo.Key.Split('-')[0]);
                    }
                    else
                    {
                        fileinfo.Number = Decimal.Parse(fileinfo.Key);
                    }
                    Files.Add(fileinfo);

                }

            }
        }
    }
}
