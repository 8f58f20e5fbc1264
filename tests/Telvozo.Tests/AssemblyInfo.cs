// The program's classes keep static state (the open tree, settings, caches) that the tests share,
// so the tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
