[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Quasario.Tests")]
