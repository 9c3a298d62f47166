/*
 * Holds one hospital registration in settable properties and writes it to SQL Server as two rows
 * on one connection, in order: an administrator row with the login fields, then a hospital row
 * with the details. The caller sets the properties first, then calls insert_adminr, which reports
 * the outcome as a returned string.
 */
using System;
using System.Data.SqlClient;

/// <summary>
/// A hospital's registration: reg fills the properties and insert_adminr stores them.
/// </summary>
public class adminresistration
{
    public string HName { get; set; }
    /// <summary>
    /// This value goes into the hid column of both tables, which is what ties the hospital row to
    /// its administrator row.
    /// </summary>
    public int HId { get; set; }
    public string HAddress { get; set; }
    public string HCountry { get; set; }
    public string HState { get; set; }
    public string HDistrict { get; set; }
    public string HLandmark { get; set; }
    public string HUsername { get; set; }
    public string HPwd { get; set; }
    public string HEmail { get; set; }
    public string HWebsite { get; set; }
    public string Aboutus { get; set; }
    public string C_person { get; set; }
    public string C_no { get; set; }
    public string Customer { get; set; }
    public string Mediclaim { get; set; }
    public string Currency_mode { get; set; }
    public int Ambulance { get; set; }
    public int Blood { get; set; }
    public string Ayur_status { get; set; }
    public DateTime Start_date { get; set; }

    /// <summary>
    /// This stores the account in administrator, then the hospital's details in hospital. It
    /// returns "2nd insert Complete" after both, or the message of the error that stopped it.
    /// </summary>
    public string insert_adminr()
    {
        // The connection is built before the try, so an exception from common.connect reaches the
        // caller instead of becoming the returned message.
        SqlConnection con = new SqlConnection(common.connect());
        try
        {
            con.Open();
            SqlCommand cmd = new SqlCommand("insert into administrator (hid,username,password,email,start_date) values(@hid,@username,@password,@email,@start_date)", con);
            // AddWithValue takes each parameter's SQL type from the property's value; a null
            // string property leaves its parameter without a value, which SqlClient rejects,
            // ending the method in the catch.
            cmd.Parameters.AddWithValue("@hid", HId);
            cmd.Parameters.AddWithValue("@username", HUsername);
            cmd.Parameters.AddWithValue("@password", HPwd);
            cmd.Parameters.AddWithValue("@email", HEmail);
            cmd.Parameters.AddWithValue("@start_date", Start_date);
            cmd.ExecuteNonQuery();

            // The open connection is reused; each insert commits on its own, so if this one fails,
            // the administrator row is already stored and only the error's message comes back.
            cmd = new SqlCommand("insert into hospital (hid,hname,address,country,state,district,landmark,website,aboutus,contact_person,contact_no,customer_support,mediclaim,currency_mode,ambulance,blood,ayur_status) values(@hid,@hname,@address,@country,@state,@district,@landmark,@website,@aboutus,@contact_person,@contact_no,@customer_support,@mediclaim,@currency_mode,@ambulance,@blood,@ayur_status)", con);
            cmd.Parameters.AddWithValue("@hid", HId);
            cmd.Parameters.AddWithValue("@hname", HName);
            cmd.Parameters.AddWithValue("@address", HAddress);
            cmd.Parameters.AddWithValue("@country", HCountry);
            cmd.Parameters.AddWithValue("@state", HState);
            cmd.Parameters.AddWithValue("@district", HDistrict);
            cmd.Parameters.AddWithValue("@landmark", HLandmark);
            cmd.Parameters.AddWithValue("@website", HWebsite);
            cmd.Parameters.AddWithValue("@aboutus", Aboutus);
            cmd.Parameters.AddWithValue("@contact_person", C_person);
            cmd.Parameters.AddWithValue("@contact_no", C_no);
            cmd.Parameters.AddWithValue("@customer_support", Customer);
            cmd.Parameters.AddWithValue("@mediclaim", Mediclaim);
            cmd.Parameters.AddWithValue("@currency_mode", Currency_mode);
            cmd.Parameters.AddWithValue("@ambulance", Ambulance);
            cmd.Parameters.AddWithValue("@blood", Blood);
            cmd.Parameters.AddWithValue("@ayur_status", Ayur_status);
            cmd.ExecuteNonQuery();
            return "2nd insert Complete";
        }
        catch (Exception ex)
        {
            // A failure anywhere from opening the connection through either insert ends here, and
            // the caller sees only the message text.
            return ex.Message;
        }
        finally
        {
            // This runs on both the success and the error return, so the connection is closed
            // whichever way the method ends.
            con.Close();
        }
    }
}
