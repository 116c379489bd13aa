using Xunit;

// Street income: begging, busking, papers, scrap and bins (jobs J23-J32).
public class IncomeTests {
	[Fact]
	public void ClickingABinWalksThePlayerThereAndSearchesIt() {
		using Game game = new Game();
		string output = game.Play(Game.NewRun + Game.SkipIntro + "mouse Trash\nwait 25\nshow Tramp\nshow Popup");
		Assert.Equal("True", Game.Field(output, "Tramp", "searchedTrashToday"));
		Assert.Equal("TRASH", Game.Field(output, "Popup", "theTitleText"));
	}
}
