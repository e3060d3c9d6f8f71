/*
 * A plain List of IntellisenseKeyword with no added members.
 */
using System.Collections.Generic;

namespace NETIntelli
{
    public class IntellisenseKeywordCollection : System.Collections.Generic.List<IntellisenseKeyword>
    {
    }
}
