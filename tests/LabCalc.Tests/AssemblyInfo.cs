// Each test class stops the programs it started (Caches, servers) when it ends, not at the end of the run.
[assembly: Microsoft.VisualStudio.TestTools.UnitTesting.ClassCleanupExecution(Microsoft.VisualStudio.TestTools.UnitTesting.ClassCleanupBehavior.EndOfClass)]
