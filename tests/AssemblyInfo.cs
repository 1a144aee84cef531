// Games share one SDL and GL context per process, so tests that start them run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
