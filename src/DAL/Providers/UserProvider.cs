using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class UserProvider : ProviderBase
    {
        public List<User> GetAll()
        {
            throw new NotImplementedException();
        }

        public User GetUser(string id)
        {
            return GetById(id);
        }

        public User GetById(string id)
        {
            return QueryOne("SELECT * FROM [Users] WHERE [UserID] = @UserID", Map, "@UserID", id);
        }

        public void Add(User info)
        {
            throw new NotImplementedException();
        }

        public void Update(User info)
        {
            throw new NotImplementedException();
        }

        public void Delete(User info)
        {
            throw new NotImplementedException();
        }

        public List<string> GetUserIDsByUserName(string userName)
        {
            throw new NotImplementedException();
        }

        public List<User> GetUsersByIDAndName(string userID, string userName, int pageIndex, int pageSize, out int recordCount)
        {
            throw new NotImplementedException();
        }

        public List<User> GetUsersByIDAndName(string userID, string userName, string byUserID, int pageIndex, int pageSize, out int recordCount)
        {
            throw new NotImplementedException();
        }

        public List<User> GetUsersPageBySqlWhere(string sqlWhere, int fromItem, int toItem, out int itemCount)
        {
            throw new NotImplementedException();
        }

        public bool ModifyPassword(string userId, DateTime pwdLastSet, DateTime pwdExpires, string pwd, string oldPwd)
        {
            throw new NotImplementedException();
        }

        public bool ModifyPassword(string userId, DateTime pwdLastSet, DateTime pwdExpires, string pwd, string pwd2, string oldPwd)
        {
            throw new NotImplementedException();
        }

        public bool ResetPassword(string userId, DateTime pwdLastSet, DateTime pwdExpires, string pwd)
        {
            throw new NotImplementedException();
        }

        public bool ResetPassword(string userId, DateTime pwdLastSet, DateTime pwdExpires, string pwd, string pwd2)
        {
            throw new NotImplementedException();
        }

        public int UpDateUserStatus(User userinfo)
        {
            throw new NotImplementedException();
        }

        public int UpDateUserStatus(string userID, int userAccountControl)
        {
            throw new NotImplementedException();
        }

        public int UpDateUserPwdExpires(string userID, int userAccountControl, DateTime pwdExpires)
        {
            throw new NotImplementedException();
        }

        public int UpDateUserMustChangePasswordOnNextLogon(string userID, bool userMustChangePasswordOnNextLogon, int userAccountControl)
        {
            throw new NotImplementedException();
        }

        public int UpDateUserPwdLastSet(string userID, int userAccountControl, DateTime pwdLastSet)
        {
            throw new NotImplementedException();
        }

        public DataSet GetListByProcedure(string strWhere, string ProcedureName)
        {
            throw new NotImplementedException();
        }

        public DataSet GetUserListByOrgID(string strWhere, int groupid)
        {
            throw new NotImplementedException();
        }

        public DataSet QuerySystemUserListByOrgID(string systemCode, string orgidList)
        {
            throw new NotImplementedException();
        }

        private static User Map(IDataRecord r)
        {
            return new User
            {
                UserID = Text(r["UserID"]),
                UserName = Text(r["UserName"]),
                OrgID = Value<long>(r["OrgID"]),
                PositionID = Value<int>(r["PositionID"]),
                Mobil = Text(r["Mobil"]),
                Email = Text(r["Email"]),
                RTXNo = Text(r["RTXNo"]),
                Password = Text(r["Password"]),
                Password2 = Text(r["Password2"]),
                PwdLastSet = Value<DateTime>(r["PwdLastSet"]),
                PwdExpires = Value<DateTime>(r["PwdExpires"]),
                UserAccountControl = Value<int>(r["UserAccountControl"]),
                UserMustChangePasswordOnNextLogon = Value<bool>(r["UserMustChangePasswordOnNextLogon"])
            };
        }
    }
}
