<%@ Page Language="C#" Inherits="Reward_RewardManagementAdd" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Reward</title></head>
<body><form runat="server"><asp:Label ID="lbMessage" runat="server" /></form></body>
</html>
