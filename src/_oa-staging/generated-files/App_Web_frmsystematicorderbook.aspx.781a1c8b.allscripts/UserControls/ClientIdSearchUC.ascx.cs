using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using FT;
using FT.GenericBL;

/// <summary>
/// Lets an admin choose a group and a client id of it.
/// </summary>
public partial class UserControls_ClientIdSearchUC : UserControl
{
    public string ClientId
    {
        get { return txtClientId.Text; }
    }

    /// <summary>The chosen group; empty for all groups.</summary>
    public string GroupId
    {
        get { return ddlGroupId.SelectedValue; }
    }

    public Control GroupIdControl
    {
        get { return ddlGroupId; }
    }

    /// <summary>
    /// Lists the groups of the clients.
    /// </summary>
    public void BindGroupId()
    {
        ddlGroupId.DataSource = SqlHelper.GetDataSet(ConfigManager.MFConString,
            "select distinct sGroupId from mf_user_master where not bIsAdmin order by sGroupId").Tables[0];
        ddlGroupId.DataTextField = "sGroupId";
        ddlGroupId.DataValueField = "sGroupId";
        ddlGroupId.DataBind();
        ddlGroupId.Items.Insert(0, new ListItem("All", ""));
    }

    /// <summary>
    /// Whether the client belongs to the group.
    /// </summary>
    public bool ValidateClientId(string strClientId, string strGroupId)
    {
        return SqlHelper.GetDataSet(ConfigManager.MFConString,
            "select 1 from mf_user_master where sUserId = @p0 and sGroupId = @p1 and not bIsAdmin",
            strClientId, strGroupId).Tables[0].Rows.Count > 0;
    }

    public void ClearFields()
    {
        txtClientId.Text = string.Empty;
        ddlGroupId.SelectedIndex = 0;
    }
}
