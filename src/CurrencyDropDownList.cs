using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// The DropDownList of drp_currency. It writes its options as ASP.NET on Windows does, with
/// disabled="disabled" on an item whose Enabled is false, which Mono's DropDownList leaves out.
/// </summary>
public class CurrencyDropDownList : DropDownList
{
    protected override void RenderContents(HtmlTextWriter writer)
    {
        foreach (ListItem item in Items)
        {
            writer.WriteBeginTag("option");
            if (item.Selected)
                writer.WriteAttribute("selected", "selected");
            if (!item.Enabled)
                writer.WriteAttribute("disabled", "disabled");
            writer.WriteAttribute("value", item.Value, true);
            writer.Write(HtmlTextWriter.TagRightChar);
            writer.WriteEncodedText(item.Text);
            writer.WriteEndTag("option");
        }
    }
}
