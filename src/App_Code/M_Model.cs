namespace EvreTix.Model
{
    /// <summary>
    /// 内容模型
    /// </summary>
    public class M_Model
    {
        /// <summary>
        /// 1为文章
        /// </summary>
        public int ModelType { get; set; }
    }
}
