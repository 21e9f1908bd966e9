using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;

#pragma warning disable 1699
[assembly: AssemblyCompany("Example Corp")]
[assembly: AssemblyCopyright("Copyright ©  2010")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyTrademark("Example Corp")]
[assembly: AssemblyProduct("Example Telephony Suite")]
[assembly: AssemblyCulture("")]
[assembly: AllowPartiallyTrustedCallers]
[assembly: InternalsVisibleTo("PluginLauncher.Tests")]
