using System.Runtime.CompilerServices;

// The tests reach the view models and services, which are internal.
[assembly: InternalsVisibleTo("Zalnorel.Tests")]
