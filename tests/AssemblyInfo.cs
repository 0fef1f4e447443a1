using Xunit;

// The programs under test keep static state (trace files, storages, console): run one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
