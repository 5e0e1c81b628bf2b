/*
 * Drives the LostMemory game by dragging cartoon pieces from their places into slots at y -2.6,
 * then checks where the pieces land, the Button state and the records. Set looks up a piece's
 * place in places, where index 0 is the tutorial, and Drag turns coordinates into press, move and
 * release commands. The tests cover swapping, pushing back, freeing a slot, and a stage with a
 * second set of slots.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class LostMemoryTests
{
    // The cartoon places of the first stages, as LostMemory.positionT1 has them, and the four slots.
    static readonly float[][,] places = {
        new float[,] { { -2.802f, 1.237f }, { 0.122f, 1.237f }, { -2.802f, -0.391f }, { 0.122f, -0.391f } },
        new float[,] { { -0.716f, 0.670f }, { -2.909f, 1.443f }, { -3.458f, -0.305f }, { 1.328f, 0.099f } },
        new float[,] { { -1.703f, 1.332f }, { -3.579f, -0.128f }, { 1.067f, 1.189f }, { -0.87f, -0.39f } },
        new float[,] { { -0.01f, 1.45f }, { -2.63f, 1.29f }, { 0.85f, -0.46f }, { -2.98f, -0.4f } },
        new float[,] { { -1.86f, 1.25f }, { -3.35f, -0.42f }, { 0.62f, -0.46f }, { 0.95f, 1.28f } } };

    /// <summary>
    /// Slot centres are 2.5 apart, so slot 1 sits at -5 + 2.5 * 0.5 = -3.75 and slot 4 at 3.75.
    /// </summary>
    static float SlotX(int slot)
    {
        return -5 + 2.5f * (slot - 0.5f);
    }

    static string[] Drag(float x, float y, float toX, float toY)
    {
        // Invariant culture makes the command text use a dot as the decimal sign under any locale.
        string from = string.Format(CultureInfo.InvariantCulture, "{0} {1}", x, y), to = string.Format(CultureInfo.InvariantCulture, "{0} {1}", toX, toY);
        return new[] { "press " + from, "wait 0.1", "move " + to, "wait 0.1", "release " + to, "wait 0.1" };
    }

    // Piece (1-4) of a stage from its place to a slot.
    static string[] Set(int stage, int piece, int slot)
    {
        return Drag(places[stage][piece - 1, 0], places[stage][piece - 1, 1], SlotX(slot), -2.6f);
    }

    static void Tutorial(Play play)
    {
        List<string> lines = new List<string> { "wait 12.5" };
        lines.AddRange(Set(0, 1, 1));
        lines.Add("wait 2.5");
        lines.AddRange(Set(0, 2, 2));
        lines.AddRange(Set(0, 4, 3));
        lines.Add("wait 0.5");
        // Piece 4 is dragged out of slot 3 to (0, 3.5), off the slots, before piece 3 takes that
        // slot, which leaves the order 1, 2, 3, 4.
        lines.AddRange(Drag(SlotX(3), -2.6f, 0, 3.5f));
        lines.Add("wait 3");
        lines.AddRange(Set(0, 3, 3));
        lines.Add("wait 0.5");
        lines.AddRange(Set(0, 4, 4));
        lines.AddRange(new[] { "click Button", "wait 3" });
        play.Run(lines.ToArray());
    }

    [Fact]
    public void LostMemoryPlaysTutorialAndCartoonsIntoRecords()
    {
        using (Play play = new Play())
        {
            play.Run("type InputField_Code pelvitor_testpage", "click Button_Confirm", "choose Dropdown_Package 0", "click Button_Game_10");
            Tutorial(play);
            // Stage 1's first piece lies at places[1] row 0, rounded to two decimals.
            Assert.Contains("position (-0.72, 0.67, 10.00), sprite Cartoon_T1_1_1", play.Show("Cartoon_T1_1"));
            List<string> lines = new List<string>();
            for (int piece = 1; piece <= 4; piece++)
                lines.AddRange(Set(1, piece, piece));
            play.Run(lines.ToArray());
            play.Run("click Button", "wait 3");
            // stage 2: a piece moved from its slot onto a taken one swaps with it; one from its place
            // pushes the other back; one taken out of the slots goes back and frees its slot
            play.Run(Set(2, 1, 1));
            play.Run(Set(2, 2, 2));
            // Dragging slot 2 onto slot 1 swaps the pieces, so piece 1 ends in slot 2 at x = -5 +
            // 2.5 * 1.5 = -1.25.
            play.Run(Drag(SlotX(2), -2.6f, SlotX(1), -2.6f));
            Assert.Contains("position (-1.25, -2.60", play.Show("Cartoon_T1_1"));
            // Piece 3 dropped from its place onto slot 1 sends piece 2 back to its place at
            // (-3.579, -0.128).
            play.Run(Set(2, 3, 1));
            Assert.Contains("position (-3.58, -0.13", play.Show("Cartoon_T1_2"));
            // Taken out of the slots, piece 3 returns to its own place and frees slot 1.
            play.Run(Drag(SlotX(1), -2.6f, 0, 3.5f));
            Assert.Contains("position (1.07, 1.19", play.Show("Cartoon_T1_3"));
            play.Run(Set(2, 2, 1));
            play.Run(Set(2, 3, 3));
            // The Button is off while slot 4 is empty and turns on once it is filled.
            Assert.Contains("interactable False", play.Show("Button"));
            play.Run(Set(2, 4, 4));
            Assert.Contains("interactable True", play.Show("Button"));
            // stage 3 runs out of time; stage 4 right; stage 5 out of time
            play.Run("click Button", "wait 3", "wait 125");
            lines.Clear();
            for (int piece = 1; piece <= 4; piece++)
                lines.AddRange(Set(4, piece, piece));
            play.Run(lines.ToArray());
            play.Run("click Button", "wait 3");
            Assert.Contains("sprite Cartoon_T1_1_4,", play.Show("Cartoon_T1_1"));
            play.Run("wait 125");
            // Stage 2 ended with pieces 2, 1, 3, 4, so two are in the right slot. Stages 3 and 5
            // timed out and have no record.
            Assert.Matches("^\\{\"recordResult\":\\[\\{\"No\":1,\"isCorrect\":1,\"elapsedTime\":\\d+,\"correctCount\":4\\}," +
                "\\{\"No\":2,\"isCorrect\":0,\"elapsedTime\":\\d+,\"correctCount\":2\\}," +
                "\\{\"No\":4,\"isCorrect\":1,\"elapsedTime\":\\d+,\"correctCount\":4\\}\\]\\}$", play.Records);
            Assert.EndsWith("scene TestPage\n", play.Output.Replace("\r", ""));
        }
    }

    [Fact]
    public void PackageThreeStartsAtStageFiveWithSixSlots()
    {
        using (Play play = new Play())
        {
            // This opens the scene at school year 5, and the tutorial is played with the same
            // moves.
            play.Open("LostMemory", 5, 10, true);
            Tutorial(play);
            Assert.Contains("active False", play.Show("Slot_T1_1"));
            // This stage uses the second slot set, whose slot 1 sits at -4.17.
            Assert.Contains("active True, position (-4.17, -2.60", play.Show("Slot_T2_1"));
            Assert.Contains("position (1.30, -0.48, 10.00), sprite Cartoon_T2_1_0", play.Show("Cartoon_T2_1"));
            // a piece from its place on a taken slot sends the other back to its place as it lay there
            play.Run(Drag(1.3f, -0.48f, -4.17f, -2.6f));
            // A second piece dropped from its place onto the taken slot 1 sends Cartoon_T2_1 back
            // to (1.30, -0.48).
            play.Run(Drag(1.19f, 1.28f, -4.17f, -2.6f));
            Assert.Contains("position (1.30, -0.48", play.Show("Cartoon_T2_1"));
            Assert.Equal(2, Engine.Find("Cartoon_T2_1").GetComponent<SpriteRenderer>().sortingOrder);
        }
    }
}
