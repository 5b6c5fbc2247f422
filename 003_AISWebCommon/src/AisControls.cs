/*
 * Two subclasses, of TextBox and Button, that add nothing.
 */
using System.Web.UI.WebControls;

namespace AISWebCommon.AisControls
{
    public class AisWebTextBox : TextBox
    {
    }

    public class AisButton : Button
    {
    }
}
