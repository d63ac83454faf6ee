using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using JalreLix.Properties;

namespace JalreLix.Utils
{
    /// <summary>
    /// Fills a context menu with the installed input languages and their IME icons, and keeps the
    /// toolbar button in step with the active one.
    /// </summary>
    public class GetInputMethod
    {
        private static readonly int BTN_HEIGHT = 21;
        private static readonly int IMAGE_ICON = 1;

        private System.Windows.Forms.ToolStrip toolStrip;

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;

        private System.Windows.Forms.ToolStripButton toolBtn;

        private MainForm mainform;

        #region 常量定义
        //常量定义。参考http://msdn2.microsoft.com/library/7d883697-2b73-48ce-8329-23bdd7697b43(VS.80,d=robot).aspx
        private const int DONT_RESOLVE_DLL_REFERENCES = 0x0001;
        //不要调用与此模块关联的入口点。——Visual C#无法使用该委托。参考http://msdn2.microsoft.com/library/99d7fc59-a782-4ed6-8d08-ff9b78e569c9(VS.80,d=robot).aspx   
        private const int LOAD_LIBRARY_AS_DATAFILE = 0x00000002;
        //以数据文件加载此模块，映像被视为数据。——当指定LOAD_LIBRARY_AS_DATAFILE标志时，LoadLibraryExW不访问模块的导入项。所以，如果模块依赖于其它DLL，指定本标志时，要设置LOAD_WITH_ALTERED_SEARCH_PATH标志。参考http://msdn2.microsoft.com/library/3a6bb8f7-5ac4-4f09-8f26-f63cc3b5f7a4(VS.80,d=robot).aspx
        private const int LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008;
        //从此模块查找相关DLL时使用洗哦欧安明，而不使用DLL搜索顺序。——USE_WITH_ALTERED_SEARCH_PATH标志只影响相对路径的DLL名，而不影响绝对路径的DLL名。（即，如果将DLL自身文件名设定为绝对路径名，系统只会依据此值而加载DLL，而USE_WITH_ALTERED_SEARCH_PATH标志对其无任何影响）。参考http://msdn2.microsoft.com/library/d62b93a0-1b52-43f2-ba92-b4cca4700218(VS.80,d=robot).aspx
        private const int RT_ICON = 3;
        //图标资源类别
        private const int RT_BITMAP = 2;
        //点阵图资源类别
        private const int RT_GROUP_ICON = 14;
        //组图标资源类别
        #endregion 常量定义结束

        #region DLL函数定义
        //输入法编辑器名称获取——ImmGetDescription,参考http://www.pinvoke.net/default.aspx/imm32.immgetdescription   http://msdn2.microsoft.com/ms170668(VS.85).aspx
        [DllImport("Imm32.dll")]
        public static extern Int32 ImmGetDescription(IntPtr Hkl, StringBuilder sName, int nBuffer);

        //获取输入法的文件名——ImmGetIMEFileName，参考http://www.pinvoke.net/default.aspx/imm32.ImmGetIMEFileName    http://msdn2.microsoft.com/ms173128.aspx
        [DllImport("Imm32.dll")]
        public static extern Int32 ImmGetIMEFileName(IntPtr Hkl, StringBuilder sFileName, int nBuffer);

        //将指定的模块加载到调用进程的地址空间。——LoadLibraryExW,参考http://www.pinvoke.net/default.aspx/kernel32/LoadLibraryEx.html
        [DllImport("Kernel32.dll")]
        public static extern IntPtr LoadLibraryEx(string sFileName, IntPtr hFile, int dwFlags);

        //究竟指定的可执行模块中，包含了多少个指定类型的资源。——EnumResourceNames,参考http://www.pinvoke.net/default.aspx/kernel32.EnumResourceNames
        [DllImport("Kernel32.dll")]
        public static extern bool EnumResourceNames(IntPtr hModule, IntPtr nType, EnumResNameProc lpEnumFunc, int lParam);

        /// <summary>
        /// EnumResourceNames函数的类型定义
        /// </summary>
        /// <param name="hModule"></param>
        /// <param name="nType"></param>
        /// <param name="sName"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        public delegate Boolean EnumResNameProc(IntPtr hModule, IntPtr nType, StringBuilder sName, IntPtr lParam);

        //获取指定路径的文件的图标——ExtractIcon。
        [DllImport("shell32.dll")]
        public static extern IntPtr ExtractIcon(IntPtr hInstance, String sExeFileName, int nIconIndex);

        //释放模块资源。——FreeLibrary，参考http://www.pinvoke.net/default.aspx/kernel32/FreeLibrary.html
        [DllImport("Kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);

        //加载图片——LoadImage，参考http://www.pinvoke.net/default.aspx/user32/LoadImage.html
        [DllImport("user32.dll")]
        public static extern IntPtr LoadImage(System.IntPtr hInstance, string sID, int nType, int cx, int cy, int fuLoad);

        //加载图标——LoadIcon,参考http://msdn2.microsoft.com/ms648717(VS.85).aspx   http://www.pinvoke.net/default.aspx/user32/LoadIcon.html
        [DllImport("user32.dll")]
        public static extern IntPtr LoadIcon(IntPtr hInstance, string iID);

        //释放图标——DestroyIcon
        [DllImport("user32.dll")]
        public static extern bool DestroyIcon(IntPtr hIcon);
        #endregion DLL定义结束

        string _CurrentImeHandleStr = "";


        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        /// <summary>
        /// Wires the button click and Application.Idle; InitMenus must be called to fill the menu.
        /// </summary>
        public GetInputMethod(System.Windows.Forms.ToolStrip toolStrip, System.Windows.Forms.ToolStripButton toolBtn, System.Windows.Forms.ContextMenuStrip contextMenuStrip, MainForm mainform)
        {
            this.toolStrip = toolStrip;
            this.contextMenuStrip = contextMenuStrip;
            this.toolBtn = toolBtn;
            this.toolBtn.Click += new EventHandler(toolStrip_Click);
            Application.Idle += new EventHandler(Application_Idle);
            this.mainform = mainform;
        }
        void toolStrip_Click(object sender, EventArgs e)
        {

            contextMenuStrip.Show(this.toolStrip, new Point(0, 0), ToolStripDropDownDirection.AboveRight);

        }

        private void Application_Idle(object sender, EventArgs e)
        {
            // Handles are compared as strings so the menu is refreshed only when the input
            // language has actually changed since the last update.
            if (_CurrentImeHandleStr == Application.CurrentInputLanguage.Handle.ToString())
                return;
            ChangeIme(Application.CurrentInputLanguage.Handle);
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            contextMenuStrip.Show(this.toolStrip, new Point(0, 0), ToolStripDropDownDirection.AboveRight);


        }

        public void InitMenus()
        {
            this.contextMenuStrip.Items.Clear();

            string liName = "";

            // Languages with an empty description are left out of the menu.
            foreach (InputLanguage inputLanguage in InputLanguage.InstalledInputLanguages)
            {

                liName = GetImmDescription(inputLanguage);
                if (string.IsNullOrEmpty(liName))
                    continue;

                ToolStripMenuItem oMenu = new ToolStripMenuItem();
                oMenu.Checked = (inputLanguage.Handle.ToString() == InputLanguage.CurrentInputLanguage.Handle.ToString());
                oMenu.Text = liName;
                oMenu.ToolTipText = liName;
                oMenu.Click += new EventHandler(oMenuItem_Click);
                oMenu.Tag = inputLanguage;
                oMenu.Image = GetImeBitmap(inputLanguage);

                this.contextMenuStrip.Items.Add(oMenu);



            }
        }

        /// <summary>
        /// Calls the API twice: first with a null buffer to get the needed length, then with a
        /// buffer of that size. Falls back to the keyboard layout name when there is no IME
        /// description.
        /// </summary>
        private string GetImmDescription(InputLanguage inpt)
        {
            int nBufferLen = 0;
            StringBuilder sName = new StringBuilder();
            string returnLi = "";
            nBufferLen = ImmGetDescription(inpt.Handle, null, nBufferLen);//获取类型描述的长度
            sName = new StringBuilder(nBufferLen);//根据长度初始化StringBuilder
            ImmGetDescription(inpt.Handle, sName, nBufferLen);//获取类型描述的实际值
            returnLi = sName.ToString();//转换为String
            if (string.IsNullOrEmpty(returnLi))
            {
                returnLi = inpt.LayoutName;
            }
            return returnLi;
        }


        private void oMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem oMenu = (ToolStripMenuItem)sender;
            foreach (ToolStripMenuItem menuItem in this.contextMenuStrip.Items)
            {
                menuItem.CheckState = CheckState.Unchecked;
            }
            oMenu.CheckState = CheckState.Checked;
            // Setting CurrentInputLanguage switches input for the whole application, not only for
            // the menu.
            Application.CurrentInputLanguage = (InputLanguage)oMenu.Tag;
            InputLanguageChangedUI();
        }

        /// <summary>
        /// 获取输入法图标
        /// </summary>
        /// <param name="ime"></param>
        /// <returns></returns>
        private Image GetImeBitmap(InputLanguage ime)
        {
            int nBufferLen = 0;
            Int32 n = 0;
            StringBuilder sFileName = new StringBuilder();
            Image returnImg = null;

            n = ImmGetIMEFileName(ime.Handle, null, nBufferLen); //获取输入法文件路径的长度
            sFileName = new StringBuilder(n);  //根据长度初始化StringBuilder    
            ImmGetIMEFileName(ime.Handle, sFileName, n);  //获取输入法文件路径的实际值
            if (string.IsNullOrEmpty(sFileName.ToString()))
            {
                return Resources.input;
            }
            string fileStr = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System), sFileName.ToString());
            if (System.IO.File.Exists(fileStr))
            {
                returnImg = GetBitmapFromResource(fileStr, "");

            }

            if (returnImg == null)
            {
                returnImg = Resources.input;
            }
            return returnImg;
        }

        /// <summary>
        /// 根据输入法文件和图像资源标记提取输入法图像
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="sBitmapFlag"></param>
        /// <returns></returns>
        private Image GetBitmapFromResource(string sFileName, string sBitmapFlag)
        {
            System.Drawing.Bitmap bmpRtn = null;

            IntPtr hInstanceDLL = LoadLibraryEx(sFileName, IntPtr.Zero, LOAD_LIBRARY_AS_DATAFILE);//加载资源
            if (hInstanceDLL == IntPtr.Zero)
            {
                System.Diagnostics.Debug.WriteLine("未能成功加载" + sFileName);
                return null;
            }

            string name = "IMEICO";
            IntPtr iconHandle = IntPtr.Zero;
            System.Diagnostics.Debug.WriteLine("正在获取" + sFileName + "中所有图标。");

            iconHandle = ExtractIcon(this.mainform.Handle, sFileName, 0);

            if (iconHandle == System.IntPtr.Zero)
            {
                name = "#101";

                  iconHandle = LoadImage(hInstanceDLL, name, IMAGE_ICON, 16, 16, 0);
            }

            if (iconHandle != System.IntPtr.Zero)
            {
                System.Diagnostics.Debug.WriteLine(string.Format("Hicon:{0}", iconHandle.ToString()));
                // ToBitmap copies the pixels, so the bitmap stays valid after FreeLibrary and
                // DestroyIcon.
                using (System.Drawing.Icon icon = System.Drawing.Icon.FromHandle(iconHandle))
                    bmpRtn= icon.ToBitmap();
                DestroyIcon(iconHandle);
            }

            // The enumeration only writes names to the debug output and loads icons; its result
            // does not change the returned image.
            EnumResourceNames(hInstanceDLL, MAKEINTRESOURCE(RT_GROUP_ICON), new EnumResNameProc(EnumIconResourceProc), 0);//查询资源文件


            FreeLibrary(hInstanceDLL);


            return bmpRtn;
        }

        /// <summary>
        /// MAKEINTRESOURCE是微软开发者在对windows API作p/Invoke时使用的方法。
        /// 他们设计这个方法用以根据资源ID加载言语相关的字符串资源。这个方法负责16进制的转换，已保证资源被正确加载。
        /// FindResource API 函数定义中的唯一不直观的地方就是其资源标识符的类型的两个参数。（详细的解释参阅MSDN）resource identifiers are considered strings and are interpreted either as string pointers or, if the high - order word is zero, as integer identifiers.
        /// </summary>
        /// <param name="nID"></param>
        /// <returns></returns>
        private IntPtr MAKEINTRESOURCE(int nID)
        {
            // Integer resource ids are passed as pointers whose high word is zero; for example, 14
            // becomes pointer value 14.
            return new System.IntPtr((short)nID);
        }

        /// <summary>
        /// EnumResourceNames委托方法自动枚举资源文件中所有资源时的响应方法，每枚举到一个资源，都会调用本响应方法并把响应指针复制给sName。
        /// 在本方法中，并没有很流程化的对资源指针进行处理，你可以根据时间情况自己编码试验对参数做出自己希望的响应。当然，为了枚举到所有ICO,
        /// 也可以根据LoadIcon的参加文档进行获取相应的资源“名”再尝试获取。
        /// </summary>
        /// <param name="hModule"></param>
        /// <param name="nType"></param>
        /// <param name="sName"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        private bool EnumIconResourceProc(IntPtr hModule, IntPtr nType, StringBuilder sName, IntPtr lParam)
        {
            System.Diagnostics.Debug.WriteLine(string.Format("得到的资源名称：{0}", sName));
            IntPtr hIcon = LoadIcon(hModule, sName.ToString());
            System.Drawing.Icon myicon = System.Drawing.Icon.FromHandle(hIcon);
            return true;
        }

        private void mainform_InputLanguageChanged(object sender, InputLanguageChangedEventArgs e)
        {
            Application.CurrentInputLanguage = e.InputLanguage;
            ChangeIme(e.InputLanguage.Handle);
        }

        /// <summary>
        /// Sets the check mark only on the menu item whose language handle matches, then updates
        /// the button to show it.
        /// </summary>
        private void ChangeIme(IntPtr handle)
        {
            _CurrentImeHandleStr = handle.ToString();
            foreach (ToolStripMenuItem menuItem in this.contextMenuStrip.Items)
            {
                if (((InputLanguage)menuItem.Tag).Handle.ToString() == handle.ToString())
                    menuItem.CheckState = CheckState.Checked;
                else
                    menuItem.CheckState = CheckState.Unchecked;
            }
            InputLanguageChangedUI();

        }

        /// <summary>
        /// The button shows the image and name of the checked item. Setting the height forces the
        /// toolbar to redraw.
        /// </summary>
        private void InputLanguageChangedUI()
        {
            foreach (ToolStripMenuItem menuItem in this.contextMenuStrip.Items)
            {
                if (menuItem.CheckState == CheckState.Checked)
                {
                    
                    this.toolBtn.BackgroundImage = menuItem.Image;


                    this.toolBtn.ToolTipText = menuItem.Text;
                }
            }
            this.toolStrip.Height = BTN_HEIGHT;//重绘
        }
    }
}
