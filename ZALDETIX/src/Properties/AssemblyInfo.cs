using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ZALDETIX.Tests")]
