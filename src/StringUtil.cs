/*
 * Matches whole strings against wildcard patterns.
 */
using System.Text.RegularExpressions;

public class StringUtil {
    public static bool WildcardMatch (string s, string wildcard, bool case_sensitive = false) {
        // Escaping the pattern and then restoring star and question mark turns a*b? into ^a.*b.$,
        // which matches axyzbc.
        string pattern = "^" + Regex.Escape(wildcard).Replace("\\*", ".*").Replace("\\?", ".") + "$";
        Regex regex;
        if (case_sensitive) {
            regex = new Regex(pattern);
        } else {
            regex = new Regex(pattern, RegexOptions.IgnoreCase);
        }
        return regex.IsMatch(s);
    }
}
