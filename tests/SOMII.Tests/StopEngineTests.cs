/*
 * Drives StopEngine with mouse clicks at (0, 0), where button 0 works the left valve and 1 the
 * right, and checks the printed engine record.
 */
using System.Text.RegularExpressions;
using Xunit;

public class StopEngineTests
{
    static string[] Click(int button, float thenWait)
    {
        return new[] { "press 0 0 " + button, "release 0 0 " + button, "wait " + thenWait };
    }

    // The tutorial's four drops: the left click on the oil, the right on the water, two let go.
    static void Tutorial(Play play)
    {
        // After 22 s comes the left click, and the waits after each click match those the first
        // test uses.
        play.Run("wait 22");
        play.Run(Click(0, 16.5f));
        play.Run(Click(1, 38.5f));
    }

    [Fact]
    public void StopEngineGradesValveClicksAndPassingDropsIntoRecords()
    {
        using (Play play = new Play())
        {
            play.Run("type InputField_Code pelvitor_testpage", "click Button_Confirm", "choose Dropdown_Package 0", "click Button_Game_9", "wait 22");
            Assert.Contains("position (-0.65, -2.34", play.Show("Oil(Clone)"));
            // A left click turns Valve_1 to rotation 270 and removes the speech bubble.
            play.Run(Click(0, 1));
            Assert.Equal("SpeechBubble_1: none", play.Show("SpeechBubble_1"));
            Assert.Contains("rotation 270", play.Show("Valve_1"));
            play.Run("wait 15.5");
            play.Run(Click(1, 38.5f));
            // the first water on the left is the wrong kind there: bad; the right valve on its water: great, then good a little early
            play.Run(Click(0, 0.6f));
            play.Run(Click(1, 3.2f));
            play.Run(Click(1, 0.1f));
            Assert.Contains("text \"1\"", play.Show("ComboNumber"));
            play.Run("wait 2.6");
            // The 200 s wait lets the rest of the 100 drops pass unclicked. Their five counts add
            // up to 100 (2 + 1 + 53 + 1 + 43), and engineRecord2 stays zero at school year 1.
            play.Run(Click(0, 200));
            Assert.Equal("{\"tryCount\":100,\"tryCount2\":0,\"engineRecord\":[{\"great\":2,\"good_click\":1,\"good_noclick\":53,\"bad\":1,\"no\":43}]," +
                "\"engineRecord2\":[{\"great\":0,\"good_click\":0,\"good_noclick\":0,\"bad\":0,\"no\":0}]}",
                Regex.Match(play.Output, "\\{\"tryCount\".*\\}").Value);
            Assert.EndsWith("scene TestPage\n", play.Output.Replace("\r", ""));
        }
    }

    [Fact]
    public void PackageTwoGoesOnInHighSpeedAfterTheHundredthDrop()
    {
        using (Play play = new Play())
        {
            play.Open("StopEngine", 3, 9, true);
            Tutorial(play);
            // At school year 3 drops go on after the hundredth. With no clicks, each extra drop
            // counts as good_noclick or no, so their sum must equal tryCount2.
            play.Run("wait 300");
            Match record = Regex.Match(play.Output, "\\{\"tryCount\":100,\"tryCount2\":(\\d+),.*\"engineRecord2\":\\[\\{\"great\":0,\"good_click\":0,\"good_noclick\":(\\d+),\"bad\":0,\"no\":(\\d+)\\}\\]\\}");
            Assert.True(record.Success, play.Output);
            Assert.True(int.Parse(record.Groups[1].Value) > 50);
            Assert.Equal(int.Parse(record.Groups[1].Value), int.Parse(record.Groups[2].Value) + int.Parse(record.Groups[3].Value));
        }
    }
}
