/*
 * Checks an account and password against the User table and, on a match, stores the found user in
 * the session so later requests treat it as logged in.
 */
using System;
using System.Linq;
using System.Web;
using System.Threading.Tasks;
using CMSWeb.DB.CMS;

namespace CMSWeb._Code
{
    public class LoginLogic
    {
        public enum LoginRes
        {
            Success = 0,
            Fail = 1
        }

        public async static Task<LoginRes> LogMeIn(string account, string password)
        {
            var db = CMS.GetInstance();

            AsyncPoco.Sql query = AsyncPoco.Sql.Builder;
            // Account and password go in as positional parameters @0 and @1, and only the table
            // name is formatted into the text.
            query.Append(string.Format(@"
            SELECT *
                FROM [{0}] 
                WHERE Account=@0 AND Password=@1
            ", "User"), account, password);

            var items = await db.FetchAsync<User>(query);

            // If several rows match, the first one becomes the logged user.
            if (items.Any())
            {
                SessionObj.GetInstance().SetLoggedUser(items.First());
                return LoginRes.Success;
            }
            else
            {
                return LoginRes.Fail;
            }
        }
    }
}
