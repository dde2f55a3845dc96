/*
 * Scene 0 plays the intro movie, offers a tap button after three seconds, and tapping opens the
 * start page.
 */
using Xunit;

public class IntroTests
{
	[Fact]
	public void MovieThenTapLoadsTheGame ()
	{
		using (Play p = new Play ()) {
			p.Launch (0);
			Assert.Contains ("Movie: vdo_P.mp4", p.Out);
			p.Do ("wait 3");
			Assert.Contains ("button tap", p.Show ());
			p.Do ("click tap");
			Assert.Contains ("page StartPage", p.Show ());
			p.NoExceptions ();
		}
	}
}
