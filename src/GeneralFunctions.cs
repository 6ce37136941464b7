/*
 * Two helpers: one turns an object's public instance properties into a text listing and masks
 * values marked Hidden, the other reads one property of a directory account found by its GUID over
 * LDAP. Both wrap failures in a new Exception that keeps the original as its inner exception.
 */
using System;
using System.Text;
using System.Reflection;
using System.DirectoryServices;

namespace BrileVo.Common
{
    public static class GeneralFunctions
    {
        public static String GetPropsInfo(Object o)
        {
            try
            {
                String s = String.Empty;
                StringBuilder sb = new StringBuilder();
                Object v = null;
                // Each property yields one line "Name:=value\n"; a write-only property prints an
                // empty value, since v stays null and Convert.ToString(null) gives an empty
                // string.
                foreach (System.Reflection.PropertyInfo p in o.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
                {
                    try
                    {
                        v = null;
                        if (p.CanRead)
                            v = p.GetValue(o, null);
                        Attributes.HiddenAttribute h = null;
                        Object[] attrs = p.GetCustomAttributes(typeof(Attributes.HiddenAttribute), true);

                        if ((attrs != null) && (attrs.Length > 0))
                            h = attrs[0] as Attributes.HiddenAttribute;

                        if (h != null)
                        {
                            v = "*********";
                        }

                        sb.Append(p.Name + ":=" + Convert.ToString(v) + "\n");
                    }
                    catch
                    {
                        // A property whose getter throws, or an indexed property read without an
                        // index, gets this line instead of ending the whole listing.
                        sb.Append(p.Name + ":=??? failed to parse value" + "\n");
                    }
                }

                s = sb.ToString();
                return s;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to read " + o.GetType().Name + " XML", ex);
            }
        }

        public static String GetUserPropertyValue(Guid userGUID, String sPropName)
        {
            try
            {
                // The GUID form of the LDAP path binds to the account by its object GUID; a
                // property the account lacks has a null Value and comes back as an empty string.
                using (DirectoryEntry account = new DirectoryEntry("LDAP://<GUID=" + userGUID.ToString() + ">"))
                    return Convert.ToString(account.Properties[sPropName].Value);
            }
            catch (Exception ex)
            {
                throw new Exception("Unexpected error was occured during GetUserPropertyValue for '" + userGUID + "'", ex);
            }
        }
    }
}
