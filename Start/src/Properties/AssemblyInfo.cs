using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("TORNEVAN.App.Tests")]
