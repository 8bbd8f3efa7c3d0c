/*
 * Marker attributes with no data; SqlNativeErrorCode derives from NotificaIOAttr, so
 * NotificaIOType also finds it.
 */
using System;

namespace DRAROTEC.Touch.Data
{
    public class NotificaIOAttr : Attribute
    {
        public NotificaIOAttr()
        {
        }
    }


    public class SqlNativeErrorCode : NotificaIOAttr
    {
        public SqlNativeErrorCode()
        {
        }
    }
}
