using System;
using System.Collections.Generic;
using System.Web;
namespace FixedAssetsManagement
{
    /// <summary>
    /// frmimport's column mapping: each column of the file (text) and the field chosen for it (Code).
    /// Kept in the user's session, as each user maps and saves a sheet of their own.
    /// </summary>
    public class clsFAMenu
    {
        public static List<coldata> colldata
        {
            get { return (List<coldata>)HttpContext.Current.Session["FAColldata"] ?? new List<coldata>(); }
            set { HttpContext.Current.Session["FAColldata"] = value; }
        }

        public static String Error
        {
            get { return AISWebCommon.Common.MyCStr(HttpContext.Current.Session["FAError"]); }
            set { HttpContext.Current.Session["FAError"] = value; }
        }

        public static String Errormsg
        {
            get { return AISWebCommon.Common.MyCStr(HttpContext.Current.Session["FAErrormsg"]); }
            set { HttpContext.Current.Session["FAErrormsg"] = value; }
        }
    }

    public class coldata
    {
        public String Code;
        public String text;
    }
}
