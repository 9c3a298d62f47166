namespace ASP
{
    /// <summary>
    /// The site's footer user control (footer.ascx), placed on the page as Footer1.
    /// </summary>
    public partial class footer_ascx : System.Web.UI.UserControl
    {
    }
}
