/*
 * Runs a registration form for hospital accounts. It loads country, state and district lists from
 * SQL Server into drop-downs that refill one another, and keeps a six-character captcha code in
 * Session. The country and state change handlers refill the lists below them, and state_status in
 * ViewState tells district_insert which query to use. On submit, Button1_Click parses landmarks
 * and distances into fields and validates the form step by step. It then rechecks the username
 * through chk_usernm, which draws a fresh random hid into lblhid, and calls reg. reg stores the
 * account through insert_adminr and, only on its success string, adds a flow row and three
 * landmark rows before redirecting.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
public partial class Adminresistration : System.Web.UI.Page
{
    /// <summary>
    /// This is kept in this page's ViewState, so each user's form has its own value. state_insert
    /// sets it, and district_insert reads it to choose between the state-filtered and the
    /// country-only district query.
    /// </summary>
    int state_status { get { return Convert.ToInt32(ViewState["state_status"]); } set { ViewState["state_status"] = value; } }
    /// <summary>
    /// Button1_Click sets this before it calls reg, and reg reads it. As a plain field it is reset
    /// on every request, so both must happen in the same request.
    /// </summary>
    private string medi_claim = "";
    /// <summary>
    /// A plain field, so every request builds a new page object and it starts at 0. Button1_Click
    /// sets it to 1 on a refused landmark or distance and after the validation block, which affects
    /// only the rest of that request.
    /// </summary>
    int i_error;
    /// <summary>
    /// Button1_Click overwrites all three before reg can run, so reg stores the box text or "Not
    /// Mentioned", never these defaults.
    /// </summary>
    string landmark1 = "Not Mention";
    string landmark2 = "Not Mention";
    string landmark3 = "Not Mention";
    /// <summary>
    /// Distances start at 0 and stay 0 when their box is empty, so an empty distance is stored as 0
    /// in its landmark row.
    /// </summary>
    float distance1;
    float distance3;
    float distance2;

    /// <summary>
    /// One generator per page object, shared by next_random for both the captcha characters and the
    /// candidate hid.
    /// </summary>
    private System.Security.Cryptography.RandomNumberGenerator random = System.Security.Cryptography.RandomNumberGenerator.Create();
    /// <summary>
    /// Everything in the IsPostBack block runs only on the first GET. The captcha code generated
    /// there lives in Session and changes only after a wrong entry, a registration or a lk_new_code
    /// click.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // The landmark row, the mediclaim panel and the hid display start hidden. chk_usernm
            // shows hos_id again once it finds a name free.
            tr_land_mark.Visible = false;
            lblhid.Text = "";
            country_insert();
            // Until a country is chosen, the state and district lists hold only their placeholder
            // at index 0.
            drp_state.Items.Insert(0, "Select State");
            drp_district.Items.Insert(0, "Select District");
            Panel_med.Visible = false;
            hos_id.Visible = false;

            // Button1_Click compares the user's entry against this Session value. If the session
            // has lost it, no entry matches and a new code is issued.
            Session["CaptchaImageText"] = GenerateRandomCode();
        }
        Page.MaintainScrollPositionOnPostBack = true;
        txtaddress.Attributes.Add("OnChange", "JavaScript:return address_limit()");
        txtland_mark.Attributes.Add("OnChange", "JavaScript:return landmark_limit()");
        txtweb_addr.Attributes.Add("OnChange", "JavaScript:return webadd_limit()");
        txtcompany.Attributes.Add("OnChange", "JavaScript:return company_limit()");
        txthos_details.Attributes.Add("OnChange", "JavaScript:return about_limit()");
    }
    /// <summary>
    /// This builds a 6-character captcha code. Each character is picked from s at an index based on
    /// next_random(s.Length), which returns 0 to 66.
    /// </summary>
    private string GenerateRandomCode()
    {
        string s = "QWEsadR1234TYUIOP09876ASrtypDF4567GHJKuiop8904LZCX10758CVqwmlBNM999";
        string r = "";
        for (int i = 0; i < 6; i++)
        {
            int num = next_random(s.Length);
            // A draw from 1 to 66 takes index num - 1, and a draw of 0 takes index 0. For example,
            // 5 gives the fifth character and both 0 and 1 give the first, so the character at
            // index 66 is never taken.
            if (num != 0 && num <= s.Length)
                r += s.Substring(num - 1, 1);
            else
                r += s.Substring(num, 1);
        }
        return r;
    }
    /// <summary>
    /// This returns a value from 0 to max - 1. It takes 4 random bytes as a uint and reduces them
    /// modulo max. For example, 4000000000 % 67 = 36.
    /// </summary>
    private int next_random(int max)
    {
        byte[] bytes = new byte[4];
        random.GetBytes(bytes);
        return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)max);
    }
    /// <summary>
    /// Loads every tblCountry row into drp_country on the first request. With rows, it puts "Select
    /// Country" with value "0" on top. With none, the list gets a single "No Country" item. A
    /// database failure shows a server error in lblmsg.
    /// </summary>
    private void country_insert()
    {
        string conn = common.connect();
        SqlConnection con = new SqlConnection(conn);
        try
        {
            con.Open();
            string select = "select Country,Count_id from tblCountry";
            SqlCommand cmd = new SqlCommand(select, con);
            SqlDataAdapter adp = new SqlDataAdapter();
            DataSet ds = new DataSet();
            adp.SelectCommand = cmd;
            adp.Fill(ds);
            if (ds.Tables[0].Rows.Count > 0)
            {
                drp_country.DataSource = ds;
                drp_country.DataBind();
                drp_country.Items.Insert(0, new ListItem("Select Country", "0"));
            }
            else
            {
                drp_country.Controls.Clear();
                drp_country.Items.Insert(0, "No Country");
            }
        }
        catch (Exception)
        {
            lblmsg.Text = "Server Error!!!Try Again Later";
        }
        finally
        {
            // Closing in finally releases the connection after both a successful fill and a
            // failure.
            con.Close();

        }
    }
    #region Web Form Designer generated code
    override protected void OnInit(EventArgs e)
    {
        // Wires the image buttons: btnsubmit to Button1_Click and btnback to HyperLink1_Click.
        InitializeComponent();
        base.OnInit(e);
    }

    protected void InitializeComponent()
    {
        this.btnsubmit.Click += new ImageClickEventHandler(Button1_Click);
        this.btnback.Click += new ImageClickEventHandler(HyperLink1_Click);
    }
    #endregion


    /// <summary>
    /// Builds the account from the form and stores it. It is called only from Button1_Click, after
    /// every check has passed and after chk_usernm has put a free hid into lblhid.
    /// </summary>
    private void reg()
    {
        lblmsg.Text = "";
        lbluser.Text = "";
        try
        {
            Cryptography c = new Cryptography();
            adminresistration Register = new adminresistration();

            Register.HName = txthos_nm.Text;
            // lblhid holds the hid from the last chk_usernm call. If it is empty or not a number,
            // Convert.ToInt32 throws and the outer empty catch ends reg with no message.
            Register.HId = Convert.ToInt32(lblhid.Text);
            Register.HAddress = txtaddress.Text;
            Register.HCountry = drp_country.SelectedItem.Text;
            Register.HState = drp_state.SelectedItem.Text;
            Register.HDistrict = drp_district.SelectedItem.Text;
            Register.HLandmark = txtland_mark.Text;
            // The stored name is the typed name with an "HA" prefix, the same form chk_usernm
            // looks up, so the check and the insert agree.
            Register.HUsername = "HA" + txtuser_nm.Text;
            // The password goes through Encrypt before it is stored. txtretype_password was
            // compared with it in Button1_Click and is not stored.
            Register.HPwd = c.Encrypt(txtpassword.Text);
            Register.HEmail = txtemail.Text;
            Register.HWebsite = txtweb_addr.Text;
            Register.Aboutus = txthos_details.Text;
            Register.C_person = txtcontactperson.Text;
            Register.C_no = txtcontactno.Text;
            Register.Customer = txtcussupport.Text;
            Register.Mediclaim = medi_claim;
            Register.Currency_mode = drp_currency.SelectedItem.Text;
            // Both radio pairs use the same codes: 1 for available, 2 for not available and 0 when
            // neither is checked.
            if (ambu_avail.Checked)
            {
                Register.Ambulance = 1;
            }
            else if (ambu_notavail.Checked)
            {
                Register.Ambulance = 2;
            }
            else
            {
                Register.Ambulance = 0;
            }
            if (Blood_avail.Checked)
            {
                Register.Blood = 1;
            }
            else if (blood_notavail.Checked)
            {
                Register.Blood = 2;
            }
            else
            {
                Register.Blood = 0;
            }
            // Button1_Click refuses the form unless one of these is checked, so one branch always
            // runs when reg is reached. The choice is also kept in Session.
            if (rdb_ayur.Checked)
            {
                Register.Ayur_status = "1";
                Session["ayur_status"] = "1";
            }
            else if (rdb_non_ayur.Checked)
            {
                Register.Ayur_status = "0";
                Session["ayur_status"] = "0";
            }
            Register.Start_date = DateTime.Now;
            // insert_adminr reports its outcome as text. Only the exact string "2nd insert
            // Complete" counts as success, and any other text is shown in lblmsg as it is.
            string result = Register.insert_adminr();
            if (result == "2nd insert Complete")
            {
                // The account is stored: the solved code is spent.
                Session["CaptchaImageText"] = GenerateRandomCode();
                string conn = common.connect();
                SqlConnection con = new SqlConnection(conn);
                try
                {
                    con.Open();
                    // Each hospital gets one flow row with Status 0. The landmark rows are written
                    // only if this insert affects at least one row.
                    string flow_insert = "insert into HosptblFlowInformation(Hid,Status) values(" + Convert.ToInt32(lblhid.Text) + ",0)";
                    SqlCommand cmd_flow = new SqlCommand(flow_insert, con);
                    int flow_rows = cmd_flow.ExecuteNonQuery();
                    if (flow_rows > 0)
                    {
                        // Three landmark rows are written for the same hid, numbered '1', '2' and
                        // '3' in count_land. Each has its own landmark text and distance but the
                        // same address, phone and name. The location columns take the lists'
                        // selected values, while the account above stores their text.
                        string cmd_strng1 = "insert into landmark (hid,country_id,state_id,district_id,land,distance,address,phone,hname,count_land)values(@hid,@country_id,@state_id,@district_id,@land,@distance,@address,@phone,@hname,'1')";
                        SqlCommand cm_1 = new SqlCommand(cmd_strng1, con);
                        cm_1.Parameters.AddWithValue("@hid", Convert.ToInt32(lblhid.Text));
                        cm_1.Parameters.AddWithValue("@country_id", drp_country.SelectedValue);
                        cm_1.Parameters.AddWithValue("@state_id", drp_state.SelectedValue);
                        cm_1.Parameters.AddWithValue("@district_id", drp_district.SelectedValue);
                        cm_1.Parameters.AddWithValue("@land", landmark1);
                        cm_1.Parameters.AddWithValue("@distance", distance1);
                        cm_1.Parameters.AddWithValue("@address", txtaddress.Text);
                        cm_1.Parameters.AddWithValue("@phone", txtcontactno.Text);
                        cm_1.Parameters.AddWithValue("@hname", txthos_nm.Text);
                        cm_1.ExecuteNonQuery();

                        cmd_strng1 = "insert into landmark (hid,country_id,state_id,district_id,land,distance,address,phone,hname,count_land)values(@hid,@country_id,@state_id,@district_id,@land,@distance,@address,@phone,@hname,'2')";
                        // A new SqlCommand is built for each row, so parameters from the previous
                        // row are not carried over.
                        cm_1 = new SqlCommand(cmd_strng1, con);
                        cm_1.Parameters.AddWithValue("@hid", Convert.ToInt32(lblhid.Text));
                        cm_1.Parameters.AddWithValue("@country_id", drp_country.SelectedValue);
                        cm_1.Parameters.AddWithValue("@state_id", drp_state.SelectedValue);
                        cm_1.Parameters.AddWithValue("@district_id", drp_district.SelectedValue);
                        cm_1.Parameters.AddWithValue("@land", landmark2);
                        cm_1.Parameters.AddWithValue("@distance", distance2);
                        cm_1.Parameters.AddWithValue("@address", txtaddress.Text);
                        cm_1.Parameters.AddWithValue("@phone", txtcontactno.Text);
                        cm_1.Parameters.AddWithValue("@hname", txthos_nm.Text);
                        cm_1.ExecuteNonQuery();


                        cmd_strng1 = "insert into landmark (hid,country_id,state_id,district_id,land,distance,address,phone,hname,count_land)values(@hid,@country_id,@state_id,@district_id,@land,@distance,@address,@phone,@hname,'3')";
                        cm_1 = new SqlCommand(cmd_strng1, con);
                        cm_1.Parameters.AddWithValue("@hid", Convert.ToInt32(lblhid.Text));
                        cm_1.Parameters.AddWithValue("@country_id", drp_country.SelectedValue);
                        cm_1.Parameters.AddWithValue("@state_id", drp_state.SelectedValue);
                        cm_1.Parameters.AddWithValue("@district_id", drp_district.SelectedValue);
                        cm_1.Parameters.AddWithValue("@land", landmark3);
                        cm_1.Parameters.AddWithValue("@distance", distance3);
                        cm_1.Parameters.AddWithValue("@address", txtaddress.Text);
                        cm_1.Parameters.AddWithValue("@phone", txtcontactno.Text);
                        cm_1.Parameters.AddWithValue("@hname", txthos_nm.Text);
                        cm_1.ExecuteNonQuery();

                        // These Session values carry the new account's name, prefixed username,
                        // hid and currency to reg_complete.aspx.
                        Session["hname"] = txthos_nm.Text;
                        Session["huname"] = "HA" + txtuser_nm.Text;
                        Session["hid"] = lblhid.Text;
                        Session["currency"] = drp_currency.SelectedItem.Text;
                        Response.Redirect("reg_complete.aspx"); 
                    }
                }
                catch (Exception ex)
                {
                    // The commands here share one connection without a transaction, so a failure
                    // part way leaves the rows already inserted in place.
                    lblmsg.Text = ex.Message + ". Please contact nornetec.com for this undesired problem.";
                }
                finally
                {
                    con.Close();
                }
            }
            else
            {
                lblmsg.Text = result;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Checks run in a fixed order, and the first failure stops the chain. The order is: a
    /// landmark, numeric distances, captcha, username length, password presence, password length,
    /// password match, mediclaim length, hospital type, no spaces, terms, currency, then a fresh
    /// username check. Failures show either a script alert or text in lblmsg.
    /// </summary>
    public void Button1_Click(Object sender, ImageClickEventArgs e)
    {
        // A new page object per request means i_error is 0 here, so this block runs on every
        // submit.
        if (i_error == 0)
        {
            lblmsg.Text = "";
            // The form is refused only when all three landmark boxes are empty; one filled box is
            // enough.
            if (Textbox19.Text == "" && Textbox1.Text == "" && Textbox2.Text == "")
            {
                i_error = 1;
                Response.Output.Write("<script>alert('Atleast One Land Mark Should Be Provided...');</script>");
                return;

            }
            // Convert.ToSingle throws on text that is not a number. That refuses the form, as a
            // missing landmark does.
            try
            {
                if (Textbox3.Text != "")
                {
                    distance1 = Convert.ToSingle(Textbox3.Text);
                }
                if (Textbox4.Text != "")
                {
                    distance2 = Convert.ToSingle(Textbox4.Text);
                }
                if (Textbox5.Text != "")
                {
                    distance3 = Convert.ToSingle(Textbox5.Text);
                }
            }
            catch (FormatException)
            {
                i_error = 1;
                Response.Output.Write("<script>alert('Distance Must Be A Number.');</script>");
                return;
            }

            // An empty box is filled with "Not Mentioned" before the captcha is checked. That text
            // is posted back with the form, so on a later submit the box counts as filled for the
            // landmark check above.
            if (Textbox19.Text == "")
            {
                Textbox19.Text = "Not Mentioned";
                landmark1 = Textbox19.Text;
            }
            if (Textbox1.Text == "")
            {
                Textbox1.Text = "Not Mentioned";
                landmark2 = Textbox1.Text;
            }
            if (Textbox2.Text == "")
            {
                Textbox2.Text = "Not Mentioned";
                landmark3 = Textbox2.Text;
            }

            // After the filling above no box is empty, so each landmark field ends as its box
            // text, typed or "Not Mentioned".
            if (Textbox19.Text != "")
            {
                landmark1 = Textbox19.Text;
            }
            if (Textbox1.Text != "")
            {
                landmark2 = Textbox1.Text;
            }
            if (Textbox2.Text != "")
            {
                landmark3 = Textbox2.Text;
            }

            // The == comparison is exact and case-sensitive. The pool mixes upper and lower case,
            // so "QWe" and "qwe" do not match.
            if (CodeNumberTextBox.Text == (string)Session["CaptchaImageText"])
            {
                // Length > 5 means at least 6 characters, counted before the "HA" prefix is added.
                if (txtuser_nm.Text.Length > 5)
                {
                    if (txtpassword.Text != "")
                    {
                        if (txtpassword.Text.Length > 5)
                        {
                            if (txtpassword.Text == txtretype_password.Text)
                            {
                                // The 200-character limit applies only while Panel_med is visible.
                                // With the panel hidden any length passes.
                                if (txtcompany.Text.Length <= 200 || !Panel_med.Visible)
                                {
                                    if (rdb_ayur.Checked || rdb_non_ayur.Checked)
                                    {
                                        try
                                        {
                                            // Replace can only shorten the text, so the lengths
                                            // are equal exactly when there is no space. "ab cd"
                                            // gives 5 against 4 and is refused.
                                            if (txtuser_nm.Text.Length <= txtuser_nm.Text.Replace(" ", "").Length)
                                            {
                                                lbluser.Text = "";
                                                lblmsg.Text = "";
                                                lkbtnuser.BackColor = System.Drawing.Color.White;
                                                if (chk_terms.Checked == true)
                                                {
                                                    // Index 0 of drp_currency counts as no currency
                                                    // chosen.
                                                    if (drp_currency.SelectedIndex != 0)
                                                    {
                                                        // chk_usernm draws a new random hid into lblhid, so
                                                        // reg saves the hid checked here, not one from an
                                                        // earlier lkbtnuser click. If the check throws,
                                                        // lbluser stays empty, neither branch below matches
                                                        // and the submit ends with no message.
                                                        chk_usernm();
                                                        if (lbluser.Text == "Unavailable")
                                                        {
                                                            // chk_usernm has already cleared the username box,
                                                            // so the user must type a new name.
                                                            Response.Output.Write("<script>alert('username not available');</script>");
                                                        }
                                                        else if (lbluser.Text == "Available")
                                                        {
                                                            // Company text is required only when med_avail is
                                                            // checked; the other two cases store a fixed text.
                                                            if (med_avail.Checked == true)
                                                            {
                                                                if (txtcompany.Text != "")
                                                                {
                                                                    medi_claim = txtcompany.Text;
                                                                    reg();
                                                                }
                                                                else
                                                                {
                                                                    lblmsg.Text = "Please Enter Your Tieup Comapany Names";
                                                                }
                                                            }
                                                            else if (med_notavail.Checked == true)
                                                            {
                                                                medi_claim = "Not Available";
                                                                reg();
                                                            }
                                                            else
                                                            {
                                                                medi_claim = "Not Mentioned";
                                                                reg();
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        lblmsg.Text = "Please Select Your Currency Type";
                                                    }
                                                }
                                                else
                                                {
                                                    lblmsg.Text = "You must agree to the Terms and Conditions";
                                                }


                                            }
                                            else
                                            {
                                                Response.Output.Write("<script>alert('Space not allowed in username');</script>");
                                            }



                                        }
                                        finally
                                        {
                                            // Runs on every path through the try, including after
                                            // reg.
                                            i_error = 1;
                                        }
                                    }
                                    else
                                    {
                                        Response.Output.Write("<script>alert('Please select your hospital type.');</script>");
                                        i_error = 1;
                                        return;
                                    }


                                }
                                else
                                {
                                    Response.Output.Write("<script>alert('You Can Not Write More Than 200 Letters in Mediclaim Field.');</script>");
                                    i_error = 1;
                                    return;
                                }





                            }
                            else if (txtpassword.Text != txtretype_password.Text)
                            {
                                // All password alerts register under the same key "GrtAlert", so
                                // at most one of them is added to a response.
                                this.Page.ClientScript.RegisterStartupScript(GetType(), "GrtAlert", "<script language=javascript>alert('Password & Confirm Password Do Not Match.');</script>");
                                return;
                            }

                        }
                        else
                        {
                            this.Page.ClientScript.RegisterStartupScript(GetType(), "GrtAlert", "<script language=javascript>alert('Password Length Must Be Atleast 6.');</script>");
                            return;
                        }

                    }
                    else if (txtpassword.Text == "")
                    {
                        this.Page.ClientScript.RegisterStartupScript(GetType(), "GrtAlert", "<script language=javascript>alert('Please Provide A Password');</script>");
                        return;
                    }
                }
                else
                {
                    this.Page.ClientScript.RegisterStartupScript(GetType(), "GrtAlert", "<script language=javascript>alert('Username Length Must Be Atleast 6.');</script>");
                    txtuser_nm.Focus();
                    return;
                }
            }
            else
            {
                lblmsg.Text = "Incorrect Code, try again.";
                this.Page.ClientScript.RegisterStartupScript(GetType(), "GrtAlert", "<script language=javascript>alert('Incorrect Code, try again.');</script>");
                // The entry is cleared and a new code issued, so each code allows one attempt.
                CodeNumberTextBox.Text = "";
                Session["CaptchaImageText"] = GenerateRandomCode();
            }
        }
    }
    /// <summary>
    /// Leaves the form for home.aspx without saving anything.
    /// </summary>
    protected void HyperLink1_Click(Object sender, ImageClickEventArgs e)
    {
        Response.Redirect("home.aspx");
    }
    /// <summary>
    /// Runs when the country changes. It refills states and districts, then sets the currency list
    /// by the country's exact text. For "India", item 1 is enabled, "INR" is selected and the list
    /// is locked. Any other country unlocks the list and disables item 1.
    /// </summary>
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        state_insert();

        if (drp_country.SelectedItem.Text == "India")
        {
            drp_currency.Items[1].Enabled = true;

            // If no item reads "INR", FindByText returns null, IndexOf gives -1 and the selection
            // is cleared.
            drp_currency.SelectedIndex = drp_currency.Items.IndexOf(drp_currency.Items.FindByText("INR"));
            drp_currency.Enabled = false;
        }
        else
        {
            drp_currency.Enabled = true;
            drp_currency.Items[1].Enabled = false;
        }
    }
    /// <summary>
    /// Loads states for the selected country name. Two or more rows bind the list under "Select
    /// State" (value "0"), reset districts to their placeholder and set state_status 0. Zero or one
    /// row shows "No State", sets state_status 1 and loads the whole country's districts at once.
    /// So a country with a single state skips the state step.
    /// </summary>
    private void state_insert()
    {
        string conn = common.connect();

        SqlConnection con = new SqlConnection(conn);
        try
        {
            con.Open();
            string select = "select State_nm,State_id from tblState where Count_id in(select Count_id from tblCountry where Country=@country)";
            SqlCommand cmd = new SqlCommand(select, con);
            cmd.Parameters.AddWithValue("@country", drp_country.SelectedItem.Text);
            SqlDataAdapter adp = new SqlDataAdapter();
            DataSet ds = new DataSet();
            adp.SelectCommand = cmd;
            adp.Fill(ds, "tblState");
            // Looking up a DataSet table by name ignores case when only one table matches, so
            // "tblstate" finds the "tblState" table filled above.
            if (ds.Tables["tblstate"].Rows.Count > 1)
            {
                drp_state.DataSource = ds;
                drp_state.DataBind();
                drp_state.Items.Insert(0, new ListItem("Select State", "0"));
                drp_district.Items.Clear();
                drp_district.Items.Insert(0, "Select District");
                state_status = 0;
            }
            else
            {
                drp_state.Items.Clear();
                drp_state.Items.Insert(0, "No State");
                state_status = 1;
                district_insert();
            }
        }
        catch (Exception ex)
        {
            lblmsg.Text = ex.Message;

        }
        finally
        {
            con.Close();

        }
    }
    /// <summary>
    /// Runs when the state changes. state_status is 0 whenever the state list was bound, so
    /// districts are filtered by the chosen state name.
    /// </summary>
    protected void DropDownList2_SelectedIndexChanged(object sender, EventArgs e)
    {
        district_insert();
    }
    private void district_insert()
    {
        string conn = common.connect();
        SqlConnection con = new SqlConnection(conn);
        try
        {
            string select = "";
            con.Open();
            // Both queries keep only districts with status '1'. With state_status 1, no state
            // filter is used and every matching district of the country is listed.
            if (state_status == 0)
            {
                select = "select Dist_nm,Dist_id from tblDistrict where status='1' and Count_id in(select Count_id from tblCountry where Country=@country) and State_id in(select State_id from tblState where State_nm=@state)";


            }
            else if (state_status == 1)
            {
                select = "select Dist_nm,Dist_id from tblDistrict where status='1' and Count_id in(select Count_id from tblCountry where Country=@country)";

            }

            SqlCommand cmd = new SqlCommand(select, con);
            cmd.Parameters.AddWithValue("@country", drp_country.SelectedItem.Text);
            // @state is added only for the query that names it.
            if (state_status == 0)
            {
                cmd.Parameters.AddWithValue("@state", drp_state.SelectedItem.Text);
            }
            SqlDataAdapter adp = new SqlDataAdapter();
            DataSet ds = new DataSet();
            adp.SelectCommand = cmd;
            adp.Fill(ds, "tblDistrict");
            // Unlike states, a single district is listed. Only no district at all is shown as
            // "No District".
            if (ds.Tables["tblDistrict"].Rows.Count > 0)
            {
                drp_district.DataSource = ds;
                drp_district.DataBind();
                drp_district.Items.Insert(0, new ListItem("Select District", "0"));

            }
            else
            {
                drp_district.Items.Clear();
                drp_district.Items.Insert(0, "No District");

            }
        }
        catch (Exception ex)
        {
            lblmsg.Text = ex.Message;

        }
        finally
        {
            con.Close();

        }
    }
    /// <summary>
    /// Showing the panel turns on the 200-character check in Button1_Click, and hiding it turns the
    /// check off.
    /// </summary>
    protected void med_avail_CheckedChanged(object sender, EventArgs e)
    {
        Panel_med.Visible = true;
    }
    protected void med_notavail_CheckedChanged(object sender, EventArgs e)
    {
        Panel_med.Visible = false;
    }
    /// <summary>
    /// Lets the user check a name before submitting. It clears the previous result and hid first,
    /// so a check that is skipped or fails leaves no old hid in lblhid.
    /// </summary>
    protected void lkbtnuser_Click(object sender, EventArgs e)
    {
        lbluser.Text = "";
        lblhid.Text = "";
        hos_id.Visible = false;
        if (txtuser_nm.Text != "")
        {
            chk_usernm();
        }
        else
        {
            Response.Output.Write("<script>alert('Please Enter Username');</script>");
        }

    }
    /// <summary>
    /// Checks one prefixed username and one fresh random hid against administrator. Either match
    /// gives "Unavailable", clears the username box and hides the hid. If both are free, it gives
    /// "Available", puts the hid in lblhid and shows it. A name with spaces only raises an alert,
    /// and a database failure is swallowed, leaving lbluser empty.
    /// </summary>
    private void chk_usernm()
    {
        if (txtuser_nm.Text.Length <= txtuser_nm.Text.Replace(" ", "").Length)
        {
            lbluser.Text = "";
            lblmsg.Text = "";
            string conn = common.connect();
            SqlConnection con = new SqlConnection(conn);
            try
            {

                con.Open();

                string username = "HA" + txtuser_nm.Text;
                // The candidate hid is a random 6-digit number, from 100000 to 999999.
                int hid = 100000 + next_random(900000);
                string select_username = "select username from administrator where username=@username";
                string select_hid = "select hid from administrator where hid=" + hid;
                SqlCommand chk_cmd = new SqlCommand(select_hid, con);
                // The hid is checked first. A clash on the random hid is reported as "Unavailable"
                // just as a taken name is, even when the name itself is free.
                if (chk_cmd.ExecuteScalar() != null)
                {
                    lbluser.Text = "Unavailable";
                    txtuser_nm.Text = "";
                    lblhid.Text = "";
                    hos_id.Visible = false;
                }
                else
                {
                    chk_cmd = new SqlCommand(select_username, con);
                    chk_cmd.Parameters.AddWithValue("@username", username);
                    if (chk_cmd.ExecuteScalar() != null)
                    {

                        lbluser.Text = "Unavailable";
                        txtuser_nm.Text = "";
                        lblhid.Text = "";
                        hos_id.Visible = false;
                    }

                    else
                    {
                        lbluser.Text = "Available";
                        lblhid.Text = hid.ToString();
                        hos_id.Visible = true;

                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                con.Close();

            }
        }
        else
        {
            Response.Output.Write("<script>alert('Space not allowed in username');</script>");
        }
    }

    protected void lk_new_code_Click(object sender, EventArgs e)
    {
        // After this, a code typed for the old value no longer matches.
        Session["CaptchaImageText"] = GenerateRandomCode();
    }
}
