using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// The user's registration and licence state, and the checks on what the user types in. The
/// validators return "~good~" or the message to show in the field.
/// </summary>
public static class Security
{
    public static bool REGISTERED = false;  // A licence file with this user is on the device.
    public static bool AUTHORIZED = false;  // Only an authorizing answer of the web service sets this.
    public static bool EXPIRED = false;     // The web service said this version has expired.

    public static string userLicense = "";
    public static string userName = "";
    public static string userPwd = "";
    public static string userToken = "";
    public static string userIP = "";
    public static string levelCode = "";
    public static int level = 0;
    public static string daysLeftCode = "";
    public static int daysLeft = 0;

    public static string userFeedback = "";

    public static string ValidateEmail(string email)
    {
        if (string.IsNullOrEmpty(email) || email.Length > 60 ||
            !Regex.IsMatch(email, @"^[A-Za-z0-9._%+-]+@[A-Za-z0-9-]+(\.[A-Za-z0-9-]+)*\.[A-Za-z]{2,}$"))
        {
            return "Please enter a valid email address.";
        }
        return "~good~";
    }

    public static string ValidatePassword(string password)
    {
        if (string.IsNullOrEmpty(password) || password.Length < 8 || password.Length > 20 ||
            !Regex.IsMatch(password, "[A-Za-z]") || !Regex.IsMatch(password, "[0-9]") ||
            Regex.IsMatch(password, @"\s"))
        {
            return "Use 8 to 20 characters with a letter and a digit, no spaces.";
        }
        return "~good~";
    }

    public static string ValidateName(string name, int min, int max)
    {
        if (name == null || name.Length < min || name.Length > max ||
            !Regex.IsMatch(name, @"^[A-Za-z0-9 '.-]*$"))
        {
            return "Use " + min + " to " + max + " letters or digits.";
        }
        return "~good~";
    }

    /// <summary>
    /// Drops markup tags, keeps letters, digits, white space as single spaces and plain
    /// punctuation, at most 500 characters, in userFeedback, and returns it.
    /// </summary>
    public static string ValidateFeedback(string feedback)
    {
        StringBuilder clean = new StringBuilder();
        foreach (char c in Regex.Replace(feedback ?? "", "<[^>]*>", ""))
        {
            if (char.IsWhiteSpace(c))
            {
                if (clean.Length > 0 && clean[clean.Length - 1] != ' ')
                {
                    clean.Append(' ');
                }
            }
            else if (char.IsLetterOrDigit(c) || ".,;:!?'-()@".IndexOf(c) >= 0)
            {
                clean.Append(c);
            }
        }
        userFeedback = clean.ToString().Trim();
        if (userFeedback.Length > 500)
        {
            userFeedback = userFeedback.Substring(0, 500);
        }
        return userFeedback;
    }
}

/// <summary>
/// The licence file's content, taken from Security when the object is constructed.
/// </summary>
[System.Serializable]
public class ClusterA {
	public string ca10;
	public string ca11;
	public string ca12;
	public string ca13;
	public string ca14;
	public string ca15;
	public int ca16;
	public string ca17;
	public int ca18;

    public ClusterA()
    {
		ca10 = Security.userLicense;
		ca11 = Security.userName;
		ca12 = Security.userPwd;
		ca13 = Security.userToken;
		ca14 = Security.userIP;
		ca15 = Security.levelCode;
		ca16 = Security.level;
		ca17 = Security.daysLeftCode;
		ca18 = Security.daysLeft;
	}
}
