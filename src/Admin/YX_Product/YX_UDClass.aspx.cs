/*
 * Moves one product category one place up or down among its siblings, as the query string asks,
 * and rewrites the table so the tree keeps its order. Each row holds the IDs of its previous and
 * next sibling, a comma-separated ancestor path, a display position (YX_OrderID), a child count
 * and a root number used for top-level groups. A top-level category trades root numbers with its
 * neighbour and has the sibling chain relinked in one parameterised batch. A deeper category
 * trades its block of display positions (itself plus all descendants) with its neighbour's block
 * and relinks the chain through separate updates. Every path that acts writes a script that alerts
 * and returns the browser to the referring page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using DrabeTra;
public partial class Admin_YX_Product_YX_UDClass : System.Web.UI.Page, IRequiresSessionState
{
    /// <summary>
    /// Nothing is written to the response when RteNum rejects YX_MID, or when a category below the
    /// top level gets a Dic value other than Up or Down.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The connection must be open before any SqlCommand below uses Exsql.con.
        Exsql.Open ();
        Page.Title = Application["http"].ToString();
        string Srt=Request.QueryString["Dic"];   //动作
        string ChID=Request.QueryString["YX_MID"];  //类别ID  
        if(DrabeTra_fc.RteNum(ChID)==true)
        {
            // ChID must fit a signed 16-bit integer, or Convert.ToInt16 throws OverflowException;
            // the same range applies to every column read with ToInt16 below.
            string SqlStr = "select * from YX_ProductClass where YX_ID="+Convert.ToInt16(ChID);
            // The referrer is escaped so it can sit inside the JavaScript string literal used for
            // the redirect after each move. A request with no referrer goes back to the tree.
            string Url = HttpUtility.JavaScriptStringEncode(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : "add.aspx");
            //使用的变量
            int PrevID=0;     //上位类ID
            int NextID=0;     //下位类ID
            // Rows are read through Db, while most writes go through Exsql.
            SolsaLio_DB Db=new SolsaLio_DB ();
            DataSet Ds=Db.Db_ds(SqlStr,"temp1");
            int OrderID=1;   //根类排序
            string ParentPath="";  //类排序
            int Child=0;   //是否为子类
            int Counts=0;    //子类数
            // The ID must match a row, or Rows[0] throws. A PrevID or NextID of 0 means there is
            // no sibling on that side.
            PrevID=Convert.ToInt16(Ds.Tables["temp1"].Rows[0]["YX_PrevID"]);
            NextID=Convert.ToInt16(Ds.Tables["temp1"].Rows[0]["YX_NextID"]);
            // This is the path that this category's own children carry: its stored path plus its
            // own ID. For example, "1,3" for ID 7 gives "1,3,7".
            ParentPath=Ds.Tables["temp1"].Rows[0]["YX_ParentPath"].ToString()+","+ChID;
            OrderID=Convert.ToInt16(Ds.Tables["temp1"].Rows[0]["YX_OrderID"]);
            Child=Convert.ToInt16(Ds.Tables["temp1"].Rows[0]["YX_Child"]);
            if(Child>0)
            {
                 // Counts is the number of descendants at all depths. An exact match finds direct
                 // children and the LIKE finds deeper rows. The comma before % keeps "1,3,7" from
                 // matching "1,3,70".
                 SqlStr="select count(*) from YX_ProductClass where (YX_ParentPath='"+ParentPath+"' or YX_ParentPath like '"+ParentPath+",%')";
                 DataSet DsCount=Db.Db_ds(SqlStr,"temp4");
                 Counts=Convert.ToInt16(DsCount.Tables["temp4"].Rows[0][0]);
            }
            // Takes a top-level category that has a sibling on the chosen side. Any Dic value
            // other than Up picks the next sibling here. A top-level category at the edge falls
            // through to the PrevID==0 or NextID==0 exits below.
            if(Convert.ToInt32(Ds.Tables["temp1"].Rows[0]["YX_ParentID"])==0 && (Srt=="Up"?PrevID:NextID)!=0)    //一级类别
            {
                // The tree lists top-level groups by YX_RootID, so the two groups trade YX_RootID,
                // every row of each, and YX_OrderID stays as it is.
                int RootID=Convert.ToInt32(Ds.Tables["temp1"].Rows[0]["YX_RootID"]);
                // Reads the neighbour's links and root number. The reader is closed before the
                // update batch because that batch runs on the same connection.
                SqlCommand Cmd=new SqlCommand("select YX_PrevID,YX_NextID,YX_RootID from YX_ProductClass where YX_ID=@ID",Exsql.con);
                Cmd.Parameters.AddWithValue("@ID",Srt=="Up"?PrevID:NextID);
                SqlDataReader Other=Cmd.ExecuteReader();
                Other.Read();
                // Up/Down name the rows by their final order. Before the swap the chain is
                // DownPrev → Down → Up → UpNext, and after it, DownPrev → Up → Down → UpNext.
                int UpID=Srt=="Up"?Convert.ToInt32(ChID):NextID;       //上移的类
                int DownID=Srt=="Up"?PrevID:Convert.ToInt32(ChID);     //下移的类
                int UpNextID=Srt=="Up"?NextID:Convert.ToInt32(Other["YX_NextID"]);
                int DownPrevID=Srt=="Up"?Convert.ToInt32(Other["YX_PrevID"]):PrevID;
                int OtherRootID=Convert.ToInt32(Other["YX_RootID"]);
                Other.Close();
                // The first statement swaps the root numbers of the two whole groups. The second
                // sets Up.Prev=DownPrev, Down.Prev=Up and UpNext.Prev=Down. The third sets
                // Up.Next=Down, Down.Next=UpNext and DownPrev.Next=Up. An end ID of 0 in the IN
                // lists only matches a row whose YX_ID is 0.
                Cmd=new SqlCommand("update YX_ProductClass set YX_RootID=case YX_RootID when @RootID then @OtherRootID else @RootID end where YX_RootID in (@RootID,@OtherRootID);"
                    +"update YX_ProductClass set YX_PrevID=case YX_ID when @UpID then @DownPrevID when @DownID then @UpID else @DownID end where YX_ID in (@UpID,@DownID,@UpNextID);"
                    +"update YX_ProductClass set YX_NextID=case YX_ID when @UpID then @DownID when @DownID then @UpNextID else @UpID end where YX_ID in (@UpID,@DownID,@DownPrevID)",Exsql.con);
                Cmd.Parameters.AddWithValue("@RootID",RootID);
                Cmd.Parameters.AddWithValue("@OtherRootID",OtherRootID);
                Cmd.Parameters.AddWithValue("@UpID",UpID);
                Cmd.Parameters.AddWithValue("@DownID",DownID);
                Cmd.Parameters.AddWithValue("@UpNextID",UpNextID);
                Cmd.Parameters.AddWithValue("@DownPrevID",DownPrevID);
                Cmd.ExecuteNonQuery();
                // Response.End stops the request, so no later branch runs for this move.
                Response.Write("<script>alert(\"操作成功！\");location.href=\""+Url+"\"</script>");
                Response.End ();
                return;
            }
            Ds.Clear ();
            if(Srt=="Up")    //向上移动
            {
                // Already first among its siblings: nothing changes, but the same success alert is
                // shown.
                if (PrevID==0)    //已到顶部
                {
                    Response.Write("<script>alert(\"操作成功！\");location.href=\""+Url+"\"</script>");      
                    Response.End ();
                    return;
                }
                // Last among siblings, so the category swaps with its previous sibling. Example:
                // the previous sibling is at 5 with 2 descendants (6, 7), and this category is at
                // 8 with 1 descendant (9). This category goes to 8-1-2=5 and its child to 6. The
                // previous sibling goes to 5+1+1=7 and its descendants to 8 and 9.
                if(NextID==0 )  //已到底部
                {
                    SqlStr="select * from YX_ProductClass where YX_ID="+PrevID;
                    DataSet DsPrev=Db.Db_ds(SqlStr,"temp2");
                    //上级数据
                    int POrderID=Convert.ToInt16(DsPrev.Tables["temp2"].Rows[0]["YX_OrderID"]);
                    int PChild=Convert.ToInt16(DsPrev.Tables["temp2"].Rows[0]["YX_Child"]);
                    int PPrevID=Convert.ToInt16(DsPrev.Tables["temp2"].Rows[0]["YX_PrevID"]);
                    int PNextID=Convert.ToInt16(DsPrev.Tables["temp2"].Rows[0]["YX_NextID"]);
                    string PParentPath=DsPrev.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString()+","+PrevID.ToString ();
                    int Pcounts=0 ;
                    if(PChild>0)
                    {
                        SqlStr="select count(*) from YX_ProductClass where (YX_ParentPath='"+PParentPath+"' or YX_ParentPath like '"+PParentPath+",%')";
                        DataSet PrsCount=Db.Db_ds(SqlStr,"temp3");
                        Pcounts=Convert.ToInt16(PrsCount.Tables["temp3"].Rows[0][0]);
                    }
                    //上级数据
                    SqlStr="update YX_ProductClass set YX_OrderID="+(OrderID-1-Pcounts)+",YX_PrevID="+PPrevID+",YX_NextID="+PrevID+" where YX_ID="+ChID;
                    Exsql.Executesql(SqlStr);
                    //本级数据
                    if(Child>0)
                    {
                        // The descendants follow directly after the category, so they shift by the
                        // same amount. The rows are chosen by path rather than by YX_OrderID, so
                        // the overlapping ranges cannot catch rows moved a step earlier.
                        SqlStr="update YX_ProductClass set YX_OrderID=YX_OrderID-1-"+Pcounts+" where (YX_ParentPath='"+ParentPath+"' or YX_ParentPath like '"+ParentPath+",%')";
                        Exsql.Executesql(SqlStr);
                    }
                    //下级数据
                    SqlStr="update YX_ProductClass set YX_OrderID="+(POrderID+Counts+1)+",YX_PrevID="+ChID+",YX_NextID=0 where YX_ID="+PrevID;
                    Exsql.Executesql(SqlStr);
                    //上级子类
                    if(PChild>0)
                    {
                        SqlStr="update YX_ProductClass set YX_OrderID=YX_OrderID+ 1+"+Counts+" where (YX_ParentPath='"+PParentPath+"' or YX_ParentPath like '"+PParentPath+",%')";
                        Exsql.Executesql(SqlStr);
                    }
                    // The sibling before the pair now points forward to this category.
                    SqlStr="update YX_ProductClass set YX_NextID="+ChID+" where YX_ID="+PPrevID;
                    Exsql.Executesql(SqlStr);
                    Response.Write("<script>alert(\"操作成功！\");location.href=\""+Url+"\"</script>");      
                    Response.End ();
                    return;
                }
                // Middle of the list: same block swap as above. It also keeps this category's old
                // NextID, whose PrevID is repointed to the previous sibling at the end.
                if(NextID!=0 && PrevID!=0)
                {
                    SqlStr="select * from YX_ProductClass where YX_ID="+PrevID;
                    DataSet DsPrev=Db.Db_ds(SqlStr,"temp3");
                    //上级数据
                    int POrderID=Convert.ToInt16(DsPrev.Tables["temp3"].Rows[0]["YX_OrderID"]);
                    int PChild=Convert.ToInt16(DsPrev.Tables["temp3"].Rows[0]["YX_Child"]);
                    int PPrevID=Convert.ToInt16(DsPrev.Tables["temp3"].Rows[0]["YX_PrevID"]);
                    int PNextID=Convert.ToInt16(DsPrev.Tables["temp3"].Rows[0]["YX_NextID"]);
                    string PParentPath=DsPrev.Tables["temp3"].Rows[0]["YX_ParentPath"].ToString()+","+PrevID.ToString ();
                    DsPrev.Clear ();
                    int pcounts=0 ;
                    if(PChild>0)
                    {
                        SqlStr="select count(*) from YX_ProductClass where (YX_ParentPath='"+PParentPath+"' or YX_ParentPath like '"+PParentPath+",%')";
                        DataSet PrsCount=Db.Db_ds(SqlStr,"temp_prv");
                        pcounts=Convert.ToInt16(PrsCount.Tables["temp_prv"].Rows[0][0]);
                        PrsCount.Clear ();
                    }
                    //上级数据
                    SqlStr="update YX_ProductClass set YX_OrderID="+(OrderID-1-pcounts)+",YX_PrevID="+PPrevID+",YX_NextID="+PrevID+" where YX_ID="+ChID;
                    Exsql.Executesql(SqlStr);
                    //本级数据
                    if(Child>0)
                    {
                        SqlStr="update YX_ProductClass set YX_OrderID=YX_OrderID-1-"+pcounts+" where (YX_ParentPath='"+ParentPath+"' or YX_ParentPath like '"+ParentPath+",%')";
                        Exsql.Executesql(SqlStr);
                    }
                    //下级数据
                    SqlStr="update YX_ProductClass set YX_OrderID="+(POrderID+Counts+1)+",YX_PrevID="+ChID+",YX_NextID="+NextID+" where YX_ID="+PrevID;
                    Exsql.Executesql(SqlStr);
                    //上级子类
                    if(PChild>0)
                    {
                        SqlStr="update YX_ProductClass set YX_OrderID=YX_OrderID+ 1+"+Counts+" where (YX_ParentPath='"+PParentPath+"' or YX_ParentPath like '"+PParentPath+",%')";
                        Exsql.Executesql(SqlStr);
                    }
                    SqlStr="update YX_ProductClass set YX_NextID="+ChID+" where YX_ID="+PPrevID;
                    Exsql.Executesql(SqlStr);
                    // The old next sibling now follows the previous sibling, so its back link is
                    // updated.
                    SqlStr="update YX_ProductClass set YX_PrevID="+PrevID+" where YX_ID="+NextID;
                    Exsql.Executesql(SqlStr);
                    Response.Write("<script>alert(\"操作成功！\");location.href=\""+Url+"\"</script>");      
                    Response.End ();
                    return;
                }
             }
            else if(Srt=="Down")    //下移
            {
                // Already last: nothing changes, but success is still reported.
                if(NextID==0)    //到底部
                {
                    Response.Write("<script>alert(\"操作成功！\");location.href=\""+Url+"\"</script>");      
                    Response.End ();
                    return;
                }
                // First among siblings, so the category swaps with its next sibling. Example: this
                // category is at 4 with 1 descendant (5), and the next sibling is at 6 with 2
                // descendants (7, 8). This category goes to 4+2+1=7 and its child to 8. The next
                // sibling goes to 6-1-1=4 and its descendants to 5 and 6.
                if(PrevID==0)    //上部
                {
                    SqlStr="select * from YX_ProductClass where YX_ID="+NextID;
                    DataSet DsNext=Db.Db_ds(SqlStr,"temp2");
                    //下级数据
                    int NOrderID=Convert.ToInt16(DsNext.Tables["temp2"].Rows[0]["YX_OrderID"]);
                    int NChild=Convert.ToInt16(DsNext.Tables["temp2"].Rows[0]["YX_Child"]);
                    int NPrevID=Convert.ToInt16(DsNext.Tables["temp2"].Rows[0]["YX_PrevID"]);
                    int NNextID=Convert.ToInt16(DsNext.Tables["temp2"].Rows[0]["YX_NextID"]);
                    string NParentPath=DsNext.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString()+","+NextID.ToString ();
                    int NCounts=0 ;
                    if(NChild>0)
                    {
                        SqlStr="select count(*) from YX_ProductClass where (YX_ParentPath='"+NParentPath+"' or YX_ParentPath like '"+NParentPath+",%')";
                        DataSet DsCount=Db.Db_ds(SqlStr,"temp3");
                        NCounts=Convert.ToInt16(DsCount.Tables["temp3"].Rows[0][0]);
                    }
                    //本级数据
                    SqlCommand Mycmd=new SqlCommand ();
                    // The category moves forward past the next sibling's block (1+NCounts) and
                    // sits between NextID and NNextID.
                    SqlStr="update YX_ProductClass set YX_OrderID="+(OrderID+NCounts+1)+",YX_PrevID="+NextID+",YX_NextID="+NNextID+" where YX_ID="+ChID;
                    Mycmd.CommandText=SqlStr;
                    Mycmd.Connection =Exsql.con;
                    Mycmd.ExecuteNonQuery(); 
                    //本级子类
                    if(Child>0)
                    {
                        SqlStr="update YX_ProductClass set YX_OrderID=YX_OrderID+1+"+NCounts+" where (YX_ParentPath='"+ParentPath+"' or YX_ParentPath like '"+ParentPath+",%')";
                        Mycmd.CommandText =SqlStr;
                        Mycmd.Connection =Exsql.con;
                        Mycmd.ExecuteNonQuery (); 
                    }
                    //下级数据
                    SqlStr="update YX_ProductClass set YX_OrderID="+(NOrderID-Counts-1)+",YX_PrevID=0,YX_NextID="+ChID+" where YX_ID="+NextID;
                    Mycmd.CommandText=SqlStr;
                    Mycmd.Connection =Exsql.con;
                    Mycmd.ExecuteNonQuery(); 
                    //下级子类
                    if(NChild>0)
                    {
                        SqlStr="update YX_ProductClass set YX_OrderID=YX_OrderID- 1-"+Counts+" where (YX_ParentPath='"+NParentPath+"' or YX_ParentPath like '"+NParentPath+",%')";
                        Mycmd.CommandText =SqlStr;
                        Mycmd.Connection =Exsql.con;
                        Mycmd.ExecuteNonQuery (); 
                     }
                    // The sibling after the pair now points back to this category. When NNextID is
                    // 0, this only touches a row whose YX_ID is 0.
                    SqlStr="update YX_ProductClass set YX_PrevID="+ChID+" where YX_ID="+NNextID;
                    Mycmd.CommandText=SqlStr;
                    Mycmd.Connection =Exsql.con;
                    Mycmd.ExecuteNonQuery(); 
                    Response.Write ("<script>alert(\"操作成功！\");location.href=\""+Url+"\"</script>");      
                    Response.End ();
                    return;
                }
                else
                { 
                    // Middle of the list: the same swap with the next sibling, plus a relink of
                    // PrevID's forward pointer.
                    SqlStr="select * from YX_ProductClass where YX_ID="+NextID ;
                    DataSet DsNext=Db.Db_ds(SqlStr,"temp2");
                    //下级数据
                    int NOrderID=Convert.ToInt16(DsNext.Tables["temp2"].Rows[0]["YX_OrderID"]);
                    int NChild=Convert.ToInt16(DsNext.Tables["temp2"].Rows[0]["YX_Child"]);
                    int NPrevID=Convert.ToInt16(DsNext.Tables["temp2"].Rows[0]["YX_PrevID"]);
                    int NNextID=Convert.ToInt16(DsNext.Tables["temp2"].Rows[0]["YX_NextID"]);
                    string NParentPath=DsNext.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString()+","+NextID.ToString ();
                    DsNext.Clear ();
                    int NCounts=0 ;
                    if(NChild>0)
                    {
                        SqlStr="select count(*) from YX_ProductClass where (YX_ParentPath='"+NParentPath+"' or YX_ParentPath like '"+NParentPath+",%')";
                        DataSet DsCount=Db.Db_ds(SqlStr,"temp3");
                        NCounts=Convert.ToInt16(DsCount.Tables["temp3"].Rows[0][0]);
                        DsCount.Clear ();
                    }
                    //本级数据
                    SqlCommand Mycmd=new SqlCommand ();
                    SqlStr="update YX_ProductClass set YX_OrderID="+(OrderID+NCounts+1)+",YX_PrevID="+NextID+",YX_NextID="+NNextID+" where YX_ID="+ChID;
                    Mycmd.CommandText=SqlStr;
                    Mycmd.Connection =Exsql.con;
                    Mycmd.ExecuteNonQuery(); 
                    //本级子类
                    if(Child>0)
                    {
                        SqlStr="update YX_ProductClass set YX_OrderID=YX_OrderID+1+"+NCounts+" where (YX_ParentPath='"+ParentPath+"' or YX_ParentPath like '"+ParentPath+",%')";
                        Mycmd.CommandText =SqlStr;
                        Mycmd.Connection =Exsql.con;
                        Mycmd.ExecuteNonQuery (); 
                    }
                    //下级数据
                    SqlStr="update YX_ProductClass set YX_OrderID="+(NOrderID-Counts-1)+",YX_PrevID="+PrevID+",YX_NextID="+ChID+" where YX_ID="+NextID ;
                    Mycmd.CommandText=SqlStr;
                    Mycmd.Connection =Exsql.con;
                    Mycmd.ExecuteNonQuery(); 
                    //下级子类
                    if(NChild>0)
                    {
                        SqlStr="update YX_ProductClass set YX_OrderID=YX_OrderID- 1-"+Counts+" where (YX_ParentPath='"+NParentPath+"' or YX_ParentPath like '"+NParentPath+",%')";
                        Mycmd.CommandText =SqlStr;
                        Mycmd.Connection =Exsql.con;
                        Mycmd.ExecuteNonQuery (); 
                    }
                    // The sibling before the pair now points forward to the next sibling, which
                    // now comes first.
                    SqlStr="update YX_ProductClass set YX_NextID="+NextID+" where YX_ID="+PrevID;
                    Mycmd.CommandText=SqlStr;
                    Mycmd.Connection =Exsql.con;
                    Mycmd.ExecuteNonQuery(); 
                    SqlStr="update YX_ProductClass set YX_PrevID="+ChID+" where YX_ID="+NNextID;
                    Mycmd.CommandText=SqlStr;
                    Mycmd.Connection =Exsql.con;
                    Mycmd.ExecuteNonQuery(); 
                    Exsql.Close ();
                    Response.Write ("<script>alert(\"操作成功！\");location.href=\""+Url+"\"</script>");      
                    Response.End ();
                 }
             }
        }
    }

    /// <summary>
    /// Closes the shared connection opened in Page_Load. The middle Down branch has already called
    /// Close once.
    /// </summary>
    protected void Page_Unload(object sender, EventArgs e)
    {
        Exsql.Close();
    }

    /// <summary>
    /// One YX_sql per page instance. Its con is shared by every SqlCommand in Page_Load.
    /// </summary>
    private YX_sql Exsql = new YX_sql();
}
