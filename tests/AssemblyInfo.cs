// The parts keep process-wide state (002's lazily built element maps, 001's error list provider, the MPF's global service
// provider) and their windows run on WinForms, one sitting at a time: the tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
