using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class SystemQuartzProvider : ProviderBase
    {
        private static readonly SystemQuartzProvider _instance = new SystemQuartzProvider();

        public static SystemQuartzProvider Instance
        {
            get { return _instance; }
        }

        public UpAttachment GetById(Guid id)
        {
            throw new NotImplementedException();
        }

        public List<UpAttachment> GetAllAttListByVersionNo(int versionNo)
        {
            throw new NotImplementedException();
        }

        public UpAttachment GetByFileName(int versionNo, string fileName, string targetPath)
        {
            throw new NotImplementedException();
        }

        public void UpdateAttStateToDelete(Guid attID)
        {
            throw new NotImplementedException();
        }

        public Guid AddAttachment(UpAttachment entity)
        {
            throw new NotImplementedException();
        }

        public void AddAttachmentRel(int versionNo, Guid attID, int type)
        {
            throw new NotImplementedException();
        }

        public List<UPSystemUpgrade> GetAllSystemUpgrade()
        {
            throw new NotImplementedException();
        }

        public UPSystemUpgrade GetSystemUpgradeByVersionID(int versionNo)
        {
            throw new NotImplementedException();
        }
    }
}
