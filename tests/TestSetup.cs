using Xunit;

// The tests share one agent folder, the registry and WinForms state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
