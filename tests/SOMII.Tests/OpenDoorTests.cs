/*
 * Drives the OpenDoor game by dragging number buttons into door cells and checks positions,
 * sprites and the records. Button i starts at x = 0.9i - 3.6, y -3.2, so i = 6 is NumberButton_7
 * at 1.80. Cell starts a drag from an already placed cell. Cell x,y lies at (-0.68 + 1.2x, 0.97 -
 * 1.2y).
 */
using System.Collections.Generic;
using System.Globalization;
using Xunit;

public class OpenDoorTests
{
    // Number button i (0-8) dragged to door cell x,y; a cell of -1,-1 is outside the door.
    static string[] Drag(float fromX, float fromY, int x, int y)
    {
        string to = x < 0 ? "0 0" : string.Format(CultureInfo.InvariantCulture, "{0} {1}", -0.68f + 1.2f * x, 0.97f - 1.2f * y);
        return new[] { string.Format(CultureInfo.InvariantCulture, "press {0} {1}", fromX, fromY), "wait 0.1", "move " + to, "wait 0.1", "release " + to, "wait 0.1" };
    }

    static string[] Button(int i, int x, int y)
    {
        return Drag(i * 0.9f - 3.6f, -3.2f, x, y);
    }

    static string[] Cell(int fromX, int fromY, int x, int y)
    {
        return Drag(-0.68f + 1.2f * fromX, 0.97f - 1.2f * fromY, x, y);
    }

    [Fact]
    public void OpenDoorPlaysTutorialAndDoorsIntoRecords()
    {
        using (Play play = new Play())
        {
            play.Run("type InputField_Code pelvitor_testpage", "click Button_Confirm", "choose Dropdown_Package 0", "click Button_Game_8", "wait 10");
            // The tutorial eye has not reached (-2, 2.5) 10 s in.
            Assert.DoesNotContain("position (-2.00, 2.50", play.Show("TutorialEye"));
            play.Run("wait 71.6");
            Assert.Contains("active True", play.Show("Finger"));
            play.Run(Button(2, 1, 1));
            play.Run("wait 4");
            // stage 1: a wrong number fills the door, retry, then the right one
            Assert.Contains("text \"12\"", play.Show("TotalNumber_Row"));
            // NumberButton_7 dropped in cell (2, 2) at (1.72, -1.43) is wrong, and it goes back to
            // its button spot.
            play.Run(Button(6, 2, 2));
            play.Run("wait 1");
            Assert.Contains("position (1.80, -3.20", play.Show("NumberButton_7"));
            // A drop outside the door leaves NumberButton_8 where it started and is not counted,
            // so stage 1 records tryCount 2.
            play.Run(Button(7, -1, -1));
            Assert.Contains("position (2.70, -3.20", play.Show("NumberButton_8"));
            play.Run(Button(7, 2, 2));
            play.Run("wait 4");
            // stage 2: a placed number moved to another cell
            play.Run(Button(1, 1, 2));
            // Moving the placed number from cell (1, 2) to (2, 2) adds no try, so stage 2 records
            // tryCount 1.
            play.Run(Cell(1, 2, 2, 2));
            Assert.Contains("position (1.72, -1.43", play.Show("NumberButton_2"));
            play.Run(Button(6, 1, 2));
            // Stage 3 gets no moves and times out, recorded with elapsedTime 120 and tryCount 0.
            play.Run("wait 4", "wait 125");
            // stage 4 (numbers 1-9): two placed numbers swapped
            Assert.Contains("sprite OpenDoor_Button_tier1_idle", play.Show("NumberButton_1"));
            play.Run(Button(5, 2, 1));
            play.Run(Button(3, 1, 0));
            // Cell (2, 1) dragged onto (1, 0) swaps the two numbers: NumberButton_6 lands at
            // (0.52, 0.97) and NumberButton_4 at (1.72, -0.23).
            play.Run(Cell(2, 1, 1, 0));
            Assert.Contains("position (0.52, 0.97", play.Show("NumberButton_6"));
            Assert.Contains("position (1.72, -0.23", play.Show("NumberButton_4"));
            play.Run(Button(0, 1, 2));
            play.Run("wait 8");
            Assert.Matches("^\\{\"recordResult\":\\[\\{\"No\":1,\"isCorrect\":1,\"elapsedTime\":\\d+,\"tryCount\":2\\}," +
                "\\{\"No\":2,\"isCorrect\":1,\"elapsedTime\":\\d+,\"tryCount\":1\\}," +
                "\\{\"No\":3,\"isCorrect\":0,\"elapsedTime\":120,\"tryCount\":0\\}," +
                "\\{\"No\":4,\"isCorrect\":1,\"elapsedTime\":\\d+,\"tryCount\":1\\}\\]\\}$", play.Records);
            Assert.EndsWith("scene TestPage\n", play.Output.Replace("\r", ""));
        }
    }

    [Fact]
    public void SkipLeavesTheStartPageForTheTutorialsLastSteps()
    {
        using (Play play = new Play())
        {
            play.Open("OpenDoor", 1, 8, true);
            play.Run("wait 12", "click Button_Skip");
            Assert.Contains("active False", play.Show("Button_Skip"));
            Assert.Contains("active True", play.Show("EndPage_Tutorial"));
            play.Run("wait 50");
            // After the skip, the Finger has moved away from (10, 0).
            Assert.DoesNotContain("position (10.00, 0.00", play.Show("Finger"));
        }
    }
}
