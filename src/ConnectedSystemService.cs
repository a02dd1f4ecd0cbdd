/*
 * Reads and changes connected-system records through ConnectedSystemProvider. After every
 * successful create, update or delete, it rebuilds one JavaScript menu line from the full list and
 * writes it to each configured file path. Each public method makes its own provider, so only the
 * logger is shared between calls. A delete runs inside a transaction scope and writes the files
 * only once that scope has completed. Create and update write the files straight after the
 * provider call, so an exception from Add or Update leaves the files untouched.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using ZALNERA.SSO.Utility;
using ZALNERA.SSO.Utility.Logging;

namespace ZALNERA.SSO.Management.BLL
{
    public class ConnectedSystemService : IConnectedSystemService
    {
        private ILogger logger = LogManager.GetLogger(typeof(ConnectedSystemService));

        public ConnectedSystemService()
        {
        }

        public IEnumerable<ZALNERA.SSO.Management.DAL.Models.ConnectedSystem> GetConnectedSystems()
        {
            ConnectedSystemProvider provider = new ConnectedSystemProvider();
            return provider.GetAll();
        }

        public ZALNERA.SSO.Management.DAL.Models.ConnectedSystem GetConnectedSystem(string systemCode)
        {
            ConnectedSystemProvider provider = new ConnectedSystemProvider();
            return provider.GetById(systemCode);
        }

        public void CreateConnectedSystem(ZALNERA.SSO.Management.DAL.Models.ConnectedSystem info)
        {
            ConnectedSystemProvider provider = new ConnectedSystemProvider();
            provider.Add(info);

            // This runs only if Add returned without throwing, and the files are rebuilt from
            // GetAll, so they include the new row as the provider now returns it.
            WriteConnectedSystemsFileToAllServer();
        }

        public void UpdateConnectedSystem(ZALNERA.SSO.Management.DAL.Models.ConnectedSystem info)
        {
            ConnectedSystemProvider provider = new ConnectedSystemProvider();
            provider.Update(info);

            WriteConnectedSystemsFileToAllServer();
        }

        public bool DeleteConnectedSystem(string systemCode)
        {
            System.Transactions.TransactionOptions tOption = new System.Transactions.TransactionOptions();
            // Sixty seconds: a scope still open after that is aborted by System.Transactions, and
            // the delete is not committed.
            tOption.Timeout = new TimeSpan(0, 0, 60);

            bool ret = false;
            using (System.Transactions.TransactionScope ts = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required, tOption))
            {
                try
                {
                    ConnectedSystemProvider provider = new ConnectedSystemProvider();
                    provider.DeleteConnectedSystemBySystemCode(systemCode);


                    // Complete must come before the scope is disposed; if the provider throws,
                    // this line is skipped and disposal rolls the delete back.
                    ts.Complete();
                    ret = true;
                }
                catch (Exception ex)
                {
                    logger.Error("更新用户组时出现错误", ex);
                    // Failures are logged and reported as false rather than rethrown, so callers
                    // must check the return value.
                    ret = false;
                }
                finally
                {
                    ts.Dispose();
                }
            }

            // The files are rewritten only after a committed delete, and a failing file write here
            // throws out of this method even though the delete is already saved.
            if (ret)
            {
                WriteConnectedSystemsFileToAllServer();
            }

            return ret;
        }

        public List<ZALNERA.SSO.Management.DAL.Models.ConnectedSystem> GetAll()
        {
            ConnectedSystemProvider provider = new ConnectedSystemProvider();
            return provider.GetAll();
        }

        public List<ConnectedSystem> GetConnectedSystemList(string strWhere)
        {
            ConnectedSystemProvider provider = new ConnectedSystemProvider();
            return provider.GetConnectedSystemList(strWhere);
        }

        public int GetCount(string systemCode)
        {
            ConnectedSystemProvider provider = new ConnectedSystemProvider();
            return provider.GetCount(systemCode);
        }

        /// <summary>
        /// Each system becomes five comma-separated fields ended by ';', with Display mapped to 1
        /// or 0. Example: A (shown, order 1) and B (hidden, order 2) give A,a,1,1,urlA;B,b,0,2,urlB
        /// once the last ';' is cut, wrapped as window.wd_all_sso_menuInfo = "...";. A null or
        /// empty list yields an empty string.
        /// </summary>
        private string GetConnectedSystemsStr()
        {
            StringBuilder strBuilder = new StringBuilder();
            List<ConnectedSystem> connectedSystems = GetAll();

            if (connectedSystems != null)
            {
                foreach (ZALNERA.SSO.Management.DAL.Models.ConnectedSystem connectedSystem in connectedSystems)
                {
                    strBuilder.AppendFormat("{0},{1},{2},{3},{4};"
                        , connectedSystem.SystemCode
                        , connectedSystem.ShortName
                        , connectedSystem.Display ? "1" : "0"
                        , connectedSystem.OrderIndex
                        , connectedSystem.SystemURL);
                }

                if (strBuilder.Length > 0 && strBuilder[strBuilder.Length - 1] == ';')
                {
                    return string.Format("window.wd_all_sso_menuInfo = \"{0}\";", strBuilder.ToString(0, strBuilder.Length - 1));
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes the menu script to every path of the appSetting ConnectedSystemsJsFilePaths
        /// (paths separated by ';'), the servers' copies of the file.
        /// </summary>
        private void WriteConnectedSystemsFileToAllServer()
        {
            // A missing setting becomes an empty string, so no file is written; empty segments
            // such as a trailing ';' are dropped and each path is trimmed.
            string paths = ConfigSettings.GetAppSetting("ConnectedSystemsJsFilePaths") ?? "";
            foreach (string path in paths.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                WriteConnectedSystemsFile(path.Trim());
            }
        }

        private void WriteConnectedSystemsFile(string connectedSystemsJsFilePath)
        {
            // This overwrites the whole file, and an empty result leaves an empty file. The list
            // is read again for every path, and an IO exception stops the loop, so later paths are
            // not written.
            System.IO.File.WriteAllText(connectedSystemsJsFilePath, GetConnectedSystemsStr());
        }

    }
}
