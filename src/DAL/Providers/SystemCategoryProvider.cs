using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class SystemCategoryProvider : ProviderBase
    {
        private static readonly SystemCategoryProvider _instance = new SystemCategoryProvider();

        public static SystemCategoryProvider Instance
        {
            get { return _instance; }
        }

        public List<SystemCategoryInfo> GetAll()
        {
            throw new NotImplementedException();
        }

        public SystemCategoryInfo GetById(long id)
        {
            throw new NotImplementedException();
        }

        public void Add(SystemCategoryInfo entityInfo)
        {
            throw new NotImplementedException();
        }

        public void Update(SystemCategoryInfo entityInfo)
        {
            throw new NotImplementedException();
        }

        public void Delete(SystemCategoryInfo entityInfo)
        {
            throw new NotImplementedException();
        }

        public List<SystemCategoryInfo> GetSystemCategoryByParentID(int parentID)
        {
            throw new NotImplementedException();
        }

        public List<ConnectedSystem> GetRootConnectedSystem()
        {
            throw new NotImplementedException();
        }

        public List<ConnectedSystem> GetConnectedSystemByCategoryId(int categoryId)
        {
            throw new NotImplementedException();
        }

        public List<ConnectedSystem> GetConnectedSystems()
        {
            throw new NotImplementedException();
        }

        public List<int> GetCategoryIDBySystemCode(string systemCode)
        {
            throw new NotImplementedException();
        }

        public void DeleteSystemCategoryRel(string systemCode)
        {
            throw new NotImplementedException();
        }

        public void AddSystemCategoryRel(string systemCode, int categoryID)
        {
            throw new NotImplementedException();
        }
    }
}
