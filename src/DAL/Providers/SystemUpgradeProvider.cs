using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class SystemUpgradeProvider : ProviderBase
    {
        public List<UPSystemVersionUpgrade> GetLastSYSUpgrade(int taskType)
        {
            throw new NotImplementedException();
        }

        public List<UPSystemVersionUpgrade> GetUPSystemVersionUpgradeByVersionID(int versionID)
        {
            throw new NotImplementedException();
        }

        public void Add(UPSystemUpgrade info)
        {
            throw new NotImplementedException();
        }

        public void Update(UPSystemUpgrade info)
        {
            throw new NotImplementedException();
        }

        public void UpdateUpSystemVersionIsOpen(int id, int isOpen)
        {
            throw new NotImplementedException();
        }

        public void UpdateUpSystemVersionIsOpenBySettingID(int systemSettingID, int isOpen)
        {
            throw new NotImplementedException();
        }

        public void CreateUPSystemVersionUpgrade(UPSystemVersionUpgrade info)
        {
            throw new NotImplementedException();
        }

        public void UpdateUPSystemVersionUpgrade(UPSystemVersionUpgrade info)
        {
            throw new NotImplementedException();
        }

        public void UpdateSystemUpgradeFlness(int taskType)
        {
            throw new NotImplementedException();
        }

        public void UpdateSystemUpgradeIsOpen(int taskType)
        {
            throw new NotImplementedException();
        }

        public List<UPSystemUpgrade> GetPage(DateTime startDateTime, DateTime endDateTime, int fromItem, int toItem, out int itemCount)
        {
            throw new NotImplementedException();
        }

        public List<UPSystemVersionUpgrade> GetListByVersionNo(int versionNo)
        {
            throw new NotImplementedException();
        }

        public void DelSystemUpgrade(int versionNo)
        {
            throw new NotImplementedException();
        }

        public void DelSystemVersionUpgrade(int versionNo, string systemCode)
        {
            throw new NotImplementedException();
        }

        public bool DeleteSystemVersionUpgrade(string strWhere)
        {
            throw new NotImplementedException();
        }

        public DataSet GetSystemUpgradeList(string strWhere)
        {
            throw new NotImplementedException();
        }

        public DataSet GetSystemVersionUpgradeList(string strWhere)
        {
            throw new NotImplementedException();
        }

        public bool ExistsInSystemVersionUpgrade(string strWhere)
        {
            throw new NotImplementedException();
        }
    }
}
