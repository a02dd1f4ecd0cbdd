/*
 * Business wrapper for upgrade records and their per-system rows. Every method builds a new
 * SystemUpgradeProvider, forwards its arguments unchanged and returns the provider's result. No
 * provider state therefore carries from one call to the next. The class adds no checks of its own,
 * and its only field is a logger keyed to this type.
 */
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using ZALNERA.SSO.Utility.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;

namespace ZALNERA.SSO.Management.BLL
{
    /// <summary>
    /// Implements ISystemUpgradeService, so callers can hold it through that interface.
    /// </summary>
    public class SystemUpgradeService : ISystemUpgradeService
    {
        private ILogger logger = LogManager.GetLogger(typeof(SystemUpgradeService));

        public SystemUpgradeService()
        {
        }


        /// <summary>
        /// Returns the provider's latest per-system upgrade rows for the given task type as a
        /// lazy-capable IEnumerable rather than a List.
        /// </summary>
        public IEnumerable<UPSystemVersionUpgrade> GetLastSYSUpgrade(int TaskType)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            return _SystemUpgradeProvider.GetLastSYSUpgrade(TaskType);
        }
        public List<UPSystemVersionUpgrade> GetUPSystemVersionUpgradeByVersionID(int versionID)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            return _SystemUpgradeProvider.GetUPSystemVersionUpgradeByVersionID(versionID);
        }
        /// <summary>
        /// Inserts the upgrade record itself; SystemQuartzService.SumbitSystemUpgrade calls this
        /// inside its transaction after linking the time setting.
        /// </summary>
        public void CreateUPSystemUpgrade(UPSystemUpgrade info)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            _SystemUpgradeProvider.Add(info);
        }
        public void UpdateUPSystemUpgrade(UPSystemUpgrade info)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            _SystemUpgradeProvider.Update(info);
        }
        /// <summary>
        /// Sets the open flag on one row picked by ID, while the next method sets it on all rows
        /// tied to a system setting ID.
        /// </summary>
        public void UpdateUpSystemVersionIsOpen(int ID, int IsOpen)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            _SystemUpgradeProvider.UpdateUpSystemVersionIsOpen(ID, IsOpen);
        }
        public void UpdateUpSystemVersionIsOpenBySettingID(int SystemSettingID, int IsOpen)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            _SystemUpgradeProvider.UpdateUpSystemVersionIsOpenBySettingID(SystemSettingID, IsOpen);
        }
        /// <summary>
        /// Writes one per-system upgrade row; SumbitSystemUpgrade calls it once per matching
        /// connected system with a reused object.
        /// </summary>
        public void CreateUPSystemVersionUpgrade(UPSystemVersionUpgrade info)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            _SystemUpgradeProvider.CreateUPSystemVersionUpgrade(info);
        }
        public void UpdateUPSystemVersionUpgrade(UPSystemVersionUpgrade info)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            _SystemUpgradeProvider.UpdateUPSystemVersionUpgrade(info);
        }
        /// <summary>
        /// This method and UpdateSystemUpgradeIsOpen both act on all records of a task type, not on
        /// one row.
        /// </summary>
        public void UpdateSystemUpgradeFlness(int taskType)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            _SystemUpgradeProvider.UpdateSystemUpgradeFlness(taskType);
        }

        public void UpdateSystemUpgradeIsOpen(int taskType)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            _SystemUpgradeProvider.UpdateSystemUpgradeIsOpen(taskType);
        }

        /// <summary>
        /// fromItem and toItem bound the returned slice, while itemCount comes back from the
        /// provider as the total match count for the date range.
        /// </summary>
        public List<UPSystemUpgrade> GetPage(DateTime startDateTime, DateTime endDateTime, int fromItem, int toItem, out int itemCount)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            return _SystemUpgradeProvider.GetPage(startDateTime, endDateTime, fromItem, toItem, out itemCount);

        }

        public List<UPSystemVersionUpgrade> GetListByVersionNo(int VersionNo)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            return _SystemUpgradeProvider.GetListByVersionNo(VersionNo);
        }

        /// <summary>
        /// Removes by version number only; DelSystemVersionUpgrade below narrows to one system code
        /// within a version.
        /// </summary>
        public void DelSystemUpgrade(int versionno)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            _SystemUpgradeProvider.DelSystemUpgrade(versionno);
        }

        public void DelSystemVersionUpgrade(int versionno, string systemCode)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            _SystemUpgradeProvider.DelSystemVersionUpgrade(versionno, systemCode);
        }

        /// <summary>
        /// Takes a raw filter string, which is passed to the provider unchanged and not checked
        /// here; the bool result is the provider's.
        /// </summary>
        public bool DeleteSystemVersionUpgrade(string strWhere)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            return _SystemUpgradeProvider.DeleteSystemVersionUpgrade(strWhere);
        }

        /// <summary>
        /// Returns untyped DataSet results for the given filter string, unlike the typed list
        /// methods above.
        /// </summary>
        public DataSet GetSystemUpgradeList(string strWhere)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            return _SystemUpgradeProvider.GetSystemUpgradeList(strWhere);
        }
        public DataSet GetSystemVersionUpgradeList(string strWhere)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            return _SystemUpgradeProvider.GetSystemVersionUpgradeList(strWhere);
        }

        /// <summary>
        /// Reports whether any per-system upgrade row matches the filter string.
        /// </summary>
        public bool ExistsInSystemVersionUpgrade(string strWhere)
        {
            SystemUpgradeProvider _SystemUpgradeProvider = new SystemUpgradeProvider();
            return _SystemUpgradeProvider.ExistsInSystemVersionUpgrade(strWhere);
        }
    }
}
