/*
 * Defines classes whose members ignore their arguments and return fixed results: the invariant
 * culture, null, a constant string, false, or nothing.
 */
using System;
using System.Globalization;
using System.Security;
using System.Runtime.Versioning;
using System.Threading;

namespace Replacements
{
    #pragma warning disable 414
    #pragma warning disable 169
    #pragma warning disable 67

    public static class Thread
    {
        /// <summary>
        /// The thread argument is never read, so even null yields the invariant culture.
        /// </summary>
        public static CultureInfo GetCurrentCulture(System.Threading.Thread thread) => CultureInfo.InvariantCulture;
    }

    public class Encoding
    {
        public static object InvokeI18N(string name, params object[] args) => null;
    }

    public class Enum
    {
        /// <summary>
        /// Both overloads ignore the format and provider and return the same literal.
        /// </summary>
        public string ToString(string s) => "MOOIE ENUM HOOR";
        public string ToString(string s, IFormatProvider p) => "MOOIE ENUM HOOR";
    }

    public class MSCompatUnicodeTable
    {
        public static bool IsReady => false;
    }
    public class Attribute
    {
        /// <summary>
        /// Empty body: nothing is checked or thrown, whatever the arguments.
        /// </summary>
        public static void CheckParameters(object element, Type attributeType) {}
    }
}
namespace Unity.Fake.System.Security
{
    class SecurityFrame
    {
        public void InitFromRuntimeFrame (object frame) {}
    }
}
