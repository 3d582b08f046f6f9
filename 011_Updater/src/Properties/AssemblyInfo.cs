using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Updater.Tests")]
