/*
 * Returns every YX_PinPai row whose YX_ClassID equals the "state" request value as indented XML,
 * written straight to the response. The response then ends, so no page markup follows the XML.
 * Requests without "state" get the normal page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Xml;
using System.Data.SqlClient;

public partial class Admin_YX_Product_RetPinpai : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql=new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["state"] != null)
        {
            string state = Request["state"];
            
            // Convert.ToInt16 turns "state" into a number before it goes into the query. A value
            // that is not numeric, or is outside -32768..32767, throws instead of querying.
            SqlDataAdapter objDataAdapter = new SqlDataAdapter("select * from YX_PinPai where YX_ClassID=" + Convert.ToInt16(state), Exsql.con);
            DataSet objDataSet = new DataSet("PinPai");
            Exsql.Open();
            objDataAdapter.Fill(objDataSet);
            Exsql.Close();
            XmlTextWriter writer = new XmlTextWriter(Response.OutputStream, Response.ContentEncoding);
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 4;
            writer.IndentChar = ' ';
            // The DataSet name "PinPai" becomes the XML root element. Fill was given no table
            // name, so each row is written as a "Table" element.
            objDataSet.WriteXml(writer);
            writer.Flush();
            Response.End();
            writer.Close();
        }
    }
}
