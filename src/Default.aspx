<%@ Page Language="C#" %>
<script runat="server">
    void Updated(object sender, ObjectDataSourceStatusEventArgs e)
    {
        ClientScript.RegisterStartupScript(GetType(), "Alert", "alert('" + e.ReturnValue + "');", true);
    }
</script>
<meta charset="utf-8" />
<form runat="server">
    <asp:ObjectDataSource ID="ODS" runat="server" TypeName="ODS_PoolTable_DataReader" SelectMethod="Select_ODS_PoolTable" UpdateMethod="Update_ODS_PoolTable" OnUpdated="Updated">
        <SelectParameters><asp:QueryStringParameter Name="ServerName" QueryStringField="ServerName" /></SelectParameters>
        <UpdateParameters><asp:QueryStringParameter Name="Para_ServerName" QueryStringField="ServerName" /></UpdateParameters>
    </asp:ObjectDataSource>
    <asp:DetailsView runat="server" DataSourceID="ODS" AutoGenerateEditButton="true" />
</form>
