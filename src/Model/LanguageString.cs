namespace JalreLix.Model
{
    /// <summary>
    /// 界面文字
    /// </summary>
    public class LanguageString
    {
        private string _examdoesnotexist = "考试不存在，请联系监考老师";
        private string _nextstepfortheexam = "试卷已准备好，请进入下一步";
        private string _downloadwait = "下载完成，正在解压试卷，请稍候";
        private string _isdownloading = "正在下载试卷";
        private string _tips = "提示";
        private string _downloadfailed = "试卷下载失败";
        private string _questionnumber = "第[value]题";
        private string _inputexamineesn = "请输入考生号";
        private string _loginfailed = "无法连接考试服务器";
        private string _examtips = "考试开始后请按顺序作答，听力部分将自动播放。作答过程中可以标记试题，作答结束后请点击交卷。";
        private string _examineesn = "考生号";
        private string _enname = "姓名";
        private string _sex = "性别";
        private string _idnumber = "证件号码";
        private string _exampointname = "考点";
        private string _subjectname = "科目";

        public string Examdoesnotexist
        {
            set { _examdoesnotexist = value; }
            get { return _examdoesnotexist; }
        }
        public string Nextstepfortheexam
        {
            set { _nextstepfortheexam = value; }
            get { return _nextstepfortheexam; }
        }
        public string Downloadwait
        {
            set { _downloadwait = value; }
            get { return _downloadwait; }
        }
        public string Isdownloading
        {
            set { _isdownloading = value; }
            get { return _isdownloading; }
        }
        public string Tips
        {
            set { _tips = value; }
            get { return _tips; }
        }
        public string Downloadfailed
        {
            set { _downloadfailed = value; }
            get { return _downloadfailed; }
        }
        /// <summary>
        /// 题号，[value] 替换为试题ID
        /// </summary>
        public string Questionnumber
        {
            set { _questionnumber = value; }
            get { return _questionnumber; }
        }
        public string InputExamineeSn
        {
            set { _inputexamineesn = value; }
            get { return _inputexamineesn; }
        }
        public string Loginfailed
        {
            set { _loginfailed = value; }
            get { return _loginfailed; }
        }
        public string ExamTips
        {
            set { _examtips = value; }
            get { return _examtips; }
        }
        /// <summary>
        /// 考生信息页面的标签，与 UserInfo 的属性同名
        /// </summary>
        public string ExamineeSn
        {
            set { _examineesn = value; }
            get { return _examineesn; }
        }
        public string EnName
        {
            set { _enname = value; }
            get { return _enname; }
        }
        public string Sex
        {
            set { _sex = value; }
            get { return _sex; }
        }
        public string IdNumber
        {
            set { _idnumber = value; }
            get { return _idnumber; }
        }
        public string ExamPointName
        {
            set { _exampointname = value; }
            get { return _exampointname; }
        }
        public string SubjectName
        {
            set { _subjectname = value; }
            get { return _subjectname; }
        }
    }
}
