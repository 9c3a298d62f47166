namespace ASP
{
    /// <summary>
    /// The site's header user control (header1.ascx), placed on the page as Header1_2.
    /// </summary>
    public partial class header1_ascx : System.Web.UI.UserControl
    {
    }
}
