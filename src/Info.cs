/*
 * Exposes the executing assembly's version number as a string.
 */
using System.Reflection;

namespace FentaNo
{
    internal static class Info
    {
        public static string AssemblyVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }
}
