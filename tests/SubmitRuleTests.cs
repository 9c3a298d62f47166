/*
 * Checks a registration page through a shared browser whose form JobTests.Fill prefills with
 * username "goodname". Each refused submit must show its message, stay on Adminresistration.aspx
 * and store no 'HAgoodname' row. A wrong code must be refused and replaced, and a country without
 * states must fill districts directly.
 */
using Xunit;

/// <summary>The checks of Button1_Click that registration rests on, and the country-only districts.</summary>
[Collection("stack")]
public class SubmitRuleTests : PageTests
{
    public SubmitRuleTests(Stack stack) : base(stack)
    {
        JobTests.Fill(browser, "goodname");
    }

    [Theory]
    [InlineData("Textbox19=", "alert('Atleast One Land Mark Should Be Provided...')")]
    [InlineData("Textbox3=1.5 km", "alert('Distance Must Be A Number.')")]
    [InlineData("txtuser_nm=short", "alert('Username Length Must Be Atleast 6.')")]
    [InlineData("txtpassword=abc12;txtretype_password=abc12", "alert('Password Length Must Be Atleast 6.')")]
    [InlineData("txtretype_password=secret2", "alert('Password & Confirm Password Do Not Match.')")]
    [InlineData("hos_type=", "alert('Please select your hospital type.')")]
    [InlineData("txtuser_nm=good name", "alert('Space not allowed in username')")]
    [InlineData("chk_terms=", "You must agree to the Terms and Conditions")]
    [InlineData("drp_currency=Select Currency", "Please Select Your Currency Type")]
    [InlineData("mediclaim=med_avail", "Please Enter Your Tieup Comapany Names")]
    [InlineData("txtuser_nm=takenuser", "alert('username not available')")]
    public void SubmitIsRefused(string fields, string message)
    {
        // Seeds 'HAtakenuser' so the "takenuser" case hits the availability check; deleting hid 2
        // first lets the insert repeat across cases.
        stack.Scalar("delete from administrator where hid=2; insert into administrator (hid,username,password) values (2,'HAtakenuser','x')");
        // Each case is semicolon-separated name=value pairs;
        // "txtpassword=abc12;txtretype_password=abc12" sets both to the same five characters, so
        // only the length rule fails.
        foreach (string field in fields.Split(';'))
        {
            string[] pair = field.Split('=');
            // An empty value drops the field from the post, as for "chk_terms=" or "hos_type=".
            if (pair[1] == "")
                browser.Form.Remove(pair[0]);
            else
                browser.Form[pair[0]] = pair[1];
        }
        browser.Post("btnsubmit");
        Assert.Contains(message, browser.Html);
        Assert.Equal("Adminresistration.aspx", browser.Path);
        Assert.Null(stack.Scalar("select hid from administrator where username='HAgoodname'"));
    }

    [Fact]
    public void AWrongCodeIsRefusedWithANewCode()
    {
        string code = browser.Code;
        browser.Form["CodeNumberTextBox"] = "wrong";
        browser.Post("btnsubmit");
        Assert.Contains("Incorrect Code, try again.", browser.Html);
        // A refused code is replaced, so the old one cannot be retried.
        Assert.NotEqual(code, browser.Code);

        Browser expired = new Browser(stack) { Html = browser.Html, Path = browser.Path }; // the session is gone
        foreach (var field in browser.Form)
            expired.Form[field.Key] = field.Value;
        // Even the code shown on the page fails, because the check relies on the session.
        expired.Form["CodeNumberTextBox"] = browser.Code;
        expired.Post("btnsubmit");
        Assert.Contains("Incorrect Code, try again.", expired.Html);
    }

    [Fact]
    public void ACountryWithoutStatesLoadsItsDistricts()
    {
        // Posts back the prefilled country through its dropdown.
        browser.Post("drp_country");
        Assert.Equal(new[] { "No State" }, browser.Options("drp_state"));
        Assert.Equal(new[] { "Select District", "Central", "East" }, browser.Options("drp_district"));
    }
}
