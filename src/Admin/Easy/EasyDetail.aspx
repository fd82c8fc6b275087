<%@ Page Language="C#" MasterPageFile="~/Admin/Site.Master" Inherits="UI.Admin.Easy.EasyDetail" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
    <h2><%: Config.ComName %><%= Info.Type == 1 ? "责令（限期）改正通知书" : "当场行政处罚决定书" %></h2>
    <p>编号 <%: Info.DocNum %><%: Info.Num %></p>
    <p>当事人 <%: Info.RealName %>，电话 <%: Info.Mobile %>，身份证号 <%: Info.IDCard %>，住址 <%: Info.Address %></p>
    <p>案由 <%: EasyCauseAction.Name %></p>
    <% if (Info.Type == 1) { %>
    <p><%: Texts.EasyZeGai1 %><%: Texts.EasyZeGai2 %></p>
    <p><%: Texts.EasyZeGai3 %></p>
    <% } else if (Info.Type == 2) { %>
    <p><%: Info.RealName %><%: Texts.EasyChuFa1 %></p>
    <p><%: Texts.EasyChuFa2 %><%: Texts.EasyChuFa3 %></p>
    <p><%: Texts.EasyChuFa4 %></p>
    <p><%: Texts.EasyChuFa5 %></p>
    <% } %>
    <p>执法人 <%: Info.ZBRRealName %> <%: Info.ZBRLawNum %> <%: Info.XBRRealName %> <%: Info.XBRLawNum %></p>
    <p><%= Info.AFDate.ToString("yyyy年MM月dd日") %></p>
    <button type="button" onclick="print()">打印</button>
</asp:Content>
