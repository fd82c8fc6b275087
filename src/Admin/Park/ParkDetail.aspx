<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Park.ParkDetail" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2><%: Contact.Name %><%= Info.Type == 2 ? "违法停车处罚决定书" : "违法停车告知单" %></h2>
    <p>编号 <%: Info.Num %></p>
    <p>车牌 <%: Info.CarNum %>（<%: Info.CarColor %> <%: Info.CarType %>），地点 <%: Info.Address %>，时间 <%= Info.CreateDate.ToString("yyyy年MM月dd日HH时mm分") %></p>
    <% if (Info.Type == 2) { %>
    <p>当事人 <%: Info.RealName %> <%: Info.Mobile %></p>
    <p><%: ParkChuFa1 %></p>
    <p><%: ParkChuFa2 %></p>
    <p><%: ParkChuFa3 %></p>
    <% } else { %>
    <p><%: ParkGaoZhi %></p>
    <p>依据：<%: Config.ParkWhich %>；处理地点：<%: Config.ParkAddress %>；电话：<%: Config.ParkPhone %></p>
    <% } %>
    <p>执法人 <%: Info.ZBRRealName %> <%: Info.ZBRLawNum %> <%: Info.XBRRealName %> <%: Info.XBRLawNum %></p>
    <% if (Info.SignName != "") { %><p>签收 <img src="<%: Info.SignName %>" height="60" /></p><% } %>
    <p>联系人 <%: Contact.Contact %>，电话 <%: Contact.Phone %>，地址 <%: Contact.Address %></p>
    <button type="button" onclick="print()">打印</button>
</asp:Content>
