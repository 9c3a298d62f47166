/*
 * Code-behind for a hospital registration page. On the first request it fills the country, state
 * and district lists, and a state change refills the districts. The username check stores the
 * accepted name in session under CheckUser, and submit does not continue unless the current name
 * still matches it. Submit then rejects reference codes that are already registered, can build a
 * mediclaim XML file, and writes the hospital, its address and a Registration row, all linked by
 * the hos_id returned from the first insert. Each query is assigned to qry before ExecuteQueryFill
 * or ExecuteQuery runs, so that assignment must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.IO;

public partial class Adminresistration : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Lists are filled only on the first request so that postbacks keep the user's selections.
        // fillstate must run before filldistrict, because it sets the state selection to "0",
        // which filldistrict then queries by.
        if (!IsPostBack)
        {

            fillcountry();

            fillstate();

            filldistrict();

            lk_new_code_Click(sender, e);
        }



        // These are set on every request. A false return from the client-side function cancels the
        // submit or back postback.
        btnsubmit.Attributes["OnClick"] = "javascript:return User(document.forms[0]);";

        btnback.Attributes["OnClick"] = "javascript:return goback(document.forms[0]);";
    }


    /// <summary>
    /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. O'Neil
    /// becomes O''Neil. A null value gives an empty string.
    /// </summary>
    protected static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }


    /// <summary>
    /// Resolves name under folder and throws unless the result stays inside it. The root gets
    /// exactly one trailing separator, so a sibling folder such as xmlfiles2 fails the prefix test,
    /// and a name like ..\web.config resolves outside the folder and throws.
    /// </summary>
    private static string PathInFolder(string folder, string name)
    {
        string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(Path.Combine(root, name));
        if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
        {
            throw new ArgumentException("Invalid file name.");
        }
        return full;
    }


    protected void fillcountry()
    {


        string qu = "SELECT Count_id,Country FROM Country";

        ds = obj.DataQuery(qu);

        drp_country.DataValueField = "Count_id";

        drp_country.DataTextField = "Country";

        drp_country.DataSource = ds;

        drp_country.DataBind();

        ds.Dispose();



        // The India entry with value 1 is added after DataBind, which replaces the list items, and
        // is made the default selection.
        drp_country.Items.Insert(0, new ListItem("India", "1"));

        drp_country.SelectedValue = "1";
    }


    protected void fillstate()
    {




        string qu = "SELECT State_id,State_nm FROM State";

        ds = obj.DataQuery(qu);

        drp_state.DataValueField = "State_id";

        drp_state.DataTextField = "State_nm";

        drp_state.DataSource = ds;

        drp_state.DataBind();

        ds.Dispose();





        // Both lists get a Select placeholder with value 0. The district placeholder is replaced
        // when filldistrict rebinds.
        drp_state.Items.Insert(0, new ListItem("Select", "0"));

        drp_state.SelectedValue = "0";

        drp_district.Items.Insert(0, new ListItem("Select", "0"));

        drp_district.SelectedValue = "0";

    }


    protected void filldistrict()
    {




        // Loads the districts of the selected state. While the placeholder is selected, this asks
        // for state_id '0'.
        string qu = "SELECT Dist_id,Dist_nm FROM District where state_id='" + SqlText(drp_state.SelectedValue) + "'";

        ds = obj.DataQuery(qu);



        drp_district.DataValueField = "Dist_id";

        drp_district.DataTextField = "Dist_nm";

        drp_district.DataSource = ds;

        drp_district.DataBind();

        ds.Dispose();


        drp_district.Items.Insert(0, new ListItem("Select", "0"));

        drp_district.SelectedValue = "0";

    }

    /// <summary>
    /// The state query is not filtered by country, so a country change only resets state to Select
    /// and reloads districts for that placeholder.
    /// </summary>
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillstate();
        filldistrict();
    }
    protected void DropDownList2_SelectedIndexChanged(object sender, EventArgs e)
    {
        filldistrict();
    }
    protected void Button1_Click(object sender, ImageClickEventArgs e)
    {
        // Session CheckUser holds the name that lkbtnuser_Click last reported as available.
        // Editing the name after the check, or a check that found the name taken (null), stops
        // submission here.
        if (!txtuser_nm.Text.Trim().Equals(Session["CheckUser"]))
        {
            lblmsg.Text = "Check for User Name  availability.";
        }

        else
        {
            if (CodeNumberTextBox.Text != "")
            {


                if (Page.IsValid)
                {
                    int val=0;
                    // Every existing reference number is scanned. A match means the entered code
                    // is already registered, and val=1 then blocks the inserts.
                    qry = "SELECT Reference_Number FROM Registration";
                    ExecuteQueryFill();
                    while (dr.Read())
                    {
                        if ((CodeNumberTextBox.Text == dr["Reference_Number"].ToString()))
                        {
                             val=1;
                            lblmsg.Text = "Wrong Code Number";
                        }
                    }
                            dr.Close();
                // Nothing is written unless the code is unused and the terms box is checked.
                if(val==0 && chk_terms.Checked)
                {
                 System.IO.FileInfo file;
                 string path;
                 string mediclaim;


                // mediclaim holds the chosen radio button's text, which the insert below saves
                // into com_name.
                if (med_notavail.Checked == true)
                {

                    mediclaim = med_notavail.Text;
                }

                else
                {
                    mediclaim = med_avail.Text;

                    string xmlFolder = Server.MapPath(".") + "\\xmlfiles\\";
                    // The target file is named from the hospital name, lower-cased with spaces
                    // turned into underscores (e.g. City Care gives city_care.xml). The template
                    // copy overwrites any existing file of that name.
                    path = PathInFolder(xmlFolder, txthos_nm.Text.Replace(" ", "_").ToLower() + ".xml");
                    file = new FileInfo(Server.MapPath(".") + "\\xmlfiles\\MediclaimLettertohospitals.xml");
                    file.CopyTo(path, true);

                    // Appends the whole content of the file named in txtcompany to the copy, then
                    // deletes that file. The comparison stops that name from pointing at the
                    // template, which would otherwise be read and deleted.
                    using (FileStream fs = new FileStream(path, FileMode.Append))
                    {
                        FileInfo file1 = new FileInfo(PathInFolder(xmlFolder, txtcompany.Text));
                        if (string.Equals(file1.FullName, file.FullName, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new ArgumentException("Invalid file name.");
                        }
                        byte[] buffer;
                        using (FileStream fs1 = file1.OpenRead())
                        {
                            buffer = new byte[fs1.Length];
                            fs1.Read(buffer, 0, (int)fs1.Length);
                        }
                        file1.Delete();
                        fs.Write(buffer, 0, buffer.Length);
                    }
                }


                // The output clause returns the new hos_id as the single result row. It is read
                // below and reused as the key in the address, date and Registration statements.
                qry = "INSERT INTO [dbo].[Hospital_personal_info]( [hos_nm] ,[non_ayur] , [ayur],[hos_dtl],[web_addr],[count_id],[state_id], [dist_id] ,[address] ,[land_mark],[cont_pr],[cont_no] ,[bet_counter],[out_door],[lab],[op],[ot],[ortho],[pyscho],[von],[pvt_ambu] ,[med_avil],[com_name] ,[username] ,[password] ,[cus_support] ,[blood_avail],[re_pass],[email],[Currency])" +

                      "  output inserted.[hos_id] values('"+ SqlText(txthos_nm.Text.Trim()) +"','" + rdb_non_ayur.Checked.ToString() + "','" + rdb_ayur.Checked.ToString() + "','" + SqlText(txthos_details.Text.Trim()) + "','" + SqlText(txtweb_addr.Text.Trim()) + "','" + SqlText(drp_country.SelectedItem.Value.Trim()) + "','" + SqlText(drp_state.SelectedItem.Value.Trim()) + "','" + SqlText(drp_district.SelectedItem.Value.Trim()) + "','" + SqlText(txtaddress.Text.Trim()) +"','" + SqlText(txtland_mark.Text.Trim()) +"','"+ SqlText(txtcontactperson.Text.Trim()) +"','"+ SqlText(txtcontactno.Text.Trim()) +"','" + SqlText(Textbox19.Text.Trim()) + "','"+ SqlText(Textbox3.Text.Trim()) +"','" + SqlText(Textbox1.Text.Trim()) + "','"+ SqlText(Textbox4.Text.Trim()) +"','"+ SqlText(Textbox2.Text.Trim()) +"','"+ SqlText(Textbox5.Text.Trim()) +"','"+ med_notavail.Checked.ToString() +"','"+ ambu_notavail.Checked.ToString() + "','" + ambu_avail.Checked.ToString() + "','" + med_avail.Checked.ToString() + "','" + SqlText(mediclaim) +"','" + SqlText(txtuser_nm.Text.Trim()) +"','"+SqlText(new Cryptography().Encrypt(txtpassword.Text.Trim()))+"','" + SqlText(txtcussupport.Text.Trim()) + "','" + Blood_avail.Checked.ToString() + "','" + SqlText(new Cryptography().Encrypt(txtretype_password.Text.Trim())) + "','" + SqlText(txtemail.Text.Trim()) + "','" + SqlText(drp_currency.SelectedItem.Text.Trim()) + "')";

                ExecuteQueryFill();
                dr.Read();
                int hospital_id = Convert.ToInt32(dr[0]);
                dr.Close();


                qry = "insert into[Hospital_address]([hos_id],[address],[state_id],[count_id],[dist_id],[land_mark],[cont_pr])" +
                        "values(" + hospital_id + ",'" + SqlText(txtaddress.Text.Trim()) + "','" + SqlText(drp_state.SelectedItem.Value) + "','" + SqlText(drp_country.SelectedItem.Value) + "','" + SqlText(drp_district.SelectedItem.Value.Trim()) + "','" + SqlText(txtland_mark.Text.Trim()) + "','" + SqlText(txtcontactperson.Text.Trim())  + "')";

                ExecuteQuery();

                // Sets the registration date in a separate statement after the insert.
                qry=" update Hospital_personal_info set date=getdate() where hos_id=" + hospital_id;
                 ExecuteQuery();

                 // This row records the entered code, so the scan above rejects it on a later
                 // submit. It stores the same encrypted password and links back to the hospital
                 // through user_id = hos_id.
                 qry = "  INSERT INTO [health_tourism].[dbo].[Registration]([type],[Reference_Number],[user_name],[Password],[status],[name],date,user_id)  values('Hospital','" + SqlText(CodeNumberTextBox.Text) + "','" + SqlText(txtuser_nm.Text.Trim()) + "','" + SqlText(new Cryptography().Encrypt(txtpassword.Text.Trim())) + "','Yes','" + SqlText(txthos_nm.Text.Trim()) + "',getdate()," + hospital_id + ")";

                ExecuteQuery();


                // chk_terms is always checked here because of the earlier test. Redirect ends the
                // response, so nothing after it runs.
                if (chk_terms.Checked == true)
                {
                   
                    Session["reg_type"] = "Hospital";
                    Response.Redirect("Sucess.aspx");

                }

            }

                }

                else
                {
                    lblmsg.Text = "Enter code Number";
                }


            }
        }
    }
    protected void med_avail_CheckedChanged(object sender, EventArgs e)
    {



    }
    protected void med_notavail_CheckedChanged(object sender, EventArgs e)
    {
    }
    protected void lkbtnuser_Click(object sender, EventArgs e)
    {
        if (txtuser_nm.Text == "")
        {
            lbluser.Visible = true;

            lbluser.Text = "Enter user Name..";
        }

        else
        {


            // Any existing Registration row with exactly this name counts as taken.
            qry = "select user_name from Registration where user_name='" + SqlText(txtuser_nm.Text.Trim()) + "' ";

            ExecuteQueryFill();
           lbluser.Visible = false;

            if (dr.Read())
            {
               

                lbluser.Visible = true;

                // A taken name resets the box to a single space and the session value to null, so
                // submit fails the CheckUser test until a new name is checked.
                txtuser_nm.Text = " ";

                
                lbluser.Text = "this User name already exist..";

                Session["CheckUser"] = null;

               

                dr.Close();

            }

            else
            {
                lbluser.Visible = true;
                
                // Stores the trimmed name, which Button1_Click compares with the trimmed box text.
                Session["CheckUser"] = txtuser_nm.Text.Trim();

                lbluser.Text = "this User name is available..";

                dr.Close();
            }



        }
    }
    /// <summary>
    /// Page_Load calls this on the first request. With an empty body, that call has no effect.
    /// </summary>
    protected void lk_new_code_Click(object sender, EventArgs e)
    {
    }
}
