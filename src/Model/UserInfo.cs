namespace JalreLix.Model
{
    /// <summary>
    /// 考生信息，由登录接口返回
    /// </summary>
    public class UserInfo
    {
        private string _examineesn;
        private string _enname;
        private string _sex;
        private string _idnumber;
        private string _exampointname;
        private string _subjectname;
        private string _photourl;

        /// <summary>
        /// 考生号
        /// </summary>
        public string ExamineeSn
        {
            set { _examineesn = value; }
            get { return _examineesn; }
        }
        /// <summary>
        /// 姓名
        /// </summary>
        public string EnName
        {
            set { _enname = value; }
            get { return _enname; }
        }
        /// <summary>
        /// 性别
        /// </summary>
        public string Sex
        {
            set { _sex = value; }
            get { return _sex; }
        }
        /// <summary>
        /// 证件号码
        /// </summary>
        public string IdNumber
        {
            set { _idnumber = value; }
            get { return _idnumber; }
        }
        /// <summary>
        /// 考点
        /// </summary>
        public string ExamPointName
        {
            set { _exampointname = value; }
            get { return _exampointname; }
        }
        /// <summary>
        /// 科目
        /// </summary>
        public string SubjectName
        {
            set { _subjectname = value; }
            get { return _subjectname; }
        }
        /// <summary>
        /// 照片
        /// </summary>
        public string PhotoUrl
        {
            set { _photourl = value; }
            get { return _photourl; }
        }
    }
}
