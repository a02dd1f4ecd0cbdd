/*
 * Provides the maximum password age policy, stored in the TP_AccountPolicy table, behind a
 * property that keeps it in memory for about one minute. Reads go through MaxPwdAge, which calls
 * GetMaxPwdAge only when the held value is stale or zero. Writes through the setter call
 * SetMaxPwdAge, which inserts the first row or updates existing ones, and then store the new value
 * in memory. The held value lives on the instance, so callers that want one shared copy use
 * Instance rather than the public constructor.
 */
using System;
using System.Data.Common;
using ZALNERA.SSO.Management.Common;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using ZALNERA.SSO.Utility;
using ZALNERA.SSO.Utility.Logging;

namespace ZALNERA.SSO.Management.BLL
{

    public class AccountPolicyService : IAccountPolicyService
    {
        #region 成员
        private readonly ILogger logger = LogManager.GetLogger(typeof(AccountPolicyService));
        /// <summary>
        /// Guards the lazy creation of _instance; the lock is taken on every Instance read, not
        /// just the first.
        /// </summary>
        private static object lockobj = new object();
        private static AccountPolicyService _instance;
        #region 成员与密码有效期判断缓存到内存相关
        private const string CONST_MAXPWDAGE_KEY = "wd_sso_MaxPwdAge";//缓存内存中的key
        private const int CONST_DEFAULTMAXPWDAGE_VALUE = 180;//默认密码最长有效期180天
        /// <summary>
        /// Held policy value; 0 means nothing has been loaded yet and forces a reload on the next
        /// read.
        /// </summary>
        private int maxPwdAge = 0;
        /// <summary>
        /// Time of the last load; starting at MinValue makes the first read always take the reload
        /// branch.
        /// </summary>
        private System.DateTime lastGetTime = DateTime.MinValue;
        #endregion
        #endregion
        public static AccountPolicyService Instance
        {
            get
            {
                lock (lockobj)
                {
                    if (_instance == null)
                    {
                        _instance = new AccountPolicyService();
                    }
                }
                return _instance;
            }
        }

        public int MaxPwdAge
        {
            get
            {
                // Reloads when more than one minute has passed since the last load. Loaded at
                // 10:00:00, a read at 10:00:30 returns the held value, while a read at 10:01:05
                // reloads.
                if (lastGetTime.AddMinutes(1) < System.DateTime.Now)
                {
                    logger.Debug("过期了，重新读取:"+ lastGetTime);
                    maxPwdAge = GetMaxPwdAge();
                    lastGetTime = System.DateTime.Now;
                    return maxPwdAge;
                }
                else if (maxPwdAge == 0)
                {
                    // Reached inside the one-minute window when the held value is 0, so a stored
                    // policy of 0 is re-read from the database on every access.
                    logger.Debug("maxPwdAge为0，重新读取：" + maxPwdAge);
                    maxPwdAge = GetMaxPwdAge();
                    lastGetTime = System.DateTime.Now;
                    return maxPwdAge;
                }
                else
                {
                    logger.Debug("maxPwdAge值为：" + maxPwdAge);
                    return maxPwdAge;
                }
            }
            set
            {
                // The database is written before the field, so an exception from SetMaxPwdAge
                // leaves the held value unchanged. lastGetTime is not touched, so the value is
                // still re-read once the current window ends.
                SetMaxPwdAge(value);
                maxPwdAge = value;
                logger.Debug("将maxPwdAge设置为：" + maxPwdAge);
            }
        }

        public AccountPolicyService()
        {
        }

        private int GetMaxPwdAge()
        {
            AccountPolicy accountPolicyInfo = new AccountPolicy();
            var accountPolicyProvider = new AccountPolicyProvider();

            using (var db = accountPolicyProvider.CreateConnection())
            {
                if (db.HasConnection)
                {
                    // Only the first row returned is used; when there are several rows, the
                    // database decides which one comes first.
                    string commandText = "SELECT [ID],maxPwdAge FROM [TP_AccountPolicy] ";
                    using (DbCommand cmd = db.CreateTextCommand(commandText))
                    {
                        using (DbDataReader rd = cmd.ExecuteReader())
                        {
                            while (rd.Read())
                            {
                                accountPolicyInfo = new AccountPolicy
                                    {
                                        ID = rd.GetInt32(0),
                                        maxPwdAge = rd.GetInt32(1)
                                    };
                                return accountPolicyInfo.maxPwdAge;
                            }
                            logger.Debug("数据库中不存在，使用默认值：" + CONST_DEFAULTMAXPWDAGE_VALUE);
                            return CONST_DEFAULTMAXPWDAGE_VALUE;
                        }
                    }
                }
            }
            // Reached only when no connection could be made; the default of 180 is returned
            // instead of an error.
            return CONST_DEFAULTMAXPWDAGE_VALUE;
        }

        private int SetMaxPwdAge(int value)
        {
            var accountPolicyProvider = new AccountPolicyProvider();
            using (var db = accountPolicyProvider.CreateConnection())
            {
                if (db.HasConnection)//数据库连接有效
                {
                    string commandText = "SELECT Count(*) FROM TP_AccountPolicy";
                    using (DbCommand cmd = db.CreateTextCommand(commandText))
                    {
                        // With no policy row yet, one is inserted and its new ID is returned via
                        // SCOPE_IDENTITY. Otherwise every row is updated and the affected-row
                        // count is returned. The same command object is reused, so its parameters
                        // are cleared before the new one is added.
                        if (((int)cmd.ExecuteScalar()) == 0)
                        {
                            commandText = string.Format("INSERT INTO TP_AccountPolicy \r\n (maxPwdAge) VALUES (@maxPwdAge);SELECT [ID] FROM TP_AccountPolicy WHERE ([ID] = SCOPE_IDENTITY())"
                                                        );
                            cmd.CommandText = commandText;

                            DbParameterCollection values = cmd.Parameters;
                            cmd.Parameters.Clear();
                            values.Add(db.CreateParameter("@maxPwdAge", value));
                            return ((int)cmd.ExecuteScalar());//仅插入一条返回ID号
                        }
                        else
                        {
                            commandText = string.Format("Update TP_AccountPolicy Set maxPwdAge=@maxPwdAge");
                            cmd.CommandText = commandText;
                            cmd.Parameters.Clear();
                            DbParameterCollection values = cmd.Parameters;
                            values.Add(db.CreateParameter("@maxPwdAge", value));

                            return cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            // No connection means nothing is written and 0 is returned; the MaxPwdAge setter
            // ignores this result and still stores the value.
            return 0;
        }
    }
}
