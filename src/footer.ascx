<%@ Control Language="C#" ClassName="footer" Inherits="ASP.footer_ascx" %>
<p>Hospital Registration</p>
