using System.Runtime.CompilerServices;

// The tests reach Scheduler.CRMBIDataScheduling, which is internal.
[assembly: InternalsVisibleTo("Security.Tests")]
