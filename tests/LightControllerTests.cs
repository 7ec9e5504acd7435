/*
 * Tests how LightController turns each status into LED bits, and how auto mode follows the
 * microphone while a status chosen by hand ignores it.
 */
using Xunit;

namespace WorkIndicator.Tests;

public class LightControllerTests
{
    /// <summary>
    /// Masks for LED indices 0, 1 and 2 as GetLeds sets them.
    /// </summary>
    private const int Green = 1;
    private const int Red = 2;
    private const int Yellow = 4;

    [Theory]
    [InlineData(Status.Auto, Green)]
    [InlineData(Status.Free, Green)]
    [InlineData(Status.Working, Yellow)]
    [InlineData(Status.OnPhone, Red | Yellow)]
    [InlineData(Status.Talking, Red)]
    public void EachStatusLightsItsLeds(Status status, int leds)
    {
        Assert.Equal(leds, LightController.GetLeds(status));
    }

    [Fact]
    public void AutoModeFollowsTheMicrophoneAndAStatusChosenByHandStays()
    {
        // No light is opened here, so each update only changes the static state and skips the
        // device write.
        LightController.Status = Status.Auto;

        LightController.HandleMicrophoneInUseChanged(true);
        Assert.Equal(Status.Talking, LightController.Status);
        Assert.Equal(Red, LightController.GetLeds(LightController.Status));

        LightController.HandleMicrophoneInUseChanged(false);
        Assert.Equal(Status.Auto, LightController.Status);
        Assert.Equal(Green, LightController.GetLeds(LightController.Status));

        // Choosing Working by hand leaves auto mode, so microphone use no longer turns the status
        // into Talking.
        LightController.Status = Status.Working;
        LightController.HandleMicrophoneInUseChanged(true);
        Assert.Equal(Status.Working, LightController.Status);
    }
}
