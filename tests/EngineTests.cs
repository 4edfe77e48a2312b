using UnityEngine;
using Xunit;

// The engine is static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineTests
{
	[Fact]
	public void RotateScriptTurns180DegreesASecondAboutZ()
	{
		Engine.Clear();
		Time.timeScale = 1f;
		GameObject prop = new GameObject("Prop");
		prop.AddComponent<RotateScript>();
		Engine.Run(1f);
		Assert.Equal(180f, prop.transform.rotation.eulerAngles.z, 1);
	}
}
