<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PrintProfile.aspx.cs" Inherits="CMSWEB.PrintPreview.PrintProfile" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>PrintProfile</title>
</head>
<body>
    <form id="form1" runat="server">
        <% if (!string.IsNullOrEmpty(dirUpload)) { %>
        <p><a href="<%= dirUpload %>">PDF</a></p>
        <iframe src="<%= dirUpload %>" style="width:100%;height:90vh;border:0"></iframe>
        <% } %>
    </form>
</body>
</html>
