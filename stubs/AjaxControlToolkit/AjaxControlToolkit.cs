// Stand-in for AjaxControlToolkit, which no registry here serves. It holds only the three controls
// the site's pages use: the extenders render nothing and the ComboBox is a plain DropDownList,
// which does the work frmimport needs (filled as a list, read through SelectedValue).
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }
        public string Format { get; set; }
    }

    public class CollapsiblePanelExtender : Control
    {
        public string TargetControlID { get; set; }
        public string ExpandControlID { get; set; }
        public string CollapseControlID { get; set; }
        public bool Collapsed { get; set; }
    }

    public class ComboBox : DropDownList
    {
    }
}
