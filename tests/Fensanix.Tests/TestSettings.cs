using Xunit;

// The tests show WinForms screens under Xvfb and load the programs' assemblies from bin/; run in parallel on
// Mono, their test host now and then aborts (SIGABRT) at start. They run one collection at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
