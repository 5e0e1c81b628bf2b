using System.Collections.Generic;
using Xunit;

public class CarpetSewingTests
{
    static string[] Click(float x, float y)
    {
        return new[] { "press " + x + " " + y, "release " + x + " " + y, "wait 2.5" };
    }

    static string[] Drag(float x, float y, float toX, float toY)
    {
        return new[] { "press " + x + " " + y, "wait 0.3", "move " + toX + " " + toY, "wait 0.1", "release " + toX + " " + toY, "wait 0.1" };
    }

    // The 39 tutorial steps: the first piece turned four times and set, the second turned twice and set.
    static void Tutorial(Play play)
    {
        List<string> lines = new List<string> { "wait 27" };
        for (int i = 0; i < 4; i++)
            lines.AddRange(Click(-2.52f, -1));
        lines.Add("wait 6.5");
        lines.AddRange(Drag(-2.52f, -1, 3.84f, 0.03f));
        lines.Add("wait 5.5");
        lines.AddRange(Click(-0.88f, -0.95f));
        lines.AddRange(Click(-0.88f, -0.95f));
        lines.Add("wait 5.5");
        lines.AddRange(Drag(-0.88f, -0.95f, 4.0f, -2.38f));
        lines.Add("wait 8");
        play.Run(lines.ToArray());
    }

    // Pieces i of a stage: every third turned upright by three clicks, then dragged to its slot.
    static void SetPieces(Play play, int from, int to)
    {
        List<string> lines = new List<string>();
        for (int i = from; i < to; i++)
        {
            float x = 1 + i % 5, y = 2 - i / 5;
            if (i % 3 == 2)
                for (int turn = 0; turn < 3; turn++)
                    lines.AddRange(new[] { "press " + x + " " + y, "release " + x + " " + y });
            lines.AddRange(Drag(x, y, x - 6, y));
        }
        play.Run(lines.ToArray());
    }

    [Fact]
    public void CarpetSewingPlaysTutorialAndBoardsIntoRecords()
    {
        using (Play play = new Play())
        {
            play.Run("type InputField_Code pelvitor_testpage", "click Button_Confirm", "choose Dropdown_Package 0", "click Button_Game_4");
            Tutorial(play);
            Assert.Equal("puzzle_00_02: none", play.Show("puzzle_00_02"));
            Assert.Contains("Correct", play.Output);
            SetPieces(play, 0, 10);
            play.Run("wait 6");
            // a piece on another's slot, and a turned piece on its own, go back
            play.Run(Drag(1, 2, -4, 2));
            play.Run(Drag(3, 2, -3, 2));
            Assert.Contains("position (1.00, 2.00", play.Show("puzzle_02_01"));
            Assert.Contains("position (3.00, 2.00, -1.00), rotation 270", play.Show("puzzle_02_03"));
            SetPieces(play, 0, 10);
            play.Run("wait 6");
            SetPieces(play, 0, 2);
            play.Run("wait 125");
            Assert.Matches("^\\{\"recordResult\":\\[\\{\"No\":1,\"isCorrect\":1,\"elapsedTime\":\\d+,\"correctCount\":10\\}," +
                "\\{\"No\":2,\"isCorrect\":1,\"elapsedTime\":\\d+,\"correctCount\":10\\}," +
                "\\{\"No\":3,\"isCorrect\":0,\"elapsedTime\":120,\"correctCount\":2\\}\\]\\}$", play.Records);
            Assert.EndsWith("scene TestPage\n", play.Output.Replace("\r", ""));
        }
    }

    [Fact]
    public void PackageThreeStartsAtStageSixWithOtherBoardsRemovedAndLongerTimer()
    {
        using (Play play = new Play())
        {
            play.Open("CarpetSewing", 5, 4, true);
            Tutorial(play);
            Assert.Equal("PuzzleBoard_5: none", play.Show("PuzzleBoard_5"));
            Assert.Equal("puzzle_05_01: none", play.Show("puzzle_05_01"));
            Assert.Contains("active True", play.Show("puzzle_06_14"));
            Assert.EndsWith("setTargetTimer: 180\n", play.Output.Replace("\r", ""));
        }
    }
}
