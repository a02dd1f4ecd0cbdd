using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class ConnectedSystemProvider : ProviderBase
    {
        public List<ConnectedSystem> GetAll()
        {
            return Query("SELECT * FROM [ConnectedSystem] ORDER BY [OrderIndex], [SystemCode]", Map);
        }

        public ConnectedSystem GetById(string systemCode)
        {
            return QueryOne("SELECT * FROM [ConnectedSystem] WHERE [SystemCode] = @SystemCode", Map, "@SystemCode", systemCode);
        }

        public void Add(ConnectedSystem info)
        {
            Execute("INSERT INTO [ConnectedSystem] ([SystemCode], [SystemChName], [ShortName], [SystemURL], [Display], [OrderIndex], [SystemType], [RootDirectory])"
                + " VALUES (@SystemCode, @SystemChName, @ShortName, @SystemURL, @Display, @OrderIndex, @SystemType, @RootDirectory)",
                "@SystemCode", info.SystemCode, "@SystemChName", info.SystemChName, "@ShortName", info.ShortName, "@SystemURL", info.SystemURL,
                "@Display", info.Display, "@OrderIndex", info.OrderIndex, "@SystemType", info.SystemType, "@RootDirectory", info.RootDirectory);
        }

        public void Update(ConnectedSystem info)
        {
            throw new NotImplementedException();
        }

        public void DeleteConnectedSystemBySystemCode(string systemCode)
        {
            throw new NotImplementedException();
        }

        public List<ConnectedSystem> GetConnectedSystemList(string strWhere)
        {
            throw new NotImplementedException();
        }

        public int GetCount(string systemCode)
        {
            throw new NotImplementedException();
        }

        private static ConnectedSystem Map(IDataRecord r)
        {
            return new ConnectedSystem
            {
                SystemCode = Text(r["SystemCode"]),
                SystemChName = Text(r["SystemChName"]),
                ShortName = Text(r["ShortName"]),
                SystemURL = Text(r["SystemURL"]),
                Display = Value<bool>(r["Display"]),
                OrderIndex = Value<int>(r["OrderIndex"]),
                SystemType = Value<int>(r["SystemType"]),
                RootDirectory = Text(r["RootDirectory"])
            };
        }
    }
}
