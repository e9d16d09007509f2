namespace EvreTix.Model
{
    /// <summary>
    /// 节点(栏目)
    /// </summary>
    public class M_Node
    {
        public string NodeName { get; set; }
        public int ParentID { get; set; }
        /// <summary>
        /// 节点所用的内容模型ID，以逗号分隔
        /// </summary>
        public string ContentModel { get; set; }
    }
}
