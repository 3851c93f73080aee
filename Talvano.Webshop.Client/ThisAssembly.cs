using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.3.37.35081")]
[ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
	internal const string AssemblyVersion = "2.0.0.0";

	internal const string AssemblyFileVersion = "2.0.90.36046";

	internal const string AssemblyInformationalVersion = "2.0.90+ce8c85af4d";

	internal const string AssemblyName = "Dapper";

	internal const string AssemblyTitle = "Dapper";

	internal const string AssemblyConfiguration = "Release";

	internal const string GitCommitId = "ce8c85af4deece6e9b3511753a8b670bb85f13d8";

	internal static readonly DateTime GitCommitDate = new DateTime(637552919740000000L, DateTimeKind.Utc);

	internal const string PublicKey = "0024000004800000940000000602000000240000525341310004000001000100c5cea50f56984d3b4ce91a51cb869a883cee591cd87ca586ca8fccda6519a0670c0e7300e1c52558ffd393131be5c6f9ad8254ddd413d5ae5fe0d93d2a37e37783f3d02cba1c104e8cbf7b3e66d2d793fd7a7b2c2848d74a752da997bc331134f232c02a14d6fb1b8d6474421790990cb683f4cfeb119388f98daf01ad8003a3";

	internal const string PublicKeyToken = "e3e8412083d25dd3";

	internal const bool IsPublicRelease = true;

	internal const bool IsPrerelease = false;

	internal const string RootNamespace = "Dapper";
}
