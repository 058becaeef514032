/*
 * Wraps the ASP.NET session to track the logged-in user under the "logged_user" key and to set or
 * clear login cookies. Each GetInstance call builds a new wrapper over the current request's
 * session, so instances share state only through that session. SetLoggedUser and Logout write the
 * key, while the IsLogged overloads and IsAdmin read it.
 */
using AsyncPoco;
using System;
using System.Web;
using System.Diagnostics;
using CMSWeb.DB.CMS;

namespace CMSWeb._Code
{
    public class SessionObj
    {
        private readonly HttpSessionStateBase _session;

        public void RegisterLoginCookie(HttpResponseBase response) {
            // The assert runs only in debug builds; elsewhere, calling this with no logged user
            // throws when User_ID is read.
            Debug.Assert(IsLogged());

            var cookieLoggedID = new HttpCookie("cookie_loggedID")
            {
                Expires = DateTime.Now.AddDays(7),
                Value = GetLoggedUser().User_ID.ToString(),
                Path = "/"
            };

            response.SetCookie(cookieLoggedID);
        }

        public void UnregisterLoginCookie(HttpResponseBase response)
        {
            // Expiry dates in the past make the browser drop both cookies.
            var cookieLoggedID = new HttpCookie("cookie_loggedID")
            {
                Expires = DateTime.Now.AddDays(-365),
                Path = "/"
            };
             
            var cookiePassword = new HttpCookie("cookie_password")
            {
                Expires = DateTime.Now.AddDays(-365),
                Path = "/"
            };

            response.SetCookie(cookieLoggedID);
            response.SetCookie(cookiePassword);
        }

        public static SessionObj GetInstance()
        {
            return new SessionObj();
        }

        public static HttpSessionStateBase _GetSession()
        {
            // Needs a live HttpContext with session state, because HttpContext.Current is null
            // outside a request.
            return new HttpSessionStateWrapper(HttpContext.Current.Session);
        }

        public SessionObj()
        {
            _session = _GetSession();
        }

        public SessionObj(HttpSessionStateBase session)
        {
            _session = session;
        }

        public User GetLoggedUser()
        {
            return (User)_session["logged_user"];
        }

        public void SetLoggedUser(User user)
        {
            _session["logged_user"] = user;
        }

        public void Logout()
        {
            _session["logged_user"] = null;
        }

        public Boolean IsLogged()
        {
            var user = (User)_session["logged_user"];
            return user != null;
        }

        public Boolean IsLogged(int userID)
        {
            return IsLogged() && userID == GetLoggedUser().User_ID;
        }
        public Boolean IsLogged(int? userID)
        {
            if (!userID.HasValue)
                return false;
            return IsLogged() && userID == GetLoggedUser().User_ID;
        }

        /// <summary>
        /// Returns false for an empty array or when nobody is logged in; for example, {3, 1} with
        /// user 1 logged in returns true on the second item.
        /// </summary>
        public Boolean IsLogged(int[] userIDs)
        {
            foreach (var uid in userIDs)
            {
                if (!IsLogged())
                    break;
                if (uid == GetLoggedUser().User_ID)
                    return true;
            }

            return false;
        }
         

        /// <summary>
        /// Only the user whose ID is 1 counts as admin.
        /// </summary>
        public Boolean IsAdmin()
        {
            return IsLogged(new int[] { 1 });
        }
    }
}
