<%@ Page Language="C#" AutoEventWireup="true" Inherits="VideoOS.Reporting.Web.ErrorPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Error</title></head>
<body>
    <h1 id="h1ErrorHeader" runat="server"></h1>
    <asp:Label ID="LabelErrorText" runat="server" />
</body>
</html>
