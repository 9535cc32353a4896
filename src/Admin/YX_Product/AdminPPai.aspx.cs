using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;

public partial class Admin_YX_Product_AdminPPai : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Actions run only on the first GET; postbacks from the form are handled by the button
        // events.
        if (!this.IsPostBack)
        {
            switch (Request["YX_FS"])
            {
                case "Add":
                    // selectmore is set to 0 on the category picker before the add form is shown.
                    pinpaiClass1.selectmore = 0;
                    Panel1.Visible = false;
                    Panel2.Visible = true;
                    break;
                case "Del":
                    del();
                    break;
                default:
                    Panel1.Visible = true;
                    Panel2.Visible = false;
                    bind();
                    break;
            }
        }
    }

    private void AddPp(string Name1)
    {
        string U_name="";
        // A missing value or "0" in classroot means no category was chosen; Response.End stops the
        // request before any insert.
        if (string.IsNullOrEmpty(Request.Form["classroot"]) || Request.Form["classroot"] == "0")
        {
            DrabeTra_fc.Show_Msg("请选择分类");
            Response.End();
        }
        int panpaitj=0;
        if(RadioButton1.Checked){
            panpaitj=1;
        }
        string YX_SQL="insert into YX_PinPai (YX_PinPaiName,YX_ClassID,YX_pinpaipic,YX_panpaitj,YX_panpaicontent) values (@YX_PinPaiName,@YX_ClassID,@YX_pinpaipic,@YX_panpaitj,@YX_panpaicontent)";
        SqlCommand MyComm=new SqlCommand(YX_SQL,Exsql.con);
        MyComm.Parameters.Add(new SqlParameter("@YX_PinPaiName",SqlDbType.VarChar, 50));
        MyComm.Parameters[0].Value =Name1;

        MyComm.Parameters.Add(new SqlParameter("@YX_ClassID",SqlDbType.VarChar, 50));
        MyComm.Parameters[1].Value =  Request.Form["classroot"];

        MyComm.Parameters.Add(new SqlParameter("@YX_pinpaipic",SqlDbType.VarChar, 50));
        // With no file chosen the picture column is saved as an empty string.
        if (photo.FileName.Trim() != null && photo.FileName.Trim() != "")
        {
            UploadFilePic upload = new UploadFilePic();
            upload._dirUrl = "\\YX_UpFile\\Small\\";
            upload._weburl = "YX_UpFile/Small/";
            upload._PicType = "jpeg|jpg|bmp|gif";
            // UploadPic is set to accept only jpeg, jpg, bmp and gif files and takes 500 as its
            // length limit.
            upload.FileLength = 500;
            upload.UploadPic(photo);
            U_name = upload._NewFileName;
        }
        MyComm.Parameters[2].Value =U_name;

        MyComm.Parameters.Add(new SqlParameter("@YX_panpaitj",SqlDbType.Int));
        MyComm.Parameters[3].Value =panpaitj;

        MyComm.Parameters.Add(new SqlParameter("@YX_panpaicontent",SqlDbType.VarChar, 200));
        MyComm.Parameters[4].Value =Request.Form["TextBox2"].ToString();

        Exsql.Open();
        try
        {
            MyComm.ExecuteNonQuery();
        }
        finally
        {
            Exsql.Close();
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        AddPp(YX_pp.Text);
        // After a save the page reopens in Add mode so the next brand can be entered straight
        // away.
        DrabeTra_fc.Show_Msg("操作成功！", "AdminPPai.aspx?YX_FS=Add");
    }

    private void del()
    {
        try
        {
            Exsql.Open();
            String YX_SQL = "delete from YX_PinPai where YX_ID=" + Convert.ToInt32(Request["YX_MID"]) + "";
            SqlCommand MyComm = new SqlCommand(YX_SQL, Exsql.con);
            MyComm.ExecuteNonQuery();
        }
        finally
        {
            Exsql.Close();
        }
        DrabeTra_fc.Show_Msg("操作成功！", "AdminPPai.aspx?YX_FS=admin");
    }
    private PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource S = new PagedDataSource();
        S.DataSource = dst.Tables[0].DefaultView;
        S.AllowPaging = true;
        S.PageSize = 20;

        int cpindex ;

        if (Request["iPage"] != null)
        {
            cpindex = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            cpindex = 1;
        }

        // iPage is one-based, while CurrentPageIndex counts from zero.
        S.CurrentPageIndex = (cpindex  - 1);
        
        Label1.Text="当前页：第" +cpindex.ToString()+"/"+S.PageCount +"页";
        Label2.Text="共有"+S.DataSourceCount +"条记录　"+S.PageSize+"/页";
        if (!(S.IsFirstPage))
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (cpindex - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!(S.IsLastPage))
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (cpindex + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + S.PageCount;
        
        if (!IsPostBack)
        {
            for(int PageIndex = 1; PageIndex<S.PageCount+1;PageIndex++)
            {
                iPage.Items.Add(new ListItem(PageIndex.ToString()+"页",PageIndex.ToString())); 
            }
        }
        return S;

    }
    protected void sic(Object sender, EventArgs e)
    { 
        string strsql;
        strsql="select * from YX_PinPai";
        SolsaLio_DB s = new SolsaLio_DB();
        DataSet ds;
        // The table name passed here only names the DataSet table; rows are read through
        // Tables[0].
        ds=s.Db_ds(strsql, "loginfo");
        PagedDataSource S = new PagedDataSource();
        S.DataSource = ds.Tables[0].DefaultView;
        S.AllowPaging = true;
        S.PageSize = 20;

        int cpindex;

        if (iPage.SelectedValue != null)
        {
            cpindex = Convert.ToInt32(iPage.SelectedValue);
        }
        else 
        {
            cpindex = 1;
        }
        
        S.CurrentPageIndex = (cpindex - 1);
 
        Label1.Text = "当前页：第" + cpindex.ToString() + "/" + S.PageCount + "页";
        Label2.Text = "共有" + S.DataSourceCount + "条记录　" + S.PageSize + "/页";
        if (!(S.IsFirstPage))
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (cpindex - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!(S.IsLastPage))
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (cpindex + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + S.PageCount;
        
         if (!IsPostBack)
        {
            for(int PageIndex = 1; PageIndex<S.PageCount+1;PageIndex++)
            {
                iPage.Items.Add (new ListItem(PageIndex.ToString()+"页",PageIndex.ToString())); 
            }
        }
        dg1.DataSource=S;
        dg1.DataBind();
    }
    private void bind()
    {
        try
        {
            Exsql.Open();
            string YX_SQL="select * from YX_PinPai";
            SolsaLio_DB s=new SolsaLio_DB();
            DataSet ds;
            ds=s.Db_ds(YX_SQL,"YX_PinPai");
            dg1.DataSource=datalistbind(ds);
            dg1.DataBind();
        }
        catch(Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exsql.Close();
        }
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        
    }
    /// <summary>
    /// Called per brand row to show its category name; an unknown ClassID gives an empty string.
    /// </summary>
    public string RetParent_Name(int ClassID){
        Exsql.Open();
        string Name="";
        string YX_SQL="Select YX_ClassName from YX_ProductClass where YX_ID="+ClassID;
        SqlCommand cmd=new SqlCommand(YX_SQL, Exsql.con);
        // CloseConnection closes the shared connection together with the reader.
        SqlDataReader ss=cmd.ExecuteReader(CommandBehavior.CloseConnection);
        if(ss.Read())
           Name=ss[0].ToString();
        ss.Close();
        Exsql.Close();
        return Name;
    }
}
