/*
 * Stores system upgrade records and their attachments, and mostly forwards each call to the
 * SystemQuartzProvider singleton. SumbitSystemUpgrade is the one method with its own logic. Inside
 * one ambient transaction it creates a maintenance time setting and links its ID into the upgrade.
 * It then saves the upgrade and writes one per-system upgrade row for every connected system of
 * the requested type. The shared sysService field carries the upgrade writes for both that method
 * and DelSystemUpgrade.
 */
using System;
using System.Collections.Generic;

namespace ZALNERA.SSO.Management.BLL
{
    using System.Transactions;

    public class SystemQuartzService
    {
        /// <summary>
        /// Shared by SumbitSystemUpgrade and DelSystemUpgrade for the upgrade and per-system
        /// upgrade writes.
        /// </summary>
        private SystemUpgradeService sysService = new SystemUpgradeService();

        private static SystemQuartzService _instance = null;

        public SystemQuartzService()
        {
        }

        public static SystemQuartzService Instance
        {
            get
            {
                // Creates the object on first read and returns the same one afterwards; the public
                // constructor still lets callers make separate instances.
                if (_instance == null)
                {
                    _instance = new SystemQuartzService();
                }
                return _instance;
            }
        }

        public DAL.Models.UpAttachment GetById(Guid Id)
        {
            return DAL.Providers.SystemQuartzProvider.Instance.GetById(Id);

        }

        public List<DAL.Models.UpAttachment> GetAllAttListByVersionNo(int versionNo)
        {
            return DAL.Providers.SystemQuartzProvider.Instance.GetAllAttListByVersionNo(versionNo);
        }

        public DAL.Models.UpAttachment GetByFileName(int versionNo, string fileName, string targetPath)
        {
            return DAL.Providers.SystemQuartzProvider.Instance.GetByFileName(versionNo, fileName, targetPath);
        }

        public void DeleteAttByID(Guid attID)
        {
            // Removal is requested as a state update on the attachment row, not through a delete
            // call.
            DAL.Providers.SystemQuartzProvider.Instance.UpdateAttStateToDelete(attID);
        }

        /// <summary>
        /// 上传附件
        /// </summary>
        /// <param name="entity"></param>
        public Guid AddAttachment(DAL.Models.UpAttachment entity)
        {
            return DAL.Providers.SystemQuartzProvider.Instance.AddAttachment(entity);
        }

        /// <summary>
        /// 上传附件关系
        /// </summary>
        public void AddAttachmentRel(int versionNo, Guid AttID, int type)
        {
            DAL.Providers.SystemQuartzProvider.Instance.AddAttachmentRel(versionNo, AttID, type);
        }

        public List<DAL.Models.UPSystemUpgrade> GetAllSystemUpgrade()
        {
            return DAL.Providers.SystemQuartzProvider.Instance.GetAllSystemUpgrade();
        }

        public DAL.Models.UPSystemUpgrade GetSystemUpgradeByVersionID(int versionNo)
        {
            return DAL.Providers.SystemQuartzProvider.Instance.GetSystemUpgradeByVersionID(versionNo);
        }

        public int SumbitSystemUpgrade(DAL.Models.UPSystemUpgrade item, int systemType)
        {
            // Writes that enlist in this scope are kept only if ts.Complete is reached; an
            // exception at any step disposes the scope uncompleted and rolls them back together.
            using (System.Transactions.TransactionScope ts = new System.Transactions.TransactionScope())
            {
                #region 保存时间

                DAL.Models.UpKeyDatetimeSetting UpKeyDatetimeSetting = new DAL.Models.UpKeyDatetimeSetting();
                UpKeyDatetimeSetting.IsOpen = true;
                // Formatting to a short date and parsing it back drops the time of day, so a call
                // at 15:30 on one day stores the next day at 00:00.
                UpKeyDatetimeSetting.RunningDate = Convert.ToDateTime((DateTime.Now.AddDays(1)).ToShortDateString());
                // Together with HourEnd this sets a 2 to 6 hour window on the running date.
                UpKeyDatetimeSetting.HourStart = 2;
                UpKeyDatetimeSetting.HourEnd = 6;
                UpKeyDatetimeSetting.CreateTime = DateTime.Now;
                UpKeyDatetimeSetting.CreateUserID = "1";
                UpKeyDatetimeSetting.CreateUserName = "zalnera";
                KeyDatetimeSettingService _KeyDatetimeSettingService = new KeyDatetimeSettingService();
                _KeyDatetimeSettingService.CreateUpKeyDatetimeSetting(UpKeyDatetimeSetting);

                // The ID is read after the create call, so it must be set on this same object by
                // then for the upgrade to point at the new setting.
                item.UpTimeID = UpKeyDatetimeSetting.ID;

                #endregion

                // Saved only after UpTimeID is assigned, so the stored upgrade carries the
                // time-setting link.
                sysService.CreateUPSystemUpgrade(item);

                #region 生成接入系统升级

                // One object is reused for every row: VersionNo, CompletedState, OptionTime and
                // the empty Message stay the same, and only the system fields change per loop
                // pass.
                ZALNERA.SSO.Management.DAL.Models.UPSystemVersionUpgrade addItem = new DAL.Models.UPSystemVersionUpgrade();
                addItem.VersionNo = item.VersionNo;
                addItem.CompletedState = false;
                addItem.OptionTime = DateTime.Now;

                ConnectedSystemService connectedSystemService = new ConnectedSystemService();
                // Filters the full connected-system list in memory; if no system has this type, no
                // per-system rows are written, but the time setting and upgrade still commit.
                var list = connectedSystemService.GetAll().FindAll(x => x.SystemType == systemType);

                addItem.Message = "";
                foreach (var connectedSystem in list)
                {
                    addItem.SystemCode = connectedSystem.SystemCode;
                    addItem.SystemName = connectedSystem.SystemChName;
                    addItem.SysURL = connectedSystem.SystemURL;
                    addItem.RootDirectory = connectedSystem.RootDirectory;
                    sysService.CreateUPSystemVersionUpgrade(addItem);
                }
                #endregion

                ts.Complete();
            }

            // Returns the version number of the item passed in, after the transaction scope has
            // been disposed.
            return item.VersionNo;

        }

        public void DelSystemUpgrade(int versionno)
        {
            sysService.DelSystemUpgrade(versionno);
        }

    }
}
