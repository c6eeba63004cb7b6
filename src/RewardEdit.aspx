<%@ Page Language="C#" Inherits="Reward_RewardEdit" %>
<%@ Register Assembly="Reward" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Reward</title></head>
<body>
<form id="form1" runat="server">
<asp:Label ID="Label1" runat="server" /><h3><asp:Label ID="lbHeader" runat="server" /></h3>
<table>
<tr><td><asp:Label ID="Label2" runat="server" /></td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td><asp:Label ID="Label3" runat="server" /></td><td><asp:TextBox ID="TxtStartDate" runat="server" />
<asp:ImageButton ID="ImgBtnStart" runat="server" ImageUrl="data:image/gif;base64,R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7" Width="16" Height="16" BorderWidth="1" />
<ajaxToolkit:CalendarExtender ID="CalendarStart" runat="server" TargetControlID="TxtStartDate" PopupButtonID="ImgBtnStart" Format="dd/MM/yyyy" /></td></tr>
<tr><td><asp:Label ID="Label4" runat="server" /></td><td><asp:TextBox ID="txtEndDate" runat="server" />
<asp:ImageButton ID="ImgBtnEnd" runat="server" ImageUrl="data:image/gif;base64,R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7" Width="16" Height="16" BorderWidth="1" />
<ajaxToolkit:CalendarExtender ID="CalendarEnd" runat="server" TargetControlID="txtEndDate" PopupButtonID="ImgBtnEnd" Format="dd/MM/yyyy" /></td></tr>
<tr><td><asp:Label ID="Label5" runat="server" /></td><td><asp:DropDownList ID="DdlReward" runat="server" /></td></tr>
<tr><td><asp:Label ID="Label6" runat="server" /></td><td><asp:TextBox ID="txtPerPrice" runat="server" /></td></tr>
<tr><td><asp:Label ID="Label7" runat="server" /></td><td><asp:TextBox ID="txtPoint" runat="server" /></td></tr>
<tr><td><asp:Label ID="Label8" runat="server" /></td><td><asp:TextBox ID="txtStartPrice" runat="server" /></td></tr>
<tr><td><asp:Label ID="Label9" runat="server" /></td><td><asp:DropDownList ID="DdlRoundingUp" runat="server" /></td></tr>
<tr><td><asp:Label ID="Label10" runat="server" /></td><td><asp:TextBox ID="txtNote" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td><asp:Label ID="Label11" runat="server" /></td><td>
<input type="radio" name="ckRdoActive" value="Y" checked="checked" /><asp:Label ID="Label12" runat="server" />
<input type="radio" name="ckRdoActive" value="N" /><asp:Label ID="Label13" runat="server" /></td></tr>
</table>
<asp:Button ID="bntSubmit" runat="server" Text="Submit" OnClick="bntSubmit_Click" />
</form>
<script type="text/javascript"><%=script%></script>
</body>
</html>
