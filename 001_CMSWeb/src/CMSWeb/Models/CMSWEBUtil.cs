/*
 * Static helpers used during web requests. Two of them resize images through CMSUtil.SaveImage.
 * One finds the locations a user may see by walking from user to groups to locations and then
 * narrowing by branch. The last fills an INVSETTINGS object from numeric settings by reflection.
 * The gallery and location helpers read HttpContext.Current, so they need a live request. Image
 * failures are logged rather than thrown, and the location lookup signals "nothing found" by
 * returning null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using IMG.Model;
using TN.ComLib;
using TN.ComLib.File;
using TN.ComLib.Config;
using INV.Model;
using SYS.Model;
using System.Reflection;
using QualeRix.Models;

namespace CMSWEB.Models
{
    public class CMSWEBUtil
    {
        public static void ReaizeAllImage(string code)
        {
            // Loads one fixed source picture and saves it through CMSUtil.SaveImage, passing 490
            // in the slot where the gallery resize passes its configured thumbnail width. Any
            // exception is logged with source, message and stack trace, and the completion entry
            // below is written either way.
            try
            {
                using (Image img = System.Drawing.Image.FromFile("E:\\Hosting\\www\\school.example\\demo\\Images\\Content\\z.jpg"))
                    CMSUtil.SaveImage(img, 490, "E:\\Hosting\\www\\school.example\\demo\\Images\\Content\\A\\z.jpg", 24, 96, false);
            }
            catch (Exception ex)
            {
                Log.Write("ResizeAllImage", ex.Source, ex.Message, ex.StackTrace);
            }
            Log.Write("ResizeAllImage XONG");
        }

        public static void ResizeImageGalary()
        {
            // Reads up to 99999 gallery records; a null or empty result skips all the work.
            var listimg = CommonHelper<IMG.Model.IMG_IMAGES>.GetList(new IMG.Model.IMG_IMAGESEARCHCONDITION(), 99999);
            if (listimg != null && listimg.Count > 0 )
            {
                // Base directory without its trailing backslash, so a uploadDir that starts with
                // '/' can be appended directly.
                string appLocation = AppDomain.CurrentDomain.BaseDirectory.Trim('\\');
                // Thumbnail width comes from config, 415 when unset, and is the same for every
                // image.
                int w100 = ConfigReader.ReadInt("image_gallery_img_thumb_w", 415);

                string uploadDir = ConfigReader.ReadString("DIR_IMAGEGALLERY_FILE_UPLOADS", "/Images/gallery/");
                foreach (var item in listimg)
                {
                  if (string.IsNullOrWhiteSpace(item.IMAGE_NAME)) continue;
                  // Decodes the stored name and overwrites it on the in-memory record, e.g.
                  // "my%20pic.jpg" becomes "my pic.jpg".
                  item.IMAGE_NAME = HttpContext.Current.Server.UrlDecode(item.IMAGE_NAME);
                  // Records with a blank name, or whose file is absent on disk, are skipped
                  // without logging.
                  if (!File.Exists(HttpContext.Current.Server.MapPath("~" + uploadDir + item.IMAGE_NAME))) continue ;
                  try
                  {
                    using (Image img = System.Drawing.Image.FromFile(HttpContext.Current.Server.MapPath("~" + uploadDir + item.IMAGE_NAME)))
                    if (img != null)
                    {
                      string fileName = item.IMAGE_NAME;
                      // When the name has a dot, "_w100" is inserted before the last one:
                      // "a.b.jpg" gives "a.b_w100.jpg".
                      int dotPos = item.IMAGE_NAME.LastIndexOf('.');
                      if (dotPos > -1)
                      {
                        fileName = fileName.Substring(0, dotPos) + "_w100" + fileName.Substring(dotPos);
                      }

                      string dir = "";
                      string filePath = "";
                      // Output goes under the base directory, with uploadDir's slashes turned into
                      // backslashes: "/Images/gallery/" yields base + "\Images\gallery\". The
                      // directory is created if missing.
                      dir = Path.Combine(appLocation + uploadDir.Replace("/","\\"), "");
                      filePath = Path.Combine(appLocation + uploadDir.Replace("/","\\"), fileName);
                      if (!Directory.Exists(dir))
                      {
                        Directory.CreateDirectory(dir);
                      }

                      CMSUtil.SaveImage(img, w100, filePath, 24, 96, false);
                      // Pauses 10 ms after each save before moving to the next image.
                      Thread.Sleep(10);
                    }
                  }catch(Exception ex){
                    // A failing image is logged and the loop carries on with the rest.
                    Log.Write("ResizeImageGalary", ex);
                  }
                }
            }
        }

        /// <summary>
        /// Returns null in four cases: userId is empty, the user has no groups, the groups have no
        /// locations, or, under the main-branch setting, a given branch list leaves out the user's
        /// main branch.
        /// </summary>
        public static List<LOCATIONS> GetLocationFromUser(string userId, string branchid = "", bool bAll=false)
        {
            List<LOCATIONS> listResult = null;
            if (!string.IsNullOrEmpty(userId))
            {
              List<USERSGROUP> list = CommonHelper<USERSGROUP>.GetList(new USERSGROUPSEARCHCONDITION { USER_ID = userId }, 99999);
              if (list != null && list.Count > 0)
              {
                // Group ids are joined as "G1,G2" to form the GROUP_ID_IN filter.
                string groups = string.Join(",", list.Select(s => s.GROUP_ID).ToArray());
                
                var listLoc = CommonHelper<LOCATIONSGROUP>.GetList(new LOCATIONGROUPSEARCHCONDITION {GROUP_ID_IN = groups }, 99999);
                if(listLoc!= null && listLoc.Count > 0)
                {
                  // Location ids from the group links become the LOC_CODE_IN filter after stray
                  // commas are trimmed from the ends.
                  string sLoc = string.Join(",",listLoc.Select(s=> s.LOC_ID).ToArray());

                  LOCATIONSEACHCONDITION cond = new LOCATIONSEACHCONDITION();
                  cond.ORDER_BY = "BRANCH_ID,LOC_NAME";
                  cond.LOC_CODE_IN = sLoc.Trim(',');
                  cond.SEARCH_TYPE = "=";

                  // Branch narrowing uses the signed-in user, not userId. It applies only when the
                  // admin/root check returns 0 and bAll is false; otherwise branchid is used
                  // exactly as passed, even when empty.
                  USERISAUTHENTICATED user = CMSUtil.GetUserIsAuthenticated(HttpContext.Current.User);
                  if (CMSUtil.IsAdminGroupOrRoot(user.USER_ID) == 0 && !bAll)
                  {
                    // When ONLY_CHANGE_DATA_IN_MAIN_BRANCH is above 0, a non-admin is held to
                    // their main branch.
                    int onlyChange = CMSUtil.GetSettingInt("ONLY_CHANGE_DATA_IN_MAIN_BRANCH", 0, "vi");

                    if (string.IsNullOrEmpty(branchid))
                    {
                      if (onlyChange > 0)
                      {
                        branchid = user.BRANCH_MAIN_ID;
                      }
                      else
                      {
                        // Without that setting, all of the user's branches apply: ";B1;B2;"
                        // becomes "B1,B2".
                        branchid = user.BRANCH_ID.Trim(';').Replace(';',',');
                      }
                    }else
                    {
                      // Wrapping both sides in commas makes this a whole-item match. For example,
                      // branchid "B2,B3" with main branch "B1" tests ",B2,B3," for ",B1,", finds
                      // nothing and returns null. Likewise "B1" does not match inside "B10".
                      if(onlyChange > 0 && ("," + branchid + ",").IndexOf("," + user.BRANCH_MAIN_ID+ ",") == -1) return null;
                    }
                  }

                  cond.BRANCH_ID_IN = branchid;

                  listResult = CommonHelper<LOCATIONS>.GetList(cond, 99999);
                }
              }
            }
            return listResult;
        }

        public static INVSETTINGS GetInvSettings(){
          // Every public property is set from the setting of the same name, with 0 as the default
          // and "vi" as the language. Each property must accept a boxed int, or SetValue throws.
          INVSETTINGS model = new INVSETTINGS();
          var lstProp = model.GetType().GetProperties();
          foreach(PropertyInfo info in lstProp)
          {
            info.SetValue(model, CMSUtil.GetSettingInt(info.Name, 0, "vi"), null);  
          }
          return model;
        }
    }
}
