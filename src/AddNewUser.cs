/*
 * Business-layer wrapper that forwards user existence checks, inserts and a stored-procedure run
 * to one DAL AddNewUser instance, created with this object and kept for its lifetime.
 */
namespace ZALNERA.SSO.Management.BLL
{
    public class AddNewUser
    {
      private readonly ZALNERA.SSO.Management.DAL.Providers.AddNewUser
          dal = new ZALNERA.SSO.Management.DAL.Providers.AddNewUser();

      public AddNewUser()
      { }

      public  bool Exists(string userid)
      {
        return dal.Exists(userid);
      }

      public int Add(ZALNERA.SSO.Management.DAL.Models.AddNewUser model)
      {
        return dal.Add(model);
      }

      public void ExecProcedureTempAddNewUser()
      {
          dal.ExecProcedureTempAddNewUser();
      }
    }
}
