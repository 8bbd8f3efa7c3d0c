/*
 * Reflection helpers that read marker attributes from the named member of an enum value.
 * IsSqlNativeErrorCode falls back to the numeric value when the marker is absent.
 */
using System;
using System.Linq;
using System.Reflection;

namespace DRAROTEC.Touch.Data
{
    public static class NotificaIO
    {
        public static Type NotificaIOType(this Enum value)
        {
            MemberInfo memInfo = value.GetType().GetMember(value.ToString()).FirstOrDefault();

            if (memInfo != null)
            {
                NotificaIOAttr attr = memInfo.GetCustomAttributes().Where(at => at is NotificaIOAttr).Cast<NotificaIOAttr>().FirstOrDefault();

                // Returns the runtime type, so a member marked SqlNativeErrorCode yields that
                // subclass.
                if (attr != null)
                    return attr.GetType();
                else
                    return null;
            }
            else
                return null;
        }

        public static bool IsSqlNativeErrorCode(this Enum value)
        {
            // Example: an unmarked member with value 0 gives false and value 5 gives true.
            if (!HasAttribute<SqlNativeErrorCode>(value))
                return (Convert.ToInt32(value) > 0);
            else
                return true;
        }

        public static bool HasAttribute<T>(this Enum value)
        {
            MemberInfo memInfo = value.GetType().GetMember(value.ToString()).FirstOrDefault();
            return (memInfo != null) && Attribute.IsDefined(memInfo, typeof(T));
        }
    }
}
