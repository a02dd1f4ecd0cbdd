/*
 * Contract for listing, fetching, creating and deleting connected systems keyed by system code,
 * where deletion reports its outcome as a bool.
 */
using ZALNERA.SSO.Management.DAL.Models;
using System.Collections.Generic;

namespace ZALNERA.SSO.Management.BLL
{
    public interface IConnectedSystemService
    {
        IEnumerable<ConnectedSystem> GetConnectedSystems();
        ConnectedSystem GetConnectedSystem(string systemCode);
        void CreateConnectedSystem(ConnectedSystem info);
        bool DeleteConnectedSystem(string systemCode);
    }
}
