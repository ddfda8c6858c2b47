using Xunit;

// WinForms under Mono is not safe to drive from several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
