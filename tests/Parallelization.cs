// The parts share static state (Core, CS, device folders) and local ports: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
