/*
 * Drives the registration form over HTTP against the one shared stack, a test for each user
 * action. xunit builds a new instance for each test, so each starts from a form freshly opened in
 * its own browser session by PageTests. All tests share one database, so rows that one test
 * inserts stay visible to the others.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>One test for each thing a person does with the form, over HTTP.</summary>
[Collection("stack")]
public class JobTests : PageTests
{
    public JobTests(Stack stack) : base(stack)
    {
    }

    [Fact]
    public void OpenTheForm()
    {
        Assert.Equal(new[] { "Select Country", "India", "Nepal", "Singapore" }, browser.Options("drp_country"));
        Assert.Contains("<option value=\"0\">Select Country</option>", browser.Html);
        Assert.Equal(new[] { "Select State" }, browser.Options("drp_state"));
        Assert.Equal(new[] { "Select District" }, browser.Options("drp_district"));
        Assert.DoesNotContain("id=\"Panel_med\"", browser.Html);
        Assert.DoesNotContain("id=\"hos_id\"", browser.Html);
        // Code comes from the X-Captcha header, so this checks that the first GET already put a
        // six-character code in the session.
        Assert.Equal(6, browser.Code.Length);
        string image = Regex.Match(browser.Html, "src=\"(CaptchaImage.aspx[^\"]*)\"").Groups[1].Value;
        browser.Get(image);
        // PNG followed by CR LF is part of the PNG file signature, so finding it in the body, read
        // as text, shows that the image page returned a PNG.
        Assert.Contains("PNG\r\n", browser.Html);
    }

    [Fact]
    public void ChooseACountry()
    {
        browser.Form["drp_country"] = "1";
        browser.Post("drp_country");
        Assert.Equal(new[] { "Select State", "Kerala", "Tamil Nadu" }, browser.Options("drp_state"));
        // After India is chosen, the whole currency list is rendered disabled, with INR selected.
        Assert.Matches("<select name=\"drp_currency\"[^>]*disabled", browser.Html);
        Assert.Contains("<option selected=\"selected\" value=\"INR\">", browser.Html);

        browser.Form["drp_country"] = "2";
        browser.Post("drp_country");
        Assert.Equal(new[] { "Select State", "Bagmati", "Gandaki" }, browser.Options("drp_state"));
        Assert.DoesNotMatch("<select name=\"drp_currency\"[^>]*disabled", browser.Html);
        // Options marks INR only because CurrencyDropDownList writes the disabled attribute on
        // that option.
        Assert.Contains("INR (disabled)", browser.Options("drp_currency"));
    }

    [Fact]
    public void ChooseAState()
    {
        browser.Form["drp_country"] = "1";
        browser.Post("drp_country");
        // The districts asserted next must still follow this browser's India, which fails if a
        // selection leaks between sessions.
        Browser other = new Browser(stack); // meanwhile another user picks a country without states
        other.Get("Adminresistration.aspx");
        other.Form["drp_country"] = "3";
        other.Post("drp_country");
        browser.Form["drp_state"] = "1";
        browser.Post("drp_state");
        Assert.Equal(new[] { "Select District", "Ernakulam", "Thrissur" }, browser.Options("drp_district"));
        browser.Form["drp_state"] = "2";
        browser.Post("drp_state");
        Assert.Equal(new[] { "Select District", "Chennai", "Madurai" }, browser.Options("drp_district"));

        // The delete lets this insert run again on the shared database, and the new district must
        // then appear, showing the list is read from tblDistrict on each post.
        stack.Scalar("delete from tblDistrict where Dist_id=10; insert into tblDistrict (Dist_id,Dist_nm,Count_id,State_id,status) values (10,'Pokhara',2,4,'1')");
        browser.Form["drp_country"] = "2";
        browser.Post("drp_country");
        browser.Form["drp_state"] = "4";
        browser.Post("drp_state");
        Assert.Equal(new[] { "Select District", "Pokhara" }, browser.Options("drp_district"));
    }

    [Fact]
    public void MediclaimShowsAndHidesTheCompanies()
    {
        browser.Form["mediclaim"] = "med_avail";
        browser.Post("med_avail");
        Assert.Contains("id=\"Panel_med\"", browser.Html);
        browser.Form["mediclaim"] = "med_notavail";
        browser.Post("med_notavail");
        Assert.DoesNotContain("id=\"Panel_med\"", browser.Html);
    }

    [Fact]
    public void CheckAUsername()
    {
        // Form has no txtuser_nm yet, so the field is not posted at all.
        browser.Post("lkbtnuser");
        Assert.Contains("alert('Please Enter Username')", browser.Html);
        browser.Form["txtuser_nm"] = "city hosp";
        browser.Post("lkbtnuser");
        Assert.Contains("alert('Space not allowed in username')", browser.Html);

        // The page checks names with an HA prefix, so the stored HAtakenname makes takenname
        // unavailable.
        stack.Scalar("insert into administrator (hid,username,password) values (1,'HAtakenname','x')");
        browser.Form["txtuser_nm"] = "takenname";
        browser.Post("lkbtnuser");
        Assert.Contains(">Unavailable</span>", browser.Html);
        Assert.DoesNotContain("id=\"hos_id\"", browser.Html);

        browser.Form["txtuser_nm"] = "freename";
        browser.Post("lkbtnuser");
        Assert.Contains(">Available</span>", browser.Html);
        Assert.Matches("id=\"hos_id\"[\\s\\S]*<span id=\"lblhid\">\\d{6}</span>", browser.Html);
    }

    [Fact]
    public void NewCode()
    {
        // The image URL carries a number after the question mark, so a new code must also change
        // the URL, keeping an old image from being shown.
        string first = browser.Code, image = Regex.Match(browser.Html, "CaptchaImage.aspx\\?\\d+").Value;
        browser.Post("lk_new_code");
        Assert.NotEqual(first, browser.Code);
        Assert.NotEqual(image, Regex.Match(browser.Html, "CaptchaImage.aspx\\?\\d+").Value);
    }

    [Fact]
    public void Register()
    {
        Fill(browser, "cityhosp");
        browser.Form.Remove("drp_currency"); // India locks it: a browser does not post it
        browser.Form["drp_country"] = "1";
        browser.Post("drp_country");
        browser.Form["drp_state"] = "1";
        browser.Post("drp_state");
        browser.Form["drp_district"] = "2";
        browser.Form["mediclaim"] = "med_avail";
        browser.Form["txtcompany"] = "Star Health";
        browser.Form["Textbox1"] = "Railway station";
        browser.Form["Textbox4"] = "2.5";
        // The form page as it was before the submit is kept for the replay below.
        string form = browser.Html;
        browser.Post("btnsubmit");
        Assert.Equal("reg_complete.aspx", browser.Path);
        string hid = stack.Scalar("select hid from administrator where username='HAcityhosp'").ToString();
        foreach (string shown in new[] { "City Care", "HAcityhosp", hid, "INR" })
            Assert.Contains(shown, browser.Html);
        // The stored password is Encrypt's output, so it is decrypted here and compared with
        // secret1.
        Assert.Equal("secret1", Decrypt((string)stack.Scalar("select password from administrator where hid=" + hid)));
        // In SQLite, || joins the columns; INR is stored although the locked list was not posted,
        // and rdb_ayur gives ayur_status 1.
        Assert.Equal("City Care|Kerala|Thrissur|Star Health|INR|1", stack.Scalar("select hname||'|'||state||'|'||district||'|'||mediclaim||'|'||currency_mode||'|'||ayur_status from hospital where hid=" + hid));
        Assert.Equal(0, stack.Scalar("select Status from HosptblFlowInformation where Hid=" + hid));
        // The landmarks come in count_land order: Textbox19 with Textbox3, then Textbox1 with
        // Textbox4, then a third row holding Not Mentioned and 0.0.
        Assert.Equal("1 1 2 Clinic gate 1.0|1 1 2 Railway station 2.5|1 1 2 Not Mentioned 0.0", stack.Scalar(
            "select group_concat(country_id||' '||state_id||' '||district_id||' '||land||' '||distance, '|') from (select * from landmark where hid=" + hid + " order by count_land)"));

        browser.Html = form; // the same form and solved code, sent once more for another account
        browser.Path = "Adminresistration.aspx";
        browser.Form["txtuser_nm"] = "cityhosp2";
        browser.Post("btnsubmit");
        // After a registration the solved code no longer matches the session, so the replayed
        // submit is refused.
        Assert.Contains("Incorrect Code, try again.", browser.Html);

        Browser other = new Browser(stack); // another hospital checks its username right after
        other.Get("Adminresistration.aspx");
        other.Form["txtuser_nm"] = "otherhosp";
        other.Post("lkbtnuser");
        Assert.Contains(">Available</span>", other.Html);
    }

    [Fact]
    public void Back()
    {
        // The btn prefix makes Post send image-button coordinates, which fires the button's click.
        browser.Post("btnback");
        Assert.Equal("home.aspx", browser.Path);
    }

    /// <summary>A form that registers: Singapore, with one landmark, a free username, the code.</summary>
    public static void Fill(Browser browser, string username)
    {
        // Each entry is name=value, split on ; and then =, so no value may contain either sign.
        foreach (string field in ("txthos_nm=City Care;txtaddress=MG Road;Textbox19=Clinic gate;Textbox3=1;hos_type=rdb_ayur;drp_country=3;" +
            "drp_currency=SGD;mediclaim=med_notavail;txtpassword=secret1;txtretype_password=secret1;chk_terms=on").Split(';'))
            browser.Form[field.Split('=')[0]] = field.Split('=')[1];
        browser.Form["txtuser_nm"] = username;
        // Code holds the X-Captcha header of the last response, so Fill must follow a request made
        // by the same browser.
        browser.Form["CodeNumberTextBox"] = browser.Code;
    }

    /// <summary>Cryptography.Encrypt undone with the key of Web.config.</summary>
    string Decrypt(string base64)
    {
        byte[] all = Convert.FromBase64String(base64);
        // The key is read by regex from the stack's copy of Web.config, the same app setting
        // Encrypt uses.
        string key = Regex.Match(System.IO.File.ReadAllText(System.IO.Path.Combine(stack.Www, "Web.config")), "key=\"CryptographyKey\" value=\"([^\"]+)\"").Groups[1].Value;
        using (Aes aes = Aes.Create())
        using (SHA256 sha = SHA256.Create())
        {
            aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            // The first 16 bytes are the IV that Encrypt put in front, one AES block long; the
            // rest is the cipher text.
            aes.IV = all.Take(16).ToArray();
            return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(all, 16, all.Length - 16));
        }
    }
}
