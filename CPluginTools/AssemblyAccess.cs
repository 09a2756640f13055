/*
 * Reads the plug-in assembly's own attributes through reflection, each property looking up one
 * attribute type on the assembly that holds this class. All properties except the version go
 * through one generic helper, so an attribute that is not applied gives an empty string rather
 * than null.
 */
using System;
using System.Reflection;

namespace CPluginTools
{
    /// <summary>
    /// The plug-in assembly's own attributes (set by the build file), as the plug-in reports them to
    /// the host.
    /// </summary>
    public static class AssemblyAccess
    {
        private static readonly Assembly assembly = typeof(AssemblyAccess).Assembly;

        /// <summary>
        /// Looks up the attribute of type T on the assembly and hands it to the selector.
        /// GetCustomAttribute returns null when the attribute is not applied, and that case becomes
        /// string.Empty.
        /// </summary>
        private static string attribute<T>(Func<T, string> value) where T : Attribute
        {
            T found = (T)Attribute.GetCustomAttribute(assembly, typeof(T));
            return found == null ? string.Empty : value(found);
        }

        public static string AssemblyTitle
        {
            get { return attribute<AssemblyTitleAttribute>(a => a.Title); }
        }

        public static string AssemblyProduct
        {
            get { return attribute<AssemblyProductAttribute>(a => a.Product); }
        }

        public static string AssemblyVersion
        {
            get { return assembly.GetName().Version.ToString(); }
        }

        public static string AssemblyCompany
        {
            get { return attribute<AssemblyCompanyAttribute>(a => a.Company); }
        }

        public static string AssemblyDescription
        {
            get { return attribute<AssemblyDescriptionAttribute>(a => a.Description); }
        }

        public static string AssemblyTrademark
        {
            get { return attribute<AssemblyTrademarkAttribute>(a => a.Trademark); }
        }

        public static string AssemblyCopyright
        {
            get { return attribute<AssemblyCopyrightAttribute>(a => a.Copyright); }
        }
    }
}
