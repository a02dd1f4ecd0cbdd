/*
 * Business wrapper for user authentication type rows, keyed by user ID. It sends every call to one
 * UserAuthTypeProvider held in the dal field. GetModelList and DataTableToList turn the provider's
 * DataSet results into typed models by calling dal.DataRowToModel row by row.
 */
using System.Collections.Generic;
using ZALNERA.SSO.Management.DAL.Models;
using System.Data;
namespace ZALNERA.SSO.Management.BLL
{
    /// <summary>
    /// 用户验证类型表
    /// </summary>
    public class UserAuthTypeService
    {
       /// <summary>
       /// One provider instance per service object, created at construction and reused by every
       /// method.
       /// </summary>
       private readonly ZALNERA.SSO.Management.DAL.Providers.UserAuthTypeProvider dal=new  ZALNERA.SSO.Management.DAL.Providers.UserAuthTypeProvider();
        public UserAuthTypeService()
	    {}
		#region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string UserID)
        {
            return dal.Exists(UserID);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(ZALNERA.SSO.Management.DAL.Models.UserAuthType model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(ZALNERA.SSO.Management.DAL.Models.UserAuthType model)
        {
            return dal.Update(model);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string UserID)
        {
            return dal.Delete(UserID);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public ZALNERA.SSO.Management.DAL.Models.UserAuthType GetModel(string UserID)
        {
            return dal.GetModel(UserID);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<ZALNERA.SSO.Management.DAL.Models.UserAuthType> GetModelList(string strWhere)
        {
            // Only the first table of the returned DataSet is converted; a DataSet with no tables
            // makes Tables[0] throw.
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 将DataTable 转换为 list集合
        /// </summary>
        public List<ZALNERA.SSO.Management.DAL.Models.UserAuthType> DataTableToList(DataTable dt)
        {
            List<ZALNERA.SSO.Management.DAL.Models.UserAuthType> modelList = new List<ZALNERA.SSO.Management.DAL.Models.UserAuthType>();
            // An empty table skips the loop and yields an empty list, never null.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                ZALNERA.SSO.Management.DAL.Models.UserAuthType model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = dal.DataRowToModel(dt.Rows[n]);
                    // Rows the provider maps to null are dropped, so the list can be shorter than
                    // the row count; for example, five rows with one null model give four items.
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得所有数据列表
        /// </summary>
        public DataSet GetAllList()
        {
            // Forwards an empty filter to GetList; which rows that returns is decided by the
            // provider.
            return GetList("");
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            return dal.GetRecordCount(strWhere);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // startIndex and endIndex bound the page and orderby sets its order, all passed as
            // given to the provider.
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }

        #endregion

    }
}
