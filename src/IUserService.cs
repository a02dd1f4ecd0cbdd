/*
 * Contract for users keyed by string ID: list all, fetch one, create and delete.
 */
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using System.Collections.Generic;

namespace ZALNERA.SSO.Management.BLL
{
    public interface IUserService
    {
        IEnumerable<User> GetUsers();
        User GetUser(string id);
        void CreateUser(User info);
        void DeleteUser(string id);
    }
}
