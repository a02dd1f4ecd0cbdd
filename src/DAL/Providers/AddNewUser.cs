using System;
using System.Data;
using System.Data.Common;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    /// <summary>
    /// The new users staged for import (table AddNewUser).
    /// </summary>
    public class AddNewUser : ProviderBase
    {
        public bool Exists(string userid)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [AddNewUser] WHERE [UserID] = @UserID", "@UserID", userid)) > 0;
        }

        public int Add(Models.AddNewUser model)
        {
            return Convert.ToInt32(Scalar("INSERT INTO [AddNewUser] ([UserID], [UserName]) VALUES (@UserID, @UserName); SELECT SCOPE_IDENTITY()",
                "@UserID", model.UserID, "@UserName", model.UserName));
        }

        /// <summary>
        /// Runs the stored procedure TempAddNewUser: the staged users not yet in Users are added
        /// there, and the staging table is emptied.
        /// </summary>
        public void ExecProcedureTempAddNewUser()
        {
            using (DataConnection db = CreateConnection())
            using (DbCommand cmd = db.CreateTextCommand("TempAddNewUser"))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
