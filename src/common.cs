using System.Configuration;

public class common
{
    /// <summary>
    /// This returns the SQL Server connection string named "hospital" in Web.config.
    /// </summary>
    public static string connect()
    {
        return ConfigurationManager.ConnectionStrings["hospital"].ConnectionString;
    }
}
