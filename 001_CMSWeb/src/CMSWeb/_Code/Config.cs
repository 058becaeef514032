/*
 * Holds the storage root and temporary storage root paths read from appSettings; a missing key
 * leaves the field null.
 */
using System.Configuration;

namespace CMSWeb._Code
{
    public class Config
    {

        public Config()
        {

        }
        public static string StorageTempRoot = ConfigurationManager.AppSettings["StorageTempRoot"];
        public static string StorageRoot = ConfigurationManager.AppSettings["StorageRoot"];
    }
}
