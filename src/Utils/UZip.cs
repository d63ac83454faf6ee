using ICSharpCode.SharpZipLib.Zip;

namespace JalreLix.Utils
{
    /// <summary>
    /// 解压试卷包
    /// </summary>
    public class UZip
    {
        public static void ExtractDir(string zipFile, string folder)
        {
            new FastZip().ExtractZip(zipFile, folder, null);
        }
    }
}
