using UnityEngine;
using Xunit;

public class LevelTests : SceneTest {
	[Fact]
	public void AThrowAtAPumpkinBreaksItAndUsesABomb() {
		Game game = Level.Build();
		Level.Throw(new Vector2(-2, 0));
		Assert.Equal(1, game.contpump);
		Assert.Equal(2, game.countbomb);
	}
}
