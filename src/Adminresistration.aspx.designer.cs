public partial class Adminresistration {
    
    /// <summary>
    /// Form1 control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
    
    /// <summary>
    /// ScriptManager1 control.
    /// </summary>
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    
    /// <summary>
    /// Header1_2 control.
    /// </summary>
    protected global::ASP.header1_ascx Header1_2;
    
    /// <summary>
    /// Panel3 control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlTable Panel3;
    
    /// <summary>
    /// lblmsg control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblmsg;
    
    /// <summary>
    /// txthos_nm control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txthos_nm;
    
    /// <summary>
    /// txtweb_addr control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtweb_addr;
    
    /// <summary>
    /// rdb_non_ayur control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdb_non_ayur;
    
    /// <summary>
    /// rdb_ayur control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton rdb_ayur;
    
    /// <summary>
    /// txthos_details control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txthos_details;
    
    /// <summary>
    /// UpdatePanel1 control.
    /// </summary>
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    
    /// <summary>
    /// drp_country control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList drp_country;
    
    /// <summary>
    /// drp_state control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList drp_state;
    
    /// <summary>
    /// drp_district control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList drp_district;
    
    /// <summary>
    /// txtaddress control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtaddress;
    
    /// <summary>
    /// tr_land_mark control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlTableRow tr_land_mark;
    
    /// <summary>
    /// txtland_mark control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtland_mark;
    
    /// <summary>
    /// Textbox19 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Textbox19;
    
    /// <summary>
    /// Textbox3 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Textbox3;
    
    /// <summary>
    /// Textbox1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Textbox1;
    
    /// <summary>
    /// Textbox4 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Textbox4;
    
    /// <summary>
    /// Textbox2 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Textbox2;
    
    /// <summary>
    /// Textbox5 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox Textbox5;
    
    /// <summary>
    /// Blood_avail control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton Blood_avail;
    
    /// <summary>
    /// blood_notavail control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton blood_notavail;
    
    /// <summary>
    /// med_avail control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton med_avail;
    
    /// <summary>
    /// med_notavail control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton med_notavail;
    
    /// <summary>
    /// Panel_med control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlTableRow Panel_med;
    
    /// <summary>
    /// txtcompany control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtcompany;
    
    /// <summary>
    /// ambu_avail control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton ambu_avail;
    
    /// <summary>
    /// ambu_notavail control.
    /// </summary>
    protected global::System.Web.UI.WebControls.RadioButton ambu_notavail;
    
    /// <summary>
    /// UpdatePanel3 control.
    /// </summary>
    protected global::System.Web.UI.UpdatePanel UpdatePanel3;
    
    /// <summary>
    /// txtuser_nm control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtuser_nm;
    
    /// <summary>
    /// lkbtnuser control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button lkbtnuser;
    
    /// <summary>
    /// lbluser control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lbluser;
    
    /// <summary>
    /// hos_id control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlTableRow hos_id;
    
    /// <summary>
    /// lblhid control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblhid;
    
    /// <summary>
    /// txtpassword control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtpassword;
    
    /// <summary>
    /// txtretype_password control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtretype_password;
    
    /// <summary>
    /// txtcontactperson control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtcontactperson;
    
    /// <summary>
    /// txtcontactno control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtcontactno;
    
    /// <summary>
    /// drp_currency control.
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList drp_currency;
    
    /// <summary>
    /// UpdatePanel4 control.
    /// </summary>
    protected global::System.Web.UI.UpdatePanel UpdatePanel4;
    
    /// <summary>
    /// txtemail control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtemail;
    
    /// <summary>
    /// txtcussupport control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtcussupport;
    
    /// <summary>
    /// CodeNumberTextBox control.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox CodeNumberTextBox;
    
    /// <summary>
    /// Label1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label Label1;
    
    /// <summary>
    /// lk_new_code control.
    /// </summary>
    protected global::System.Web.UI.WebControls.LinkButton lk_new_code;
    
    /// <summary>
    /// chk_terms control.
    /// </summary>
    protected global::System.Web.UI.WebControls.CheckBox chk_terms;
    
    /// <summary>
    /// hlk_terms control.
    /// </summary>
    protected global::System.Web.UI.WebControls.HyperLink hlk_terms;
    
    /// <summary>
    /// btnsubmit control.
    /// </summary>
    protected global::System.Web.UI.WebControls.ImageButton btnsubmit;
    
    /// <summary>
    /// btnback control.
    /// </summary>
    protected global::System.Web.UI.WebControls.ImageButton btnback;
    
    /// <summary>
    /// Footer1 control.
    /// </summary>
    protected global::ASP.footer_ascx Footer1;
    
    /// <summary>
    /// UpdateProgress2 control.
    /// </summary>
    protected global::System.Web.UI.UpdateProgress UpdateProgress2;
    
    /// <summary>
    /// UpdateProgress1 control.
    /// </summary>
    protected global::System.Web.UI.UpdateProgress UpdateProgress1;
}
