/*
 * Drives the HardepQuestion game with Play commands and checks printed object states and the
 * record JSON. Tutorial presses (2.65, -3.39), where the tutorial's pointer line appears, so both
 * tests get past the tutorial the same way.
 */
using System.Collections.Generic;
using Xunit;

public class HardepQuestionTests
{
    // Through the tutorial: the boards and answers pointed out, then picture 4 pressed.
    static void Tutorial(Play play)
    {
        play.Run("wait 24", "press 2.65 -3.39", "release 2.65 -3.39", "wait 6");
    }

    [Fact]
    public void HardepQuestionPlaysTutorialPicturesAndWordsIntoRecords()
    {
        using (Play play = new Play())
        {
            play.Run("type InputField_Code pelvitor_testpage", "click Button_Confirm", "choose Dropdown_Package 0", "click Button_Game_2", "wait 6", "click TextButton_1", "wait 14");
            // The word buttons refuse clicks while the tutorial runs, and the refusal is printed
            // instead of an action.
            Assert.Contains("click TextButton_1: not interactable", play.Output);
            Assert.Contains("PointLine_A(Clone): active True, position (2.65, -3.39", play.Show("PointLine_A(Clone)"));
            play.Run("wait 4");
            Assert.Contains("active True", play.Show("Finger(Clone)"));
            play.Run("press -4.4 -3.39", "release -4.4 -3.39", "wait 1");
            // A press on another picture during the tutorial is not graded, since no checkCorrect
            // line is printed.
            Assert.DoesNotContain("checkCorrect", play.Output);
            play.Run("press 2.65 -3.39", "release 2.65 -3.39", "wait 0.5");
            Assert.Contains("position (2.65, -3.39", play.Show("Tutorial_O"));
            Assert.Contains("active True", play.Show("Tutorial_X(Clone)"));
            play.Run("wait 5.5");
            // stage 1 and 2: pictures pressed with the mouse
            play.Run("click TextButton_3", "move 0.3 -3.39", "wait 0.1");
            Assert.Contains("click TextButton_3: not interactable", play.Output);
            Assert.Contains("sprite Hardep_Picture_1_3_hover", play.Show("ImageButton_3"));
            play.Run("press 0.3 -3.39", "release 0.3 -3.39", "wait 0.1");
            Assert.Contains("sprite Hardep_Picture_1_3_pressed", play.Show("ImageButton_3"));
            play.Run("wait 6", "wait 1", "press 0.3 -3.39", "release 0.3 -3.39", "wait 6");
            // stages 3 to 12: the word buttons
            Assert.Contains("text \"망아지\"", play.Show("TextButton_1"));
            play.Run("click TextButton_2", "wait 6");
            Assert.Contains("text \"무겁다\", color alpha 1", play.Show("QuestionText_1"));
            List<string> lines = new List<string>();
            // These are the answers for stages 4 to 12, each given 6 s to move on.
            foreach (int answer in new[] { 1, 2, 5, 2, 3, 5, 4, 1, 3 })
                lines.AddRange(new[] { "click TextButton_" + answer, "wait 6" });
            play.Run(lines.ToArray());
            // Stages 1 and 2 both pressed picture 3 (wrong, then right), stage 3 took TextButton_2
            // and stage 4 took TextButton_1. The other eight records are only checked as correct,
            // and the optional comma lets the last one close the array.
            Assert.Matches("^\\{\"recordResult\":\\[" +
                "\\{\"No\":1,\"isCorrect\":0,\"elapsedTime\":\\d+,\"selectNumber\":3\\}," +
                "\\{\"No\":2,\"isCorrect\":1,\"elapsedTime\":\\d+,\"selectNumber\":3\\}," +
                "\\{\"No\":3,\"isCorrect\":1,\"elapsedTime\":\\d+,\"selectNumber\":2\\}," +
                "\\{\"No\":4,\"isCorrect\":0,\"elapsedTime\":\\d+,\"selectNumber\":1\\}," +
                "(\\{\"No\":\\d+,\"isCorrect\":1,\"elapsedTime\":\\d+,\"selectNumber\":\\d\\},?){8}\\]\\}$", play.Records);
            Assert.EndsWith("scene TestPage\n", play.Output.Replace("\r", ""));
        }
    }

    [Fact]
    public void PackageThreeTimesOutStagesFiveToSixteen()
    {
        using (Play play = new Play())
        {
            // This opens the scene at school year 5, the year that Dropdown_Package 2 sets on the
            // test page.
            play.Open("HardepQuestion", 5, 2, true);
            Tutorial(play);
            // Twelve stages, No 5 to 16, each time out at 30 s and still get a record with
            // selectNumber 0.
            play.Run("wait 450");
            Assert.Matches("^\\{\"recordResult\":\\[\\{\"No\":5,\"isCorrect\":0,\"elapsedTime\":30,\"selectNumber\":0\\}," +
                "(\\{\"No\":\\d+,\"isCorrect\":0,\"elapsedTime\":30,\"selectNumber\":0\\},){10}" +
                "\\{\"No\":16,\"isCorrect\":0,\"elapsedTime\":30,\"selectNumber\":0\\}\\]\\}$", play.Records);
        }
    }
}
