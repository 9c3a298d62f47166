<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>Home</title></head>
<body>
    <h1>Home</h1>
    <p><a href="Adminresistration.aspx">Register a hospital</a></p>
</body>
</html>
