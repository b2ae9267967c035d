using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashLoadsTheMenuAfterItsWait()
	{
		Play.Start();
		Assert.Contains("scene MainMenu", Play.Screen());
	}
}
