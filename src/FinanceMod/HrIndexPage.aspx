<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HrIndexPage.aspx.cs" Inherits="HrIndexPage" %>
<%-- Sign-in stand-in: the product's own sign-in is not in these files. It asks for a user code and
     a college code, no password, puts them in the Session and signs in with forms authentication. --%>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Sign in</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblusercode" runat="server" Text="User code" AssociatedControlID="txtusercode"></asp:Label>
        <asp:TextBox ID="txtusercode" runat="server"></asp:TextBox>
        <asp:Label ID="lblcollegecode" runat="server" Text="College code" AssociatedControlID="txtcollegecode"></asp:Label>
        <asp:TextBox ID="txtcollegecode" runat="server"></asp:TextBox>
        <asp:Button ID="btnsignin" runat="server" Text="Sign in" OnClick="btnsignin_Click" />
    </form>
</body>
</html>
