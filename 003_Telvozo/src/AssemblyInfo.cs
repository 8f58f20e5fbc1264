using System.Reflection;

[assembly: AssemblyVersion("11.1.0.0")]
