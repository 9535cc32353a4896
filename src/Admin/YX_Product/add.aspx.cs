/*
 * Manages a tree of product categories stored in yx_productclass: it lists and searches them, adds
 * one, moves one under another parent, swaps one with its previous sibling, deletes one, toggles a
 * home-page flag and assigns a channel. Page_Load dispatches on the action query value on the
 * first request only, while the add, move and channel forms post back to the three button
 * handlers. Each row carries its parent id, a comma-separated ancestor path starting with 0, a
 * depth, a root group id, an order inside that root, a child count and previous/next sibling ids.
 * Listing sorts by root then order, so every write here recomputes these columns together to keep
 * each subtree listed right after its head.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;
public partial class Admin_YX_Product_add : System.Web.UI.Page 
{
    /// <summary>
    /// Search text for classbind; it stays empty, meaning no filter, unless the default branch of
    /// Page_Load copies it from the request.
    /// </summary>
    string keyword = "";
    /// <summary>
    /// Search mode for classbind: "1" matches the keyword as an id, "2" as a name substring; any
    /// other value with a keyword applies no filter.
    /// </summary>
    string searchtype = "1";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Actions run only on the first request; on postback the button handlers do the work
        // instead.
        if (!Page.IsPostBack)
        {            
            string keyaction = Request.QueryString["action"];
            // Convert.ToInt32 turns a missing yx_id (null) into 0, while a non-numeric value
            // throws a FormatException before any branch runs.
            int id = Convert.ToInt32(Request.QueryString["yx_id"]);
            switch (keyaction)
            {
                // Keeps the id in HiddenField1, where Button1_Click reads it back, then fills the
                // name and ancestor labels through move and the parent picker markup through ss1.
                case "move":
                    HiddenField1.Value = id.ToString();
                    Panel1.Visible = false;
                    Panel2.Visible = false;
                    move(id);
                    Label3.Text = ss1();
                    break;
                // Shows only the add form, whose submit is handled by Button1_Click2.
                case "add":
                    Panel1.Visible = true;
                    Panel3.Visible = false;
                    Panel2.Visible = false;
                    break;
                // The up and down actions both end in uporder, which swaps a category with its
                // previous sibling.
                case "uporder":
                    typemove("up");
                    break;
                case "down":
                    typemove("down");
                    break;
                case "del":
                    delclass();
                    break;
                // Keeps the id for the channel form so Button3_Click can read it from the request.
                case "Channel":
                    this.Panel1.Visible = false;
                    this.Panel3.Visible = false;
                    this.Panel2.Visible = false;
                    panel4.Visible = true;
                    YX_id.Value = id.ToString();
                    break;
                case "Defaulty":
                    this.Panel1.Visible = false;
                    this.Panel3.Visible = false;
                    Defaulty();
                    break;
                case "Defaultn":
                    this.Panel1.Visible = false;
                    this.Panel3.Visible = false;
                    Defaultn();
                    break;
                // With no recognised action the page shows the searchable list; Request[...]
                // checks query string, form, cookies and server variables in turn.
                default:
                    Panel1.Visible = false;
                    Panel3.Visible = false;
                    if (Request["keyword"] != null)
                    {
                        keyword = Request["keyword"];
                    }
                    if (Request["searchtype"] != null)
                    {
                        searchtype = Request["searchtype"];
                    }
                    classbind();
                    break;
            }
        }
    }

    /// <summary>
    /// Sets the home-page flag ProC_Index to 1, which Channel reads to choose between its two
    /// links; Defaultn below does the same with 0.
    /// </summary>
    private void Defaulty()
    {
        // Only an empty value is skipped; an absent key yields null, passes this test and converts
        // to 0 in the update.
        if (Request.QueryString["yx_id"] != "")
        {
            YX_sql sql = new YX_sql();
            sql.YX_ExecSql("update yx_productclass set ProC_Index=1 where yx_id=" + Convert.ToInt32(Request.QueryString["yx_id"]));
            // Writes an alert script that also sends the browser back to this page, so the list
            // reloads with the new flag.
            Response.Write("<script>alert('设置成功！');window.location.href='add.aspx?YX_SF=Manage'</script>");
        }
    }
    private void Defaultn()
    {
        if (Request.QueryString["yx_id"] != "")
        {
            YX_sql sql = new YX_sql();
            sql.YX_ExecSql("update yx_productclass set ProC_Index=0 where yx_id=" + Convert.ToInt32(Request.QueryString["yx_id"]));
            Response.Write("<script>alert('设置成功！');window.location.href='add.aspx?YX_SF=Manage'</script>");
        }
    }

    //绑定栏目
    private void classbind()
    {
        // Builds the list query and binds it to dg1; the keyword is always passed as both
        // parameters, even when the SQL uses neither.
        YX_sql mysql = new YX_sql();
        string mysqlstr;
        mysqlstr = "select * from YX_productclass";
        if (keyword != "")
        {
            // Example: keyword "12" with type 1 selects the row with yx_id 12, and with type 2
            // selects names containing "12".
            if (searchtype == "1")
            {
                mysqlstr = mysqlstr + " where yx_id=@yx_id";
            }
            else if (searchtype == "2")
            {
                mysqlstr = mysqlstr + " where yx_classname like @keyword";
            }
        }
        // Sorting by root group, then order, lists each top-level category followed by its whole
        // subtree in display order.
        mysqlstr = mysqlstr + " order by YX_RootID,YX_OrderID";
        SqlCommand cmd = new SqlCommand(mysqlstr, mysql.con); 	//定义SqiCommand对象实例cmd
        int yx_id;
        // TryParse leaves yx_id at 0 when the keyword is not a number, so an id search for text
        // looks for id 0.
        int.TryParse(keyword, out yx_id);
        cmd.Parameters.AddWithValue("@yx_id", yx_id);
        cmd.Parameters.AddWithValue("@keyword", "%" + keyword + "%");
        SqlDataAdapter adapter = new SqlDataAdapter();		    //定义SqlDataAdapter对象实例adapter
        adapter.SelectCommand = cmd;							//通过Command对象填充
        DataSet myds = new DataSet();
        adapter.Fill(myds, "tb");
        dg1.DataSource = myds.Tables["tb"].DefaultView;
        dg1.DataBind();
    }
    //绑定下级栏目
    public string strclass(int classid)
    {
        YX_sql mysql = new YX_sql();
        string classsql;
        if (classid == 0)
            classsql = "select * from YX_productclass order by YX_RootID,YX_OrderID";
        else
            classsql = "select * from YX_productclass where YX_id='" + classid + "'";
        SqlCommand cmd = new SqlCommand(classsql, mysql.con); 	//定义SqiCommand对象实例cmd
        SqlDataAdapter adapter = new SqlDataAdapter();		    //定义SqlDataAdapter对象实例adapter
        adapter.SelectCommand = cmd;							//通过Command对象填充
        DataSet myds = new DataSet();
        adapter.Fill(myds, "tb");
        DataTable mydt = myds.Tables["tb"];
        string strclass = "";
        for (int myforeach = 0; myforeach < mydt.Rows.Count; myforeach++)
        {
            DataRow dr = mydt.Rows[myforeach];
            if (mydt.Rows.Count > 0)
            {

                int depath = Convert.ToInt32(dr["YX_depath"]);
                // For depth d, the loop emits d-1 tree_line3 images, then tree_line2 when the row
                // has no next sibling or tree_line1 when it has one, then the folder icon.
                // Example: depth 2 with a next sibling gives line3, line1, folder.
                if (depath > 0)
                {
                    for (int k = 1; k <= depath; k++)
                    {
                        if (k == depath)
                        {
                            strclass = strclass + dep(depath);
                            if (Convert.ToInt32(dr["YX_Nextid"]) == 0)
                            {
                                strclass = strclass + "<img src=../images/tree_line2.gif>";
                            }
                            else
                            {
                                strclass = strclass + "<img src=../images/tree_line1.gif>";
                            }
                            strclass = strclass + child(Convert.ToInt32(dr["YX_child"]));	//显示栏目树形加减按钮
                        }
                        else
                        {
                            strclass = strclass + "<img src=../images/tree_line3.gif>";
                        }

                    }
                }
                else
                {
                    // Top-level rows get only the folder icon, with no connector lines.
                    strclass = strclass + child(Convert.ToInt32(dr["YX_child"]));		//显示栏目树形加减按钮
                }
                // Rows with parent id 0 get a bold tag prepended before the name.
                if (Convert.ToInt32(dr["yx_parentid"]) == 0)
                {
                    strclass = strclass + "<b>";
                }
                // The name is followed by the child count, e.g. "Shoes(3)".
                strclass = strclass + dr["YX_ClassName"] + "(" + Convert.ToInt32(dr["yx_child"]) + ")";
            }
        }
        return strclass;

    }

    //移动目录
    public string ss1()
    {
        YX_sql mysql = new YX_sql();

        // The connection is opened here because ExecuteReader needs an open one;
        // CommandBehavior.CloseConnection then closes it when dr.Close runs.
        mysql.Open();
        int iClassID;
        iClassID = Convert.ToInt32(Request.QueryString["yx_id"]);
        string strselected = "";
        string classsql = "select * from YX_productClass order by YX_RootID,YX_OrderID";
        SqlCommand cmd = new SqlCommand(classsql, mysql.con); 	//定义SqiCommand对象实例cmd
        SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
        string str;
        str = "<select id=classroot2 name=classroot2 runat=server style='width:280px' size=30>";
        // The first option, value 0, stands for "no parent", which Button1_Click treats as a move
        // to the top level.
        str = str + "<option value=0>一级分类</option>";
        while (dr.Read())
        {
            string strspace = null;
            // The category being moved is marked selected, so submitting without a change posts
            // its own id and is rejected in Button1_Click.
            if (iClassID == Convert.ToInt32(dr["YX_ID"]))
            {
                strselected = "selected";
            }
            else
            {
                strselected = "";
            }
            str = str + "<option value=" + dr["YX_ID"].ToString() + "  " + strselected + ">";
            if (Convert.ToInt16(dr["YX_ParentID"]) == 0)
            {
                str = str + "&nbsp;" + dr["YX_ClassName"].ToString();
            }
            else
            {
                int i;
                int j;
                //固定字符串
                i = Convert.ToInt16(dr["YX_DePath"]);
                // Each depth level adds two non-breaking spaces before the branch mark; a depth-2
                // row is indented by four.
                for (j = 0; j < i; j++)
                {
                    strspace = strspace + "&nbsp;&nbsp;";
                }
                str = str + strspace + "├" + dr["YX_ClassName"].ToString();
            }
            str = str + "</option>";
        }
        dr.Close();
        str = str + "</select>";
        return str;
    }

    private string dep(int dep)
    {
        string strdep = "";
        for (int i = 0; i < dep; i++)
        {
            strdep = strdep + "";
        }
        return strdep;
    }
    /// <summary>
    /// Picks tree_folder3 for a category with no children and tree_folder4 for one that has
    /// children.
    /// </summary>
    private string child(int child)
    {
        string strchild = "";
        if (child == 0)
        {
            strchild = strchild + "<img src=../images/tree_folder3.gif>";
        }
        else
        {
            strchild = strchild + "<img src=../images/tree_folder4.gif>";
        }
        return strchild;

    }
    //移动栏目
    private void move(int classid)
    {
        YX_sql mysql = new YX_sql();
        string sqlstr = "select * from YX_productclass where yx_id=" + classid + "";
        SqlCommand cmd = new SqlCommand(sqlstr, mysql.con); 	//定义SqiCommand对象实例cmd
        SqlDataAdapter adapter = new SqlDataAdapter();		    //定义SqlDataAdapter对象实例adapter
        adapter.SelectCommand = cmd;							//通过Command对象填充
        DataSet myds = new DataSet();
        adapter.Fill(myds, "tb");
        DataTable mydt = myds.Tables["tb"];
        // Rows[0] throws IndexOutOfRangeException when no row has this id.
        DataRow dr = mydt.Rows[0];
        lm.Text = dr["yx_classname"].ToString();
        string yx_parentpath = dr["yx_parentpath"].ToString();
        string[] stryx1;
        string sstrs;
        SqlDataReader sqldr;
        int i;
        // Example: path "0,3,7" is split into 0, 3 and 7; each id that has a row adds its name,
        // giving "Name3>>Name7>>" when no row has id 0.
        stryx1 = yx_parentpath.Split(',');
        sstrs = "";
        sqldr = null;
        for (i = 0; i < stryx1.Length; i++)
        {
            sqlstr = ("select YX_classname from YX_productclass where yx_id=" + stryx1[i] + "");
            sqldr = mysql.Re_dr(sqlstr);
            if (sqldr.Read())
            {
                sstrs = sstrs + sqldr[0].ToString() + ">>";
            }

            sqldr.Close();
        }
        sslm.Text = sstrs;
    }
    /// <summary>
    /// Adds a category under the parent picked in the classroot form field, or at the top level
    /// when it is 0. The new row goes right after the parent's whole subtree in the parent's root
    /// group, is linked after the last existing sibling, and later rows in that root have their
    /// order shifted up by one.
    /// </summary>
    public void Button1_Click2(Object sender, EventArgs e)
    {
        int id;
        string strclassname;
        int tmpOrderID = 0, i;
        string strAllParentPath = "0";
        string strParentClassName = "";
        int tmpDepath = 0;
        int tmpRootID = 0, tmpParentPrevID = 0;
        string strParentPath;
        // The path is cleared here so that a top-level add falls through to "0" below, while a
        // child add builds it from the parent.
        strAllParentPath = "";
        // Single quotes are doubled because the name is spliced into quoted SQL literals for both
        // the duplicate check and the insert.
        strclassname = ClassName.Text.Replace("'", "''");
        int iselectclassid;
        // A missing field converts to 0, meaning top level; Convert.ToInt16 throws an
        // OverflowException for ids above 32767.
        iselectclassid = Convert.ToInt16(Request.Form["classroot"]);	//所属栏目
        if (strclassname == "")
        {
            DrabeTra.DrabeTra_fc.Show_Msg("名称不能为空!");
        }
        YX_sql mysql = new YX_sql();
        // The new id is one above the current maximum id, and a new top-level category gets a root
        // group one above the current maximum root.
        int rootID = mysql.YX_Execint("select Max(yx_id) From yx_productClass");
        id = rootID + 1;
        int iMaxrootID = mysql.YX_Execint("select Max(yx_rootid) From yx_productClass");
        tmpRootID = iMaxrootID + 1;

        if (iselectclassid > 0)
        {
            SqlDataReader myss = mysql.Re_dr("select * From yx_productClass where yx_id=" + iselectclassid + "");
            if (!myss.Read())
            {
                myss.Close();
                DrabeTra.DrabeTra_fc.Show_Msg("所属栏目已经被删除!");
            }
            else
            {
                // A child inherits the parent's root group and starts from its depth, path and
                // order; the parent's own id is appended to the path.
                tmpRootID = Convert.ToInt32(myss["yx_RootID"]);
                strParentClassName = myss["yx_ClassName"].ToString();
                tmpDepath = Convert.ToInt32(myss["yx_Depath"]);
                strAllParentPath = myss["yx_ParentPath"].ToString();
                int tmpChild;
                tmpChild = Convert.ToInt32(myss["yx_Child"]);
                strAllParentPath = strAllParentPath + "," + iselectclassid + "";
                tmpOrderID = Convert.ToInt32(myss["yx_OrderID"]);
                myss.Close();
                myss.Dispose();
                // When the parent already has children, the child with the largest order becomes
                // the new row's previous sibling.
                if (tmpChild > 0)
                {
                    tmpOrderID = mysql.YX_Execint("select Max(yx_OrderID) From yx_productclass where yx_ParentID=" + iselectclassid + "");
                    tmpParentPrevID = mysql.YX_Execint("select yx_id from yx_productclass where yx_ParentID=" + iselectclassid + " and yx_OrderID=" + tmpOrderID + "");
                    SqlDataReader dr;
                    // Direct children have a path equal to the parent path plus the parent id, so
                    // this pattern with a trailing ",%" matches only deeper descendants; taking
                    // the larger of both maxima puts the new row after the whole last subtree.
                    dr = mysql.Re_dr("select Max(yx_OrderID) as orderid From yx_productclass where yx_ParentPath like '" + strAllParentPath + ",%'");
                    if (dr.Read() && dr["orderid"] != DBNull.Value)
                    {
                        if (Convert.ToInt32(dr["orderid"]) > tmpOrderID)
                            tmpOrderID = Convert.ToInt32(dr["orderid"]);
                    }
                    dr.Close();
                }
                else
                {
                    tmpParentPrevID = 0;
                }
            }
        }
        else
        {
            if (iMaxrootID > 0)
            {
                // A new top-level category follows the top row of the highest root group, which
                // becomes its previous sibling.
                tmpParentPrevID = mysql.YX_Execint("select yx_id from yx_productclass where yx_RootID=" + iMaxrootID + " and yx_Depath=0");
            }
            else
            {
                tmpParentPrevID = 0;
            }
        }
        string strsql;
        strsql = "Select * From yx_productclass Where yx_ParentID=" + iselectclassid + " AND yx_ClassName='" + strclassname + "'";
        SqlDataReader strDR;
        strDR = mysql.Re_dr(strsql);
        // Any existing row with the same name under the same parent stops the add with a message
        // and ends the response.
        if (strDR.Read())
        {
            if (iselectclassid == 0)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("已经存在一级栏目!");
                Response.End();
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg(strParentClassName + "中已经存在子栏目");
                Response.End();
            }
        }
        strDR.Close();
        if (iselectclassid > 0)
        {
            // A child sits one level below its parent; a top-level row has depth 0.
            tmpDepath = tmpDepath + 1;
        }
        else
        {
            tmpDepath = 0;
        }

        if (strAllParentPath == "")
        {
            strAllParentPath = "0";
        }
        strsql = "insert into yx_productclass(YX_ID,YX_ClassName,YX_ParentID,YX_ParentPath,YX_DePath,YX_RootID,YX_Child,YX_PrevID,YX_NextID,YX_OrderID) values("
        + id + ",'" + strclassname + "'," + iselectclassid + ",'" + strAllParentPath + "'," + tmpDepath + ","
        + tmpRootID + ",0," + tmpParentPrevID + ",0," + tmpOrderID + ")";
        mysql.YX_ExecSql(strsql);
        // Links the previous sibling forward to the new row; the new row was inserted with NextID
        // 0, making it the last sibling.
        if (tmpParentPrevID > 0)
        {
            mysql.YX_ExecSql("update yx_productclass set yx_NextID=" + id + " where yx_id=" + tmpParentPrevID + "");
        }
        if (iselectclassid > 0)
        {
            // Order of these steps matters: rows after the anchor shift first, and the new row,
            // stored with the anchor value itself, is not shifted. Example: parent order 5 with
            // descendants 6..9 gives anchor 9; rows above 9 move up one, and the new row then gets
            // 10.
            mysql.YX_ExecSql("update yx_productclass set yx_child=yx_child+1 where yx_id=" + iselectclassid + "");

            mysql.YX_ExecSql("update yx_productclass set yx_OrderID=yx_OrderID+1 where yx_rootid=" + tmpRootID + " and yx_OrderID>" + tmpOrderID + "");
            mysql.YX_ExecSql("update yx_productclass set yx_OrderID=" + tmpOrderID + "+1 where yx_id=" + id + "");
        }
        DrabeTra.DrabeTra_fc.Show_Msg("操作成功!", "add.aspx?action=add");

    }
    /// <summary>
    /// Moves the category in HiddenField1 under the parent chosen in classroot2 (0 for top level).
    /// It validates the choice, unlinks the row from its siblings and then handles three cases:
    /// child to top level, child to another parent, and top-level row to a parent, rewriting depth,
    /// root, path, order and sibling links for the row and its whole subtree.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {

        YX_sql mysql = new YX_sql();
        int slectID;
        slectID = Convert.ToInt32(Request["HiddenField1"]);
        int iselectclassid;
        iselectclassid = Convert.ToInt32(Request["classroot2"]);
        int ioldrootid;
        string stroldpath;
        int ioldDepath;
        int ioldCount;
        string tmpnewparentpath;
        int iprevid;
        int inextid; //选择的队列上下id

        SqlDataReader myreader;
        myreader = mysql.Re_dr("select * from yx_productclass where yx_id=" + slectID + "");
        int iparentid = 0;
        int irootid = 0;
        string sparentpath = "";
        iprevid = 0;
        inextid = 0;
        ioldCount = 0;
        tmpnewparentpath = "";
        ioldDepath = 0;
        ioldrootid = 0;
        // All these values stay at 0 or empty when no row has the selected id.
        if (myreader.Read())
        {
            iparentid = Convert.ToInt32(myreader["yx_parentid"]);
            irootid = Convert.ToInt32(myreader["yx_rootid"]);
            sparentpath = myreader["yx_parentpath"].ToString();
            ioldDepath = Convert.ToInt32(myreader["yx_Depath"]);
            ioldCount = Convert.ToInt32(myreader["yx_Child"]);
            ioldrootid = Convert.ToInt32(myreader["yx_RootID"]);
            tmpnewparentpath = myreader["yx_ParentPath"].ToString();
            iprevid = Convert.ToInt32(myreader["yx_PrevID"]);
            inextid = Convert.ToInt32(myreader["yx_NextID"]);
        }

        myreader.Close();
        // Choosing top level for a row that is already top level is refused.
        if (iselectclassid == 0 && iparentid == 0)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("已经是最顶级分类");
        }
        if (iparentid != iselectclassid)
        {
            if (slectID == iselectclassid)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("所属栏目不能为自己");
            }
            // For a top-level row, every descendant shares its root group, so a target in the same
            // root is one of its own descendants.
            if (iparentid == 0)		//原父栏目是一级栏目
            {
                if (iselectclassid > 0)	//修改后不是一级栏目
                {
                    int strRootID;
                    strRootID = mysql.YX_Execint("select yx_rootid From yx_productclass where yx_id=" + iselectclassid + "");
                    if (irootid == strRootID)
                    {
                        DrabeTra.DrabeTra_fc.Show_Msg("不能指定该栏目的下属栏目作为所属栏目");
                    }
                }
            }
            else
            {
                // For a nested row, a target whose path equals or begins with the row's path plus
                // its own id is a descendant, and picking it is refused.
                SqlDataReader yifu = mysql.Re_dr("select yx_id From yx_productclass where (yx_ParentPath='" + sparentpath + "," + slectID + "' or yx_ParentPath like '" + sparentpath + "," + slectID + ",%') and yx_id=" + iselectclassid + "");
                if (yifu.Read())
                {
                    yifu.Close();
                    DrabeTra.DrabeTra_fc.Show_Msg("您不能指定该栏目的下属栏目作为所属栏目");
                }

                yifu.Close();
            }
        }
        int imoveid; //刚才移动的id
        // imoveid is the old parent whose child count drops after the move; for a top-level row it
        // is the row itself.
        if (iparentid == 0)
        {
            imoveid = slectID;
        }
        else
        {
            imoveid = iparentid;
        }

        int iothe = 0;
        int maxroot;
        SqlDataReader get1;
        get1 = mysql.Re_dr("select max(yx_rootid) From yx_productclass");
        if (get1.Read())
        {

            if (get1[0] == null)
            {
                maxroot = 0;
            }
            else
            {
                maxroot = Convert.ToInt32(get1[0]);
            }

        }
        else
        {
            maxroot = 0;
        }
        get1.Close();
        // When the new parent equals the old parent, nothing is changed and only the success
        // message is shown.
        if (imoveid != iselectclassid)
        {

            // Unlinks the row by joining its previous and next siblings directly, before it is
            // linked in at the new place.
            if (iprevid > 0)
            {

                mysql.YX_ExecSql("update yx_productclass set yx_NextID=" + inextid + " where yx_id=" + iprevid + "");

            }
            if (inextid > 0)
            {
                mysql.YX_ExecSql("update yx_productclass set yx_PrevID=" + iprevid + " where yx_id=" + inextid + "");

            }

            // Child to top level: the top row of the highest root group becomes the previous
            // sibling, and the moved row starts a new root group one above it.
            if (iparentid > 0 && iselectclassid == 0)//转入一级
            {
                iprevid = mysql.YX_Execint("select yx_id from yx_productclass where yx_RootID=" + maxroot + " and yx_Depath=0");

                mysql.YX_ExecSql("update yx_productclass set yx_nextid=" + slectID + " where yx_RootID=" + maxroot + " and yx_Depath=0");


                maxroot = maxroot + 1;

                // The moved row itself becomes depth 0, order 0, with path "0" and no parent.
                mysql.YX_ExecSql("update yx_productclass set yx_depath=0,yx_OrderID=0,yx_rootid=" + maxroot + ",yx_parentid=0,yx_ParentPath='0',yx_PrevID=" + iprevid + ",yx_NextID=0 where yx_ID=" + slectID + "");



                // The descendants read below still carry the old path, so they are found with the
                // old parent path plus the moved id.
                if (ioldCount > 0)//移走时带有子栏目
                {
                    tmpnewparentpath = tmpnewparentpath + ",";
                    string strSQL;
                    strSQL = "select * From yx_productclass where yx_ParentPath='" + tmpnewparentpath + slectID + "' or yx_ParentPath like '" + tmpnewparentpath + slectID + ",%'";

                    SqlDataAdapter adapterproc = new SqlDataAdapter(strSQL, mysql.con); 	//定义SqlDataAdapter对象实例adapter
                    DataSet setproc = new DataSet();
                    adapterproc.Fill(setproc, "tabn1");
                    DataTable tableproc = setproc.Tables["tabn1"];
                    string allpath;
                    for (int myforeach = 0; myforeach < tableproc.Rows.Count; myforeach++)
                    {
                        DataRow drproc = tableproc.Rows[myforeach];
                        // Replacing the old prefix "…,id's old parent path," with "0," keeps the part
                        // of each descendant's path from the moved node down under the top level.
                        // Each depth then drops by the moved node's old depth.
                        allpath = drproc["yx_ParentPath"].ToString().Replace(tmpnewparentpath, "0,");
                        mysql.Executesql("update yx_productclass set yx_depath=yx_depath-" + ioldDepath + ",yx_rootid=" + maxroot + ",yx_ParentPath='" + allpath + "' where yx_id=" + Convert.ToInt32(drproc["yx_id"]) + "");
                    }
                }
                // The old parent loses one child; the new top-level position needs no parent
                // count.
                mysql.Executesql("update yx_productclass set yx_child=yx_child-1 where yx_id=" + imoveid + "");

            }
            else if (iparentid > 0 && iselectclassid > 0)
            {
                // Child to another parent: iothe counts the moved row's descendants so that room
                // for the row plus all of them can be made in the target root.
                tmpnewparentpath = tmpnewparentpath + ",";
                iothe = mysql.YX_Execint("select count(*) From yx_productclass where yx_ParentPath='" + tmpnewparentpath + slectID + "' or yx_ParentPath like '" + tmpnewparentpath + slectID + ",%'");
                SqlDataReader moveclass;
                moveclass = mysql.Re_dr("select * From yx_productclass where yx_id=" + iselectclassid + "");
                int ich = 0;
                int ipid = 0;
                int inewrootid = 0;
                int itmpid = 0;
                int itmpdep = 0;
                string spath = "";
                if (moveclass.Read())
                {
                    ich = Convert.ToInt32(moveclass["yx_child"]);
                    ipid = Convert.ToInt32(moveclass["yx_id"]);
                    itmpid = Convert.ToInt32(moveclass["yx_orderid"]);
                    inewrootid = Convert.ToInt32(moveclass["yx_rootid"]);
                    spath = moveclass["yx_parentpath"].ToString();
                    itmpdep = Convert.ToInt32(moveclass["yx_depath"]);

                }
                moveclass.Close();

                int maxorderid;
                // As in Button1_Click2, the anchor is the largest order in the target's subtree,
                // and its last direct child becomes the previous sibling; with no children the
                // anchor is the target's own order.
                if (ich > 0)//底下有子元素
                {
                    maxorderid = mysql.YX_Execint("select Max(yx_OrderID) From yx_productclass where yx_ParentID=" + ipid + "");
                    iprevid = mysql.YX_Execint("select yx_id from yx_productclass where yx_ParentID=" + ipid + " and yx_OrderID=" + maxorderid + "");

                    mysql.YX_ExecSql("update yx_productclass set yx_nextid=" + slectID + " where yx_ParentID=" + ipid + " and yx_OrderID=" + maxorderid + "");

                    SqlDataReader dr;
                    dr = mysql.Re_dr("select Max(yx_OrderID) From yx_productclass where yx_ParentPath like '" + spath + "," + ipid + ",%'");
                    if (dr.Read() && (dr[0] != DBNull.Value))
                    {
                        if (Convert.ToInt32(dr[0]) > maxorderid)
                            maxorderid = Convert.ToInt32(dr[0]);
                    }
                    dr.Close();
                }
                else
                {
                    iprevid = 0;
                    maxorderid = itmpid;
                }
                // Opens a gap of iothe+1 order values after the anchor in the target root, then
                // puts the moved row at anchor+1, one level below the target.
                mysql.YX_ExecSql("update yx_productclass set yx_OrderID=yx_OrderID+" + iothe + "+1 where yx_rootid=" + inewrootid + " and yx_OrderID>" + maxorderid + "");

                mysql.YX_ExecSql("update yx_productclass set yx_depath=" + itmpdep + "+1,yx_OrderID=" + maxorderid + "+1,yx_rootid=" + inewrootid + ",yx_ParentID=" + iselectclassid + ",yx_ParentPath='" + spath + "," + ipid + "',yx_PrevID=" + iprevid + ",yx_NextID=0 where yx_id=" + slectID + "");
                string strsql;
                // Descendants are read in their old order and renumbered from anchor+2 upward,
                // since i is raised before its first use.
                strsql = "select * From yx_productclass where yx_ParentPath='" + tmpnewparentpath + slectID + "' or yx_ParentPath like '" + tmpnewparentpath + slectID + ",%' order by yx_OrderID";
                SqlDataAdapter adapternext = new SqlDataAdapter(strsql, mysql.con); 	//定义SqlDataAdapter对象实例adapter
                DataSet setnext = new DataSet();
                adapternext.Fill(setnext, "tabn1");
                DataTable tablenext = setnext.Tables["tabn1"];
                int i = 1;
                for (int myforeach = 0; myforeach < tablenext.Rows.Count; myforeach++)
                {
                    i = i + 1;
                    DataRow drnext = tablenext.Rows[myforeach];
                    string str;
                    // Example: row 7 moved from path "0,3" at depth 1 under row 5 (path "0", depth
                    // 0): its child with path "0,3,7" gets "0,5,7" and depth 2-1+0+1=2.
                    str = spath + "," + ipid + "," + drnext["yx_ParentPath"].ToString().Replace(tmpnewparentpath, "");
                    mysql.YX_ExecSql("update yx_productclass set yx_depath=yx_depath-" + ioldDepath + "+" + itmpdep + "+1,yx_OrderID=" + maxorderid + "+" + i + ",yx_rootid=" + inewrootid + ",yx_ParentPath='" + str + "' where yx_ID=" + drnext["yx_id"] + "");
                }
                mysql.YX_ExecSql("update yx_productclass set yx_child=yx_child+1 where yx_id=" + iselectclassid + "");
                mysql.YX_ExecSql("update yx_productclass set yx_child=yx_child-1 where yx_id=" + imoveid + "");
            }
            else //移走一级
            {
                // Top-level row to a parent: the whole old root group, the row included, moves, so
                // iothe counts every row in that root.
                iothe = mysql.YX_Execint("select count(*) From yx_productclass where yx_rootid=" + ioldrootid + "");
                SqlDataReader moveclass;
                moveclass = mysql.Re_dr("select * From yx_productclass where yx_id=" + iselectclassid + "");
                int ich = 0;
                int ipid = 0;
                int inewrootid = 0;
                int itmpid = 0;
                int itmpdep = 0;
                string spath = "";
                if (moveclass.Read())
                {

                    ich = Convert.ToInt32(moveclass["yx_child"]);
                    ipid = Convert.ToInt32(moveclass["yx_id"]);
                    spath = moveclass["yx_parentpath"].ToString();
                    itmpid = Convert.ToInt32(moveclass["yx_orderid"]);
                    inewrootid = Convert.ToInt32(moveclass["yx_rootid"]);
                    itmpdep = Convert.ToInt32(moveclass["yx_depath"]);

                }
                moveclass.Close();
                int maxorderid;
                if (ich > 0)//底下有子元素
                {
                    maxorderid = mysql.YX_Execint("select Max(yx_orderid) From yx_productclass where yx_parentid=" + ipid + "");
                    iprevid = mysql.YX_Execint("select yx_id from yx_productclass where yx_ParentID=" + ipid + " and yx_OrderID=" + maxorderid + "");

                    mysql.YX_ExecSql("update yx_productclass set yx_nextid=" + slectID + " where yx_ParentID=" + ipid + " and yx_OrderID=" + maxorderid + "");

                    SqlDataReader dr;
                    dr = mysql.Re_dr("select Max(yx_OrderID) From yx_productclass where yx_ParentPath like '" + spath + "," + ipid + ",%'");
                    if (dr.Read() && (dr[0] != DBNull.Value))
                    {
                        if (Convert.ToInt32(dr[0]) > maxorderid)
                            maxorderid = Convert.ToInt32(dr[0]);
                    }
                    dr.Close();
                }
                else
                {
                    iprevid = 0;
                    maxorderid = itmpid;
                }
                // Opens room after the anchor in the target root exactly as in the branch above,
                // then sets the moved row's sibling links before the group is rewritten.
                mysql.YX_ExecSql("update yx_productclass set yx_OrderID=yx_OrderID+" + iothe + "+1 where yx_rootid=" + inewrootid + " and yx_OrderID>" + maxorderid + "");

                mysql.YX_ExecSql("update yx_productclass set yx_PrevID=" + iprevid + ",yx_NextID=0 where yx_ID=" + slectID + "");
                string strsql;
                strsql = "select * From yx_productclass where yx_rootid=" + ioldrootid + " order by yx_OrderID";
                SqlDataAdapter adapternext = new SqlDataAdapter(strsql, mysql.con); 	//定义SqlDataAdapter对象实例adapter
                DataSet setnext = new DataSet();
                adapternext.Fill(setnext, "tabn1");
                DataTable tablenext = setnext.Tables["tabn1"];
                int i = 1;
                for (int myforeach = 0; myforeach < tablenext.Rows.Count; myforeach++)
                {
                    i = i + 1;
                    DataRow drnext = tablenext.Rows[myforeach];
                    // The group's top row, the moved row, gets the target as parent and path
                    // target path plus target id; the others keep their path after its leading
                    // "0,". Example: target 5 with path "0": path "0,7" becomes "0,5,7".
                    if (Convert.ToInt32(drnext["yx_parentid"]) == 0)
                    {
                        tmpnewparentpath = spath + "," + ipid;
                        // Depths are raised by the target depth plus one and orders run from
                        // anchor+2 upward in the old order.
                        mysql.YX_ExecSql("update yx_productclass set yx_depath=yx_depath+" + itmpdep + "+1,yx_OrderID=" + maxorderid + "+" + i + ",yx_rootid=" + inewrootid + ",yx_ParentPath='" + tmpnewparentpath + "',yx_parentid=" + iselectclassid + " where yx_ID=" + drnext["yx_id"] + "");
                    }
                    else
                    {
                        string str;
                        str = spath + "," + ipid + "," + drnext["yx_parentpath"].ToString().Substring(2);
                        mysql.YX_ExecSql("update yx_productclass set yx_depath=yx_depath+" + itmpdep + "+1,yx_OrderID=" + maxorderid + "+" + i + ",yx_rootid=" + inewrootid + ",yx_ParentPath='" + str + "' where yx_id=" + drnext["yx_ID"] + "");
                    }
                }
                mysql.YX_ExecSql("update yx_productclass set yx_child=yx_child+1 where yx_ID=" + iselectclassid + "");

            }//移走一级
        }
        DrabeTra.DrabeTra_fc.Show_Msg("移动成功!", "add.aspx");
        Response.End();

    }	//移动结束
    //修改排序- type=up/down,上移动/下移动
    private void typemove(string strmove)
    {
        YX_sql mysql = new YX_sql();
        int iclassid;                                           //需要提前的栏目yx_id
        iclassid = Convert.ToInt32(Request.QueryString["yx_id"]);
        if (strmove == "up")					//栏目向上
        {
            uporder(iclassid);
        }
        else if (strmove == "down")				//栏目向下
        {
            string strsql;
            strsql = "select yx_id from yx_productclass where yx_previd=" + iclassid + "";
            SqlDataReader dr;
            dr = mysql.Re_dr(strsql);
            if (dr.Read())
            {
                int inextid = Convert.ToInt32(dr[0]);
                dr.Close();
                uporder(inextid);
            }
            else
            {
                dr.Close();
                // A row that is no sibling's PrevID is already last and cannot move down.
                DrabeTra.DrabeTra_fc.Show_Msg("你已经在最下级!", "add.aspx");
                Response.End();
            }
        }
    }
    /// <summary>
    /// Swaps a category with its previous sibling, the row whose NextID is classid, together with
    /// both subtrees. For top-level rows the two root group ids are exchanged; for nested rows the
    /// order values of the two subtrees are reassigned so that classid's subtree comes first.
    /// </summary>
    private void uporder(int classid)
    {
        YX_sql mysql = new YX_sql();
        int iNextClassID = 0;		//需要修改的栏目的下一个栏目yx_id
        int iPrevClassID = 0;		//需要修改的栏目的上一个栏目yx_id
        int iclasschild = 0;
        int iparentclass = 0;
        int urootclassid = 0;
        int miparentid = 0;				//需要修改的栏目的上一个栏目的父栏目yx_id
        string sparentpath = "", sunparentpath;
        int iunparentclass, iunclasschild, iunparentclassorderid, iunclassorderid;
        int iunchildclass;
        int iunclassid, iunrootclassid;
        string strsql;
        int tmpOrderID = 0, tmp; //临时排序记录
        strsql = "select yx_classname,yx_ParentID,yx_OrderID,yx_ParentPath,yx_child,yx_PrevID,yx_NextID,yx_rootid  from yx_productclass where yx_id=" + classid + "";
        int iminrootid = mysql.YX_Execint("select min(yx_rootid) from yx_productclass");
        SqlDataReader dr;
        dr = mysql.Re_dr(strsql);
        if (dr.Read())
        {
            iparentclass = Convert.ToInt32(dr["yx_parentid"]);
            urootclassid = Convert.ToInt32(dr["yx_rootid"]);
            // The top-level row of the smallest root group and any nested row with no previous
            // sibling are already first, so the request ends with a message.
            if (urootclassid == iminrootid && iparentclass == 0)
            {
                dr.Close();
                DrabeTra.DrabeTra_fc.Show_Msg("你已经在最顶级");
                Response.End();
            }
            if (Convert.ToInt32(dr["yx_PrevID"]) == 0 && iparentclass != 0)
            {
                dr.Close();
                DrabeTra.DrabeTra_fc.Show_Msg("你已经在最顶级!");
                Response.End();
            }
            iNextClassID = Convert.ToInt32(dr["yx_nextid"]);
            iclasschild = Convert.ToInt32(dr["yx_child"]);
            urootclassid = Convert.ToInt32(dr["yx_rootid"]);
            sparentpath = Convert.ToString(dr["yx_parentpath"]);
        }
        dr.Close();
        iunparentclass = 0; iunclasschild = 0; iunparentclassorderid = 0; iunclassorderid = 0; iunclassid = 0; sunparentpath = ""; iunclassorderid = 0; iunrootclassid = 0; iunchildclass = 0;
        strsql = "select yx_id,yx_ParentID,yx_OrderID,yx_ParentPath,yx_child,yx_PrevID,yx_NextID,yx_rootid  from yx_productclass where yx_nextid=" + classid + "";
        SqlDataReader drs;
        drs = mysql.Re_dr(strsql);
        if (drs.Read())
        {
            iunclassid = Convert.ToInt32(drs["yx_id"]);
            // This holds the previous sibling's own PrevID, the row that must point forward to
            // classid after the swap.
            miparentid = Convert.ToInt32(drs["yx_previd"]);
            iunchildclass = Convert.ToInt32(drs["yx_child"]);
            iunclassorderid = Convert.ToInt32(drs["yx_orderid"]);
            iunparentclass = Convert.ToInt32(drs["yx_parentid"]);
            sunparentpath = Convert.ToString(drs["yx_parentpath"]);
            iunrootclassid = Convert.ToInt32(drs["yx_rootid"]);
        }
        drs.Close();
        drs.Dispose();
        int tmpnextid = 0;
        if (iNextClassID != 0)
        {
            // tmpnextid is classid's next sibling, whose PrevID must now name the previous sibling
            // that moves below classid.
            tmpnextid = mysql.YX_Execint("select yx_id from yx_productclass where yx_previd=" + classid + "");
        }
        string strsql1, strsql2, strsql3, strsql4, strsql5, strsql6;
        if (iNextClassID != 0)
        {
            strsql1 = "update yx_productclass set yx_previd=" + iunclassid + " where yx_id=" + tmpnextid + "";
            mysql.YX_ExecSql(strsql1);
        }
        if (miparentid != 0)
        {
            strsql2 = "update yx_productclass set yx_nextid=" + classid + " where yx_id=" + miparentid + "";
            mysql.YX_ExecSql(strsql2);
        }
        // Top-level swap; these updates must run in this order. classid takes the previous
        // sibling's root, then every row of classid's old root joins it, so both groups briefly
        // share that root.
        if (iparentclass == 0)//顶级移动
        {
            strsql3 = "update yx_productclass set yx_previd=" + miparentid + ",yx_nextid=" + iunclassid + ",yx_rootid=" + iunrootclassid + " where yx_id=" + classid + "";
            mysql.YX_ExecSql(strsql3);
            strsql5 = "update yx_productclass set yx_rootid=" + iunrootclassid + " where yx_rootid=" + urootclassid + "";
            mysql.YX_ExecSql(strsql5);
            // The previous sibling then takes classid's old root, and its descendants, picked out
            // by path "0,id" or "0,id,...", follow it.
            strsql4 = "update yx_productclass set yx_previd=" + classid + ",yx_nextid=" + iNextClassID + ",yx_rootid=" + urootclassid + " where yx_id=" + iunclassid + "";
            mysql.YX_ExecSql(strsql4);
            strsql6 = "update yx_productclass set yx_rootid=" + urootclassid + " where yx_rootid=" + iunrootclassid + " and (yx_parentpath='0," + iunclassid + "' or yx_parentpath like '0," + iunclassid + ",%')";
            mysql.YX_ExecSql(strsql6);
            DrabeTra.DrabeTra_fc.Show_Msg("修改成功!", "add.aspx");
            Response.End();
        }
        // Nested swap: classid takes the previous sibling's order value, and its descendants are
        // numbered consecutively after it in their old order.
        strsql3 = "update yx_productclass set yx_previd=" + miparentid + ",yx_nextid=" + iunclassid + ",yx_orderid=" + iunclassorderid + " where yx_id=" + classid + "";
        mysql.YX_ExecSql(strsql3);
        tmp = iunclassorderid;
        if (iclasschild > 0)
        {
            string tmpPath;
            tmpPath = sparentpath + "," + classid + "";
            string strsqls;
            strsqls = "select * from yx_productclass where (yx_parentpath='" + tmpPath + "' or yx_parentpath like '" + tmpPath + ",%') and yx_rootid=" + urootclassid + " order by yx_orderid  ";
            SqlDataAdapter adapterproc = new SqlDataAdapter(strsqls, mysql.con); 	//定义SqlDataAdapter对象实例adapter
            DataSet setproc = new DataSet();
            adapterproc.Fill(setproc, "sontab");
            DataTable tableproc = setproc.Tables["sontab"];
            DataRow drproc = null;
            int myforeach;
            for (myforeach = 0; myforeach < tableproc.Rows.Count; myforeach++)
            {
                drproc = tableproc.Rows[myforeach];
                tmp = tmp + 1;
                mysql.YX_ExecSql("update yx_productclass set yx_orderid=" + tmp + " where yx_id=" + Convert.ToInt32(drproc["yx_id"]) + "");

            }

            tmpOrderID = tmp + 1;
        }
        else
        {
            tmpOrderID = tmp + 1;
        }
        // The previous sibling follows classid's subtree, then its own descendants follow it.
        // Example: sibling at 4 with children 5 and 6, classid at 7 with child 8, become classid
        // 4, child 5, sibling 6, children 7 and 8.
        strsql4 = "update yx_productclass set yx_previd=" + classid + ",yx_nextid=" + iNextClassID + ",yx_orderid=" + tmpOrderID + " where yx_id=" + iunclassid + "";
        mysql.YX_ExecSql(strsql4);
        if (iunchildclass > 0)
        {
            string xPath;
            xPath = sunparentpath + "," + iunclassid;
            string strsqlx;
            strsqlx = "select * from yx_productclass where (yx_parentpath='" + xPath + "' or yx_parentpath like '" + xPath + ",%') and yx_rootid=" + iunrootclassid + " order by yx_orderid  ";
            SqlDataAdapter adapterprocx = new SqlDataAdapter(strsqlx, mysql.con); 	//定义SqlDataAdapter对象实例adapter
            DataSet setprocx = new DataSet();
            adapterprocx.Fill(setprocx, "sontab");
            DataTable tableprocx = setprocx.Tables["sontab"];
            DataRow drprocx = null;
            int myforeach;
            for (myforeach = 0; myforeach < tableprocx.Rows.Count; myforeach++)
            {
                drprocx = tableprocx.Rows[myforeach];
                tmpOrderID = tmpOrderID + 1;
                strsql5 = "update yx_productclass set yx_orderid=" + tmpOrderID + " where yx_id=" + Convert.ToInt32(drprocx["yx_id"]) + "";
                mysql.YX_ExecSql(strsql5);
            }

        }
        DrabeTra.DrabeTra_fc.Show_Msg("修改成功!", "add.aspx");
        Response.End();

    }
    //删除单个栏目(执行存储过程)
    private void delclass()
    {
        YX_sql mysql = new YX_sql();
        int classid;
        classid = Convert.ToInt32(Request.QueryString["yx_id"]);			//自动获取id	

        string sql;
        sql = "select yx_child from YX_ProductClass where yx_id=" + classid + "";
        SqlDataReader drchild;
        drchild = mysql.Re_dr(sql);
        if (drchild.Read())
        {

            // Only leaf categories can be removed; one with a nonzero child count ends the request
            // with a message.
            if (Convert.ToInt32(drchild[0]) > 0)
            {
                drchild.Close();
                DrabeTra.DrabeTra_fc.Show_Msg("你所删栏目下还有子栏目，请先删除子栏目!", "add.aspx");
                Response.End();
            }
        }
        drchild.Close();
        mysql.Open();
        YX_sql.YX_ProcedureParameter[] yx_mypar = new YX_sql.YX_ProcedureParameter[1];
        yx_mypar[0].L_dbtPType = SqlDbType.Int;//参数类型
        yx_mypar[0].L_iPSize = 4;//参数大小
        yx_mypar[0].L_obPValue = classid;//参数值
        yx_mypar[0].L_pdDirection = ParameterDirection.Input;//传参方式
        yx_mypar[0].L_strPName = "@id";//参数名
        // The success message is shown only when the procedure call returns 0.
        int i = mysql.YX_PROCEDURE_NonQuery("Pro_deleteProclass", yx_mypar);
        if (i == 0)
        {
            DrabeTra_fc.Show_Msg("删除成功!", "add.aspx");
            Response.End();
        }
    }


    /// <summary>
    /// Returns the home-page toggle and channel links for a top-level category, or an empty string
    /// for any other id.
    /// </summary>
    public string Channel(int id)
    {
        YX_sql mysql = new YX_sql();
        string sql = "select yx_id from yx_productclass where yx_parentid=0 and yx_id=" + id + "";
        // The id comes back greater than 0 only when the row exists and has no parent.
        int i = mysql.YX_Execint(sql);
        string str = "";
        if (i > 0)
        {
            string sql1 = "select ProC_Index from yx_productclass where yx_parentid=0 and yx_id=" + id + "";
            int i1 = mysql.YX_Execint(sql1);
            // A flag of 1 yields a link to the Defaultn action that clears it; any other value
            // yields a link to Defaulty that sets it.
            if (i1 != 1)
            {
                str = "<a href=?action=Defaulty&yx_id=" + id + " title='设置首页显示'>显示</a> <a href=add.aspx?action=Channel&yx_id=" + id + ">频道设置</a> ";
            }
            else
            {
                str = "<a href=?action=Defaultn&yx_id=" + id + " title='取消首页显示'>取消</a> <a href=add.aspx?action=Channel&yx_id=" + id + ">频道设置</a> ";
            }
        }
        return str;
    }
    /// <summary>
    /// Builds a drop-down of channels whose mode is 2, using the channel id as value and its name
    /// as text; the posted ChannelName is read by Button3_Click.
    /// </summary>
    public string SelectChannel()
    {
        YX_sql mysql = new YX_sql();
        string sql = "select yx_id,yx_ChannelName from yx_Channel where yx_ChannelMode=2";
        SqlDataReader datareader = mysql.Re_dr(sql);
        StringBuilder str = new StringBuilder();
        str.Append("<select name=ChannelName>");
        while (datareader.Read())
        {

            str.Append("<option value=" + datareader[0] + ">" + datareader[1] + "</option>");
        }
        datareader.Close();
        str.Append("</select>");
        return str.ToString();
    }
    /// <summary>
    /// Saves the chosen channel id into yx_Channel of the category; a missing or empty yx_id or
    /// ChannelName becomes 0.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        int ID = 0;
        if (Request["yx_id"] != null && Request["yx_id"] != "") { ID = Convert.ToInt32(Request["yx_id"]); }
        YX_sql mysql = new YX_sql();
        int channelname = 0;
        if (Request["ChannelName"] != null && Request["ChannelName"] != "") { channelname = Convert.ToInt32(Request["ChannelName"]); }
        string sql = "update yx_productclass set yx_Channel=" + channelname + " where yx_id=" + ID + "";
        mysql.YX_ExecSql(sql);
        DrabeTra.DrabeTra_fc.Show_Msg("设置成功", "add.aspx");
    }
}
