using System;
using System.Collections.Generic;
namespace FixedAssetsManagement
{
    /// <summary>
    /// frmimport's column mapping: each column of the file (text) and the field chosen for it (Code).
    /// </summary>
    public class clsFAMenu
    {
        public static List<coldata> colldata = new List<coldata>();
        public static String Error = "";
        public static String Errormsg = "";
    }

    public class coldata
    {
        public String Code;
        public String text;
    }

    public class collitem
    {
    }
}
