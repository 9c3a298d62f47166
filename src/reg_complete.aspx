<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>Registration Complete</title></head>
<body>
    <h1>Registration Complete</h1>
    <p>Hospital Name: <%: Session["hname"] %></p>
    <p>Username: <%: Session["huname"] %></p>
    <p>Hospital ID: <%: Session["hid"] %></p>
    <p>Currency: <%: Session["currency"] %></p>
    <p><a href="home.aspx">Home</a></p>
</body>
</html>
