/*
 * Describes the record that script processors work on: heading values read or written by code,
 * decimal amounts, counts of headings or groups whose codes match a regex, and the groups under a
 * heading.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Tools.Scripts
{
    [ComVisible(false)]
    public interface IObject
    {
        //info rubrique 
        string GetHeadingValue(string headingCode);
        decimal GetHeadingAmount(string headingCode);
        void SetHeadingValue(string headingCode, string value);
        int GetHeadingCount(Regex regex, bool countEmptyValue, bool countDelayed);

        //totaux de les groupes
        int GetGroupCount(Regex regex);
        IEnumerable<IObject> Groups(string headingCode);
    }
}
