/*
 * Runs the Example assembly's entry point and checks the shared log it writes, section by section,
 * from an empty level through a crash to the reset.
 */
using Xunit;

public class ExampleTests : SceneTest
{
    [Fact]
    public void The_example_plays_the_level_steers_crashes_and_resets()
    {
        System.Reflection.Assembly.Load("Example").EntryPoint.Invoke(null, null);
        // Text before the first "== " heading lands in steps[0], so seven entries mean six
        // headings.
        string[] steps = Log.Split("== ");
        Assert.Equal(7, steps.Length);
        Assert.Contains("pieces: none", steps[1]);
        Assert.Contains("Meadow start x=0.0", steps[2]);
        Assert.Contains("player at (0.00, ", steps[2]);
        Assert.Contains(", 3.00), shown: True", steps[3]);
        Assert.Contains("Canyon", steps[4]);
        Assert.Contains("shown: False", steps[5]);
        Assert.Contains("1.000, 0.000) to RGBA(1.000, 1.000, 1.000, 0.000)", steps[5]);
        Assert.Contains(", 0.00), shown: True", steps[6]);
        Assert.Contains("pieces: none", steps[6]);
        Assert.Contains("0.500)", steps[6]);
    }
}
