/*
 * Copies public instance property values between objects by reflection. CopyObject fills an
 * existing destination, which may be of another type, from a source. GetCopy builds a new instance
 * of the same type and fills it. Both are shallow copies: each value is assigned as it is.
 */
using System;
using System.Linq;
using System.Web;
using System.Reflection;
namespace CMSWEB.Models
{
    public static class CloneHelper
    {
        public static void CopyObject<T1, T2>(ref T1 SourceObj, ref T2 DestObj)
        {
            // Names match without regard to case, so a source Email fills a destination EMAIL; a
            // property with no writable match on the destination is skipped.
            var PropertiesSource = typeof(T1).GetProperties
                (BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
            foreach (var PropSource in PropertiesSource)
            {
                var PropSourceInfo = typeof(T1).GetProperty(PropSource.Name, 
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
                var PropDestInfo = typeof(T2).GetProperty(PropSource.Name, 
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
                if (PropDestInfo != null)
                    if (PropDestInfo.CanWrite)
                        PropDestInfo.SetValue(DestObj, PropSourceInfo.GetValue(SourceObj, null), null);
            }
        }

       public static T GetCopy<T>(this T source)
        {
            // T needs a public parameterless constructor. Reference-typed values are then shared
            // between the copy and the source.
            T inst = (T)Activator.CreateInstance(typeof(T));
            foreach (PropertyInfo property in inst.GetType().GetProperties())
            {
                // A property whose type name contains EntitySet keeps the value the constructor
                // gave it.
                if (property.CanWrite && !property.PropertyType.Name.Contains("EntitySet"))
                {
                    var aValue = source.GetType().GetProperty(property.Name).GetValue(source, null);
                    property.SetValue(inst, aValue, null);
                }
            }
            return inst;
        }
    }
}
