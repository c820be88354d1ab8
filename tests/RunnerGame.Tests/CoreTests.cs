/*
 * Checks that EthSecureNumber adds negatives and wraps from int.MaxValue + 1 to int.MinValue, and
 * that ConsoleService drops levels below its minimum while Log.Error's message and detail reach
 * the console on separate lines.
 */
using Dortario.Utils.Logger;
using Dortario.Utils.Logger.Service;
using Xunit;

public class CoreTests
{
	[Fact]
	public void SecureNumberAddsNegativesAndWrapsOnOverflow()
	{
		var number = new EthSecureNumber(5);
		number.add(-8);
		Assert.Equal(-3, number.getValue());
		number.setValue(int.MaxValue);
		number.add(1);
		Assert.Equal(int.MinValue, number.getValue());
	}

	[Fact]
	public void ConsoleServiceDropsLevelsUnderItsMinimumAndLogErrorReachesIt()
	{
		var service = new ConsoleService(LogLevel.Warning);
		Assert.Equal("", Play.Capture(() => service.AddLog(LogLevel.Info, "quiet")));
		Assert.Contains("heard", Play.Capture(() => service.AddLog(LogLevel.Warning, "heard")));
		Assert.Contains("broken\ndetail", Play.Capture(() => Log.Error("broken", "detail")));
	}
}
