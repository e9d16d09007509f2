/*
 * Reads the Model table from App_Data/Model.xml into memory when an instance is created, and looks
 * up a model's type by its ID with a linear scan of the rows.
 */
using System.Data;
using System.Web;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>
    /// 内容模型，取自App_Data/Model.xml
    /// </summary>
    public class B_Model
    {
        private DataTable models;

        public B_Model()
        {
            DataSet ds = new DataSet();
            ds.ReadXml(HttpContext.Current.Server.MapPath("~/App_Data/Model.xml"));
            models = ds.Tables["Model"];
        }

        /// <summary>
        /// 模型信息，没有该模型时为空
        /// </summary>
        public M_Model GetModelById(int ModelID)
        {
            // If no row matches, the caller gets a model whose ModelType is 0, not null.
            M_Model model = new M_Model();
            foreach (DataRow dr in models.Rows)
            {
                // The loop does not stop at a match, so if an ID appears twice, the last row wins.
                if (DataConverter.CLng(dr["ModelID"]) == ModelID)
                {
                    model.ModelType = DataConverter.CLng(dr["ModelType"]);
                }
            }
            return model;
        }
    }
}
