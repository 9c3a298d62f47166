<%@ Control Language="C#" ClassName="header1" Inherits="ASP.header1_ascx" %>
<h1>Hospital Registration</h1>
