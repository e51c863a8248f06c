/*
 * Shows a paged GridView of every Products row and keeps the chosen page index in session.
 * Returning to the page therefore reopens the last page viewed. Paging events store the new index
 * and rebind, and the first load reads the stored index before binding.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace WeeklyPollDemoWebApps
{
    public partial class GridViewDelima : System.Web.UI.Page
    {

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {


            // Binding only on the first request relies on view state to keep the grid filled on
            // postbacks; paging rebinds on its own.
            if (!Page.IsPostBack)
            {
                if (Session["CurrentPageIndex"] == null)
                {
                    BindData();
                }
                else
                {
                    int pageIndex = (int)Session["CurrentPageIndex"];
                    // PageIndex must be set before BindData so that DataBind renders that page.
                    gvProducts.PageIndex = pageIndex;

                    BindData();
                }
            }
        }


        #endregion

        #region Helping Methods

        
        void BindData()
        {
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["Northwind"].ConnectionString;

            SqlConnection con = new SqlConnection(connectionString);

            // The adapter opens and closes the connection itself during Fill.
            SqlDataAdapter da = new SqlDataAdapter("SELECT * FROm Products", con);

            DataSet ds = new DataSet();

            da.Fill(ds);

            gvProducts.DataSource = ds;
            gvProducts.DataBind();
        }

        #endregion

        #region GridView Events

        protected void gvProducts_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvProducts.PageIndex = e.NewPageIndex;
            
            Session["CurrentPageIndex"] = e.NewPageIndex; 

            BindData();
        }

        #endregion
    }
}
