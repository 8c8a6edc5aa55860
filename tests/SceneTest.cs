using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine and a fresh application state.</summary>
public abstract class SceneTest {
	protected SceneTest() {
		Engine.Reset();
		MApplication.instance.pause = false;
		MApplication.instance.currentLevel = 0;
		MApplication.instance.useStars = false;
	}
}
