// The engine stand-in keeps one static world (objects, time, PlayerPrefs), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
