/*
 * Static file helpers: writing and reading text, replacing text in a file, reading and writing
 * whole binary files, listing files in a directory tree, working out a relative path, and copying
 * a stream into a byte array. The text and binary-write methods catch exceptions, log the message
 * and source through LogHelper.Error, and report failure as false or null. GetBinFile, the
 * directory listing and the relative-path code let exceptions reach the caller. LogHelper writes
 * its log file through WriteTextFile, so changes to that method also affect logging.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;


namespace JalreLix.Utils
{
    /// <summary>
    /// 文件操作
    /// </summary>
    public class IOHelper
    {

        #region 文本文件写入操作

        /// <summary>
        /// 写入文本文件
        /// </summary>
        /// <param name="fileFullName">文件的绝对路径+文件名称。例：d:/log/111.txt</param>
        /// <param name="content">写入的内容</param>
        /// <param name="appendFlag">true=追加内容方式 false=覆盖内容</param>
        /// <param name="encode">编码方式</param>
        /// <returns></returns>
        public static bool WriteTextFile(string fileFullName, string content,bool appendFlag,Encoding encode)
        {
            // success is set only after the using block has closed the writer, so a failure while
            // flushing on close also returns false. The file is created if it is missing;
            // appendFlag true writes at its end, false replaces its contents.
            bool success = false;
            try
            {
                using (StreamWriter sw = new StreamWriter(fileFullName, appendFlag,encode))
                    sw.Write(content);
                success = true;
            }
            catch (Exception e)
            {
                // Only the message and source are logged, without the stack trace that
                // GetExceptionTrace would give.
                LogHelper.Error( e.Message + e.Source);
            }
            return success;
       }


        /// <summary>
        /// 写入文本文件
        /// </summary>
        /// <param name="fileFullName">文件的绝对路径+文件名称。例：d:/log/111.txt</param>
        /// <param name="content">写入的内容</param>
        /// <param name="appendFlag">true=追加内容方式 false=覆盖内容</param>
        /// <returns></returns>
        public static bool WriteTextFile(string fileFullName, string content, bool appendFlag)
        {
            // Encoding.UTF8 carries a byte order mark. StreamWriter writes it at the start of a
            // new or overwritten file, but not when appending to a non-empty one.
            return WriteTextFile(fileFullName, content, appendFlag, Encoding.UTF8);
        }



        /// <summary>
        /// 写入文本文件
        /// </summary>
        /// <param name="fileFullName">文件的绝对路径+文件名称。例：d:/log/111.txt</param>
        /// <param name="content">写入的内容</param>
        /// <returns></returns>
        public static bool WriteTextFile(string fileFullName, string content)
        {
            // With appendFlag false, the file's old contents are replaced.
            return  WriteTextFile(fileFullName, content, false);
        }

        #endregion

        #region 文本文件读取操作

       
        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <param name="fileFullName">文件的绝对路径+文件名称</param>
        /// <param name="encode">编码方式</param>
        /// <returns>文件内容；读取失败时为 null</returns>
        public static string ReadTextFile(string fileFullName,Encoding encode)
        {
            StreamReader sr = null;
            // text stays "" for an empty file and becomes null only on failure, so callers can
            // tell an empty file from an unreadable one.
            string text = "";
            try
            {
                sr = new StreamReader(fileFullName, encode);
                text = sr.ReadToEnd();
            }
            catch (Exception e)
            {
                LogHelper.Error( e.Message + e.Source);
                text = null;
            }
            finally
            {
                // Close is wrapped in its own try, so a failure while closing is only logged and
                // does not discard text already read.
                try
                {
                    if (sr != null) sr.Close();
                }
                catch (Exception e)
                {
                    LogHelper.Error( e.Message + e.Source);
                }
            }

            return text;
        }

      

        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <param name="fileFullName">文件的绝对路径+文件名称</param>
        /// <param name="encode">编码方式</param>
        /// <param name="emptyValue">默认值</param>
        /// <returns></returns>
        public static string ReadTextFile(string fileFullName, Encoding encode,string emptyValue)
        {
            // Rebuilds the text line by line and ends every line with "\r\n", whatever line
            // endings the file used. For example, a file holding "a\nb" gives "a\r\nb\r\n".
            StreamReader sr = null;
            string text = null;
            try
            {
                sr = new StreamReader(fileFullName, encode);
                while (sr.Peek() != -1)
                {
                    text += sr.ReadLine() + "\r\n";
                }

            }catch (Exception e)
            {
                LogHelper.Error( e.Message + e.Source);
                text = null;
            }
            finally
            {
                try
                {
                    if (sr != null)  sr.Close(); 
                }catch 
                { 
                }
            }

            // An empty file or a failed read gives the default value.
            return text ?? emptyValue;
        }


        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <param name="fileFullName">文件的绝对路径+文件名称。例：d:/log/111.txt</param>
        /// <returns></returns>
        public static string ReadTextFile(string fileFullName)
        {
            // StreamReader still detects a byte order mark, so a file with a UTF-16 mark is read
            // as UTF-16 despite the UTF-8 default.
            return ReadTextFile(fileFullName, Encoding.UTF8);
        }

        #endregion

        #region 文本文件替换操作

        /// <summary>
        /// 替换文件中的某些文字
        /// </summary>
        /// <param name="oldFileFullName">源文件绝对路径.例：d:/log/111.txt</param>
        /// <param name="newFileFullName">新文件绝对路径.例：d:/log/222.txt</param>
        /// <param name="oldText">替换前的文字</param>
        /// <param name="newText">替换后的文字</param>
        /// <returns></returns>
        public static bool ReplaceTextFileContent(string oldFileFullName, string newFileFullName, string oldText, string newText)
        {
            // A file that can't be read gives null, and nothing is written.
            string text = ReadTextFile(oldFileFullName);
            // string.Replace swaps every occurrence, and the result overwrites the target as
            // UTF-8. An empty oldText makes Replace throw out of this method.
            return text != null && WriteTextFile(newFileFullName, text.Replace(oldText, newText));
        }
        /// <summary>
        /// 替换文件中的某些文字
        /// </summary>
        /// <param name="fileFullName">文件绝对路径。例：d:/log/111.txt</param>
        /// <param name="oldText">替换前的文字</param>
        /// <param name="newText">替换后的文字</param>
        /// <returns></returns>
        public static bool ReplaceTextFileContent(string fileFullName, string oldText, string newText)
        {
            // The whole file is read before anything is written, which is what lets one path be
            // both source and target.
            return ReplaceTextFileContent(fileFullName, fileFullName, oldText, newText);
        }
        #endregion

        #region 二进制文件操作

        /// <summary>
        /// 读取文件内容，以二进制形式返回。
        /// </summary>
        /// <param name="fileFullName">文件的绝对路径+文件名称。例：d:/log/111.txt</param>
        /// <returns></returns>
        public static byte[] GetBinFile(string fileFullName)
        {
            // Returns null for a missing file; other errors, such as a locked file, are not
            // caught.
            if (!File.Exists(fileFullName)) return null;

            BinaryReader binReader;
            byte[] byteArray;
            binReader = new BinaryReader(File.Open(fileFullName, FileMode.Open, FileAccess.Read));
            binReader.BaseStream.Position = 0;
            // Convert.ToInt32 throws OverflowException for a file longer than int.MaxValue bytes,
            // so the whole file must fit in one array.
            byteArray = binReader.ReadBytes(System.Convert.ToInt32(binReader.BaseStream.Length));
            binReader.Close();
            return byteArray;
        }

        /// <summary>
        /// 将二进制数据写入文本。
        /// </summary>
        /// <param name="fs">要写入的二进制数据</param>
        /// <param name="fileFullName">写入后的文件绝对路径。例：d:/log/111.txt</param>
        /// <returns></returns>
        public static bool PutBinFile(byte[] fs, string fileFullName)
        {
            bool success = false;
           
            // The old file is deleted first because FileMode.CreateNew throws if the file exists.
            // The delete is outside the try, so its exceptions reach the caller instead of giving
            // false.
            if (File.Exists(fileFullName)) File.Delete(fileFullName);
            try
            {
                using (BinaryWriter binWriter = new BinaryWriter(File.Open(fileFullName, FileMode.CreateNew, FileAccess.ReadWrite)))
                    binWriter.Write(fs);
                success = true;
            }
            catch (Exception e)
            { LogHelper.Error( e.Message + e.Source); success = false; }
            return success;

        }

        #endregion

        #region 目录操作


        public static string[] GetFilesIncSubDir(string nowDir)
        {
            // A null pattern means Directory.GetFiles is called without one, listing every file.
            return GetFilesIncSubDir(nowDir, null);
        }

        /// <summary>
        /// 取nowDir目录下目标文件名（包含子目录）
        /// </summary>
        /// <param name="nowDir">要处理的目录</param>
        /// <param name="searchPattern">搜索模式</param>
        /// <returns></returns>
        public static string[] GetFilesIncSubDir(string nowDir, string searchPattern)
        {
            ArrayList arrList = new ArrayList();
            GetFilesIncSubDir(nowDir, arrList, searchPattern);
            // ToArray with the String type builds a string array, so the cast to string[] holds.
            return (string[])arrList.ToArray(System.Type.GetType("System.String"));
        }

        /// <summary>
        /// 取nowDir目录下目标文件名（包含子目录）
        /// </summary>
        /// <param name="nowDir">要处理的目录</param>
        /// <param name="arrList">返回值列表</param>
        /// <param name="searchPattern">搜索模式</param>
        /// <returns></returns>
        private static ArrayList GetFilesIncSubDir(string nowDir, ArrayList arrList, string searchPattern)
        {
            // Adds this directory's files first, then recurses into each subdirectory, so the list
            // is depth-first with a folder's own files ahead of its subfolders' files. The same
            // list is passed down and returned, so every level appends to it. The pattern filters
            // files in each folder, but every subfolder is still entered; an access error on any
            // folder ends the whole listing.
            string[] tmpArrayDir = null;
            if (searchPattern == null)
                tmpArrayDir = Directory.GetFiles(nowDir);
            else
                tmpArrayDir = Directory.GetFiles(nowDir, searchPattern);
            foreach (string fileName in tmpArrayDir)
            {
                arrList.Add(fileName);
            }
            string[] tmpArrayFiles = Directory.GetDirectories(nowDir);
            foreach (string dirName in tmpArrayFiles)
            {
                arrList = GetFilesIncSubDir(dirName, arrList, searchPattern);
            }
            return arrList;
        }

        #endregion

        #region 获取相对路径

        /// <summary>
        /// Splits both paths on the platform separator after trimming it from the ends, counts the
        /// leading parts that match ignoring case, then adds one ".." for each remaining folder of
        /// mainDirPath, followed by the file's remaining parts. For C:\a\b and C:\a\c\d.txt the
        /// common parts are C: and a, giving "..\c\d.txt". For C:\a and C:\a\x.txt it gives
        /// ".\x.txt", or "x.txt" when ifShowCurDirDotFlag is false.
        /// </summary>
        public static string EvaluateRelativePath(string mainDirPath, string absoluteFilePath, bool ifShowCurDirDotFlag)
        {
            string[] mainDirPathParts = mainDirPath.Trim(System.IO.Path.DirectorySeparatorChar).Split(System.IO.Path.DirectorySeparatorChar);
            string[] absoluteFilePathParts = absoluteFilePath.Trim(System.IO.Path.DirectorySeparatorChar).Split(System.IO.Path.DirectorySeparatorChar);
            int samePartCount = 0;
            for (int i = 0; i < Math.Min(mainDirPathParts.Length, absoluteFilePathParts.Length); i++)
            {
                if (!mainDirPathParts[i].ToLower().Equals(absoluteFilePathParts[i].ToLower()))
                {
                    break;
                }

                samePartCount++;
            }

            // With no common first part, such as paths on different drives, the absolute path is
            // returned unchanged.
            if (samePartCount == 0)
            {
                return absoluteFilePath;
            }

            string relativeFilePath = string.Empty;
            for (int i = samePartCount; i < mainDirPathParts.Length; i++)
            {
                if (i > samePartCount)
                {
                    relativeFilePath += System.IO.Path.DirectorySeparatorChar;
                }

                relativeFilePath += "..";
            }

            // When the file lies inside mainDirPath, no ".." is added and "." marks the current
            // folder instead.
            if (relativeFilePath.Length == 0)
            {
                relativeFilePath = ".";
            }

            for (int i = samePartCount; i < absoluteFilePathParts.Length; i++)
            {
                relativeFilePath += System.IO.Path.DirectorySeparatorChar;
                relativeFilePath += absoluteFilePathParts[i];
            }

            // Only a leading ".\" is removed; a path that starts with ".." keeps it.
            if (!ifShowCurDirDotFlag)
            {
                if (relativeFilePath.Length >= 2 && relativeFilePath.Substring(0, 2) == "." + System.IO.Path.DirectorySeparatorChar)
                    relativeFilePath = relativeFilePath.Substring(2);
            }

            return relativeFilePath;
        }

        /// <summary>
        /// 获取相对路径
        /// </summary>
        /// <param name="mainDirPath"></param>
        /// <param name="absoluteFilePath"></param>
        /// <returns>返回格式举例说明：.\xd\xd.txt</returns>
        public static string EvaluateRelativePath(string mainDirPath, string absoluteFilePath)
        {
            return EvaluateRelativePath(mainDirPath, absoluteFilePath, true);
        }

        #endregion

        /// <summary>
        /// Copies from the stream's current position to its end in 1024-byte chunks, stopping when
        /// Read returns 0 or less. The stream is neither rewound nor closed, and a stream that
        /// cannot be read gives an empty array.
        /// </summary>
        public static byte[] GetBytesFromStream(Stream stream)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] buff = new byte[1024];
                if (stream.CanRead)
                {
                    while (true)
                    {

                        int len = stream.Read(buff, 0, buff.Length);
                        if (len <= 0)
                            break;
                        ms.Write(buff, 0, len);
                    }

                }
                return ms.ToArray();
            }
        }



    }
}
