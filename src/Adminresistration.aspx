<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Adminresistration.aspx.cs" Inherits="Adminresistration" EnableEventValidation="false" %>
<%-- Mono's RadioButton validates a group that has nothing checked as a forged postback, so any
     postback before every radio group is answered fails with event validation on. --%>
<%@ Register Src="~/header1.ascx" TagPrefix="uc1" TagName="header1" %>
<%@ Register Src="~/footer.ascx" TagPrefix="uc1" TagName="footer" %>
<%@ Register TagPrefix="hosp" Namespace="" Assembly="Adminresistration" %>
<!DOCTYPE html>
<html>
<head>
    <title>Hospital Registration</title>
    <script type="text/javascript">
        // Page_Load hooks these to OnChange: each keeps its box within the size of the column
        // that stores it.
        function limit(id, size) {
            var box = document.getElementById(id);
            if (box.value.length > size) {
                alert('You Can Not Write More Than ' + size + ' Letters Here.');
                box.value = box.value.substring(0, size);
            }
            return true;
        }
        function address_limit() { return limit('txtaddress', 300); }
        function landmark_limit() { return limit('txtland_mark', 200); }
        function webadd_limit() { return limit('txtweb_addr', 100); }
        function company_limit() { return limit('txtcompany', 200); }
        function about_limit() { return limit('txthos_details', 1000); }
    </script>
</head>
<body>
<form id="Form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <uc1:header1 ID="Header1_2" runat="server" />
    <table id="Panel3" runat="server">
        <tr><td colspan="2"><asp:Label ID="lblmsg" runat="server" ForeColor="Red" /></td></tr>
        <tr><td>Hospital Name</td><td><asp:TextBox ID="txthos_nm" runat="server" /></td></tr>
        <tr><td>Web Address</td><td><asp:TextBox ID="txtweb_addr" runat="server" /></td></tr>
        <tr><td>Hospital Type</td><td>
            <asp:RadioButton ID="rdb_non_ayur" runat="server" GroupName="hos_type" Text="Allopathy" />
            <asp:RadioButton ID="rdb_ayur" runat="server" GroupName="hos_type" Text="Ayurveda" /></td></tr>
        <tr><td>About the Hospital</td><td><asp:TextBox ID="txthos_details" runat="server" Columns="50" /></td></tr>
        <tr><td colspan="2">
            <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate>
            <table>
                <tr><td>Country</td><td><asp:DropDownList ID="drp_country" runat="server" AutoPostBack="true" DataTextField="Country" DataValueField="Count_id" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" /></td></tr>
                <tr><td>State</td><td><asp:DropDownList ID="drp_state" runat="server" AutoPostBack="true" DataTextField="State_nm" DataValueField="State_id" OnSelectedIndexChanged="DropDownList2_SelectedIndexChanged" /></td></tr>
                <tr><td>District</td><td><asp:DropDownList ID="drp_district" runat="server" DataTextField="Dist_nm" DataValueField="Dist_id" /></td></tr>
                <tr><td>Address</td><td><asp:TextBox ID="txtaddress" runat="server" Columns="50" /></td></tr>
                <tr id="tr_land_mark" runat="server"><td>Land Mark</td><td><asp:TextBox ID="txtland_mark" runat="server" Columns="50" /></td></tr>
                <tr><td>Land Marks and Distances (km)</td><td>
                    <asp:TextBox ID="Textbox19" runat="server" /> <asp:TextBox ID="Textbox3" runat="server" /><br />
                    <asp:TextBox ID="Textbox1" runat="server" /> <asp:TextBox ID="Textbox4" runat="server" /><br />
                    <asp:TextBox ID="Textbox2" runat="server" /> <asp:TextBox ID="Textbox5" runat="server" /></td></tr>
                <tr><td>Blood Bank</td><td>
                    <asp:RadioButton ID="Blood_avail" runat="server" GroupName="blood" Text="Available" />
                    <asp:RadioButton ID="blood_notavail" runat="server" GroupName="blood" Text="Not Available" /></td></tr>
                <tr><td>Mediclaim</td><td>
                    <asp:RadioButton ID="med_avail" runat="server" GroupName="mediclaim" Text="Available" AutoPostBack="true" OnCheckedChanged="med_avail_CheckedChanged" />
                    <asp:RadioButton ID="med_notavail" runat="server" GroupName="mediclaim" Text="Not Available" AutoPostBack="true" OnCheckedChanged="med_notavail_CheckedChanged" /></td></tr>
                <tr id="Panel_med" runat="server"><td>Tie-up Companies</td><td><asp:TextBox ID="txtcompany" runat="server" Columns="50" /></td></tr>
                <tr><td>Ambulance</td><td>
                    <asp:RadioButton ID="ambu_avail" runat="server" GroupName="ambulance" Text="Available" />
                    <asp:RadioButton ID="ambu_notavail" runat="server" GroupName="ambulance" Text="Not Available" /></td></tr>
            </table>
            </ContentTemplate></asp:UpdatePanel>
            <asp:UpdateProgress ID="UpdateProgress1" runat="server" AssociatedUpdatePanelID="UpdatePanel1"><ProgressTemplate>Please wait...</ProgressTemplate></asp:UpdateProgress>
        </td></tr>
        <tr><td colspan="2">
            <asp:UpdatePanel ID="UpdatePanel3" runat="server" UpdateMode="Conditional"><ContentTemplate>
            <table>
                <tr><td>Username</td><td><asp:TextBox ID="txtuser_nm" runat="server" />
                    <asp:Button ID="lkbtnuser" runat="server" Text="Check Availability" OnClick="lkbtnuser_Click" />
                    <asp:Label ID="lbluser" runat="server" /></td></tr>
                <tr id="hos_id" runat="server"><td>Hospital ID</td><td><asp:Label ID="lblhid" runat="server" /></td></tr>
                <tr><td>Password</td><td><asp:TextBox ID="txtpassword" runat="server" TextMode="Password" /></td></tr>
                <tr><td>Retype Password</td><td><asp:TextBox ID="txtretype_password" runat="server" TextMode="Password" /></td></tr>
                <tr><td>Contact Person</td><td><asp:TextBox ID="txtcontactperson" runat="server" /></td></tr>
                <tr><td>Contact Number</td><td><asp:TextBox ID="txtcontactno" runat="server" /></td></tr>
                <tr><td>Currency</td><td><hosp:CurrencyDropDownList ID="drp_currency" runat="server">
                    <asp:ListItem>Select Currency</asp:ListItem>
                    <asp:ListItem>INR</asp:ListItem>
                    <asp:ListItem>USD</asp:ListItem>
                    <asp:ListItem>EUR</asp:ListItem>
                    <asp:ListItem>NPR</asp:ListItem>
                    <asp:ListItem>SGD</asp:ListItem>
                </hosp:CurrencyDropDownList></td></tr>
            </table>
            </ContentTemplate>
            <Triggers><asp:AsyncPostBackTrigger ControlID="drp_country" /><asp:PostBackTrigger ControlID="lkbtnuser" /></Triggers>
            </asp:UpdatePanel>
            <asp:UpdateProgress ID="UpdateProgress2" runat="server" AssociatedUpdatePanelID="UpdatePanel3"><ProgressTemplate>Please wait...</ProgressTemplate></asp:UpdateProgress>
        </td></tr>
        <tr><td colspan="2">
            <asp:UpdatePanel ID="UpdatePanel4" runat="server" UpdateMode="Conditional"><ContentTemplate>
            <table>
                <tr><td>Email</td><td><asp:TextBox ID="txtemail" runat="server" /></td></tr>
                <tr><td>Customer Support</td><td><asp:TextBox ID="txtcussupport" runat="server" /></td></tr>
                <tr><td>Code</td><td><img src="CaptchaImage.aspx?<%= DateTime.Now.Ticks %>" alt="Code" /><br />
                    <asp:TextBox ID="CodeNumberTextBox" runat="server" />
                    <asp:Label ID="Label1" runat="server" Text="Type the code shown above." />
                    <asp:LinkButton ID="lk_new_code" runat="server" Text="New Code" OnClick="lk_new_code_Click" /></td></tr>
            </table>
            </ContentTemplate></asp:UpdatePanel>
        </td></tr>
        <tr><td colspan="2"><asp:CheckBox ID="chk_terms" runat="server" Text="I agree to the " />
            <asp:HyperLink ID="hlk_terms" runat="server" Text="Terms and Conditions" /></td></tr>
        <tr><td colspan="2"><asp:ImageButton ID="btnsubmit" runat="server" ImageUrl="~/images/submit.png" AlternateText="Submit" />
            <asp:ImageButton ID="btnback" runat="server" ImageUrl="~/images/back.png" AlternateText="Back" /></td></tr>
    </table>
    <uc1:footer ID="Footer1" runat="server" />
</form>
</body>
</html>
