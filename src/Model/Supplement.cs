/*
 * Holds one backup record kept on the client machine: an id, the examinee number, exam and section
 * fields, and an operator id, all as strings. Each property reads and writes only its own private
 * field, with no checks, so any value passes through unchanged.
 */
namespace JalreLix.Model
{
    /// <summary>
    /// 客户端机上数据备份
    /// </summary>
    public class Supplement
    {

        /// <summary>
        /// The fields start as null. Nothing in this class fills them, so a property that was never
        /// set reads null.
        /// </summary>
        private string _id;
        private string _examineesn;
        private string _examtime;
        private string _listensn;
        /// <summary>
        /// These section fields accept whatever string the caller assigns, because no time format
        /// is parsed or enforced here.
        /// </summary>
        private string _readingtime;
        private string _writtingtime;
        private string _createby;

        /// <summary>
        /// Id
        /// </summary>
        public string Id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 考生号
        /// </summary>
        public string ExamineeSn
        {
            set { _examineesn = value; }
            get { return _examineesn; }
        }
        /// <summary>
        /// 考试
        /// </summary>
        public string ExamTime
        {
            set { _examtime = value; }
            get { return _examtime; }
        }
        /// <summary>
        /// 听力卷
        /// </summary>
        public string ListenSn
        {
            set { _listensn = value; }
            get { return _listensn; }
        }
        /// <summary>
        /// 阅读卷
        /// </summary>
        public string ReadingTime
        {
            set { _readingtime = value; }
            get { return _readingtime; }
        }
        /// <summary>
        /// 写作卷
        /// </summary>
        public string WrittingTime
        {
            set { _writtingtime = value; }
            get { return _writtingtime; }
        }
        /// <summary>
        /// 操作员人员Id
        /// </summary>
        public string CreateBy
        {
            set { _createby = value; }
            get { return _createby; }
        }

    }
}
