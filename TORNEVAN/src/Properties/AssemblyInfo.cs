using System.Reflection;
using System.Runtime.CompilerServices;

// The program version: a new project takes it (Base.Version, read as a dotted number) and the report prints it.
[assembly: AssemblyVersion("2.0.1")]
[assembly: InternalsVisibleTo("TORNEVAN.App.Tests")]
