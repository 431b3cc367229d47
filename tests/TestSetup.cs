using Xunit;

// TheImager is one shared instance and WinForms wants one UI thread: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
