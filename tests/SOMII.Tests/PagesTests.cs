/*
 * Checks the pages around the minigames: boot, package by school year, the prologue and ending
 * cartoons, the end page, the bridge page, the test page and a full run in test mode. Most tests
 * open a scene with Play.Open, passing isAdmin and isTest as false. Last then reads the final
 * printed line, which after a scene load is its scene line.
 */
using UnityEngine;
using Xunit;

public class PagesTests
{
    static string Last(Play play)
    {
        // Carriage returns and trailing newlines are removed so that the text after the last
        // newline is the last printed line. With a single line, LastIndexOf gives -1 and the whole
        // text is returned.
        string output = play.Output.Replace("\r", "").TrimEnd('\n');
        return output.Substring(output.LastIndexOf('\n') + 1);
    }

    [Fact]
    public void BootKeepsGameDataAndOpensTitle()
    {
        using (Play play = new Play())
        {
            // Booting prints the SOMII scene and then Title.
            Assert.Contains("scene SOMII\nscene Title\n", play.Output.Replace("\r", ""));
            Assert.NotNull(GameData.Instance);
            Assert.NotNull(NetworkHttp.Instance);
            Assert.Equal(1024, Screen.width);
        }
    }

    [Theory]
    [InlineData(2, 1)]
    [InlineData(4, 2)]
    [InlineData(6, 3)]
    public void PackageFollowsSchoolYear(int schoolYear, int package)
    {
        using (Play play = new Play())
        {
            GameData.Instance.data.SchYear = schoolYear;
            Assert.Equal(package, GameData.Instance.GetPackage());
        }
    }

    [Fact]
    public void PrologueShowsFourPagesThenFirstMinigameTitleThenItsCartoon()
    {
        using (Play play = new Play())
        {
            play.Open("Intro", 1, 0, false, false);
            play.Run("wait 1");
            Assert.Contains("sprite Cartoon_0_1,", play.Show("Cartoon_1"));
            // Three Next clicks move from page 1 to page 4.
            play.Run("click Button_Next", "click Button_Next", "click Button_Next", "wait 1");
            Assert.Contains("sprite Cartoon_3_4,", play.Show("Cartoon_4"));
            play.Run("click Button_Next", "wait 1");
            Assert.Equal("scene Title_Mini", Last(play));
            Assert.Contains("sprite Title_Mini_0,", play.Show("Title_Mini"));
            // Title_Mini is still up after 4 s and gives way to Intro within 2 more seconds. Intro
            // then shows the first minigame's cartoon, Cartoon_4_1.
            play.Run("wait 4");
            Assert.Equal("scene Title_Mini", Last(play));
            play.Run("wait 2");
            Assert.Equal("scene Intro", Last(play));
            play.Run("wait 1");
            Assert.Contains("sprite Cartoon_4_1,", play.Show("Cartoon_1"));
        }
    }

    [Fact]
    public void EndingShowsSixPagesThenEndPage()
    {
        using (Play play = new Play())
        {
            play.Open("Intro", 1, 11, false, false);
            play.Run("wait 1");
            // Pages 14 to 18 each show on Cartoon_2. Page 19 is the sixth, and its Next opens
            // EndPage.
            for (int page = 14; page < 19; page++)
            {
                Assert.Contains("sprite Cartoon_" + page + "_2,", play.Show("Cartoon_2"));
                play.Run("click Button_Next", "wait 1");
            }
            Assert.Contains("sprite Cartoon_19_2,", play.Show("Cartoon_2"));
            play.Run("click Button_Next", "wait 1");
            Assert.Equal("scene EndPage", Last(play));
        }
    }

    [Fact]
    public void EndPageWatchesCartoonsAgainAndGoesHomeFromThem()
    {
        using (Play play = new Play())
        {
            play.Open("EndPage", 1, 11, false, false);
            // Button_Cartoons sets isEndCartoonAgain and replays the cartoons in Intro.
            // Button_Home there clears the flag and goes to Title.
            play.Run("click Button_Cartoons", "wait 1");
            Assert.True(GameData.Instance.isEndCartoonAgain);
            Assert.Equal("scene Intro", Last(play));
            play.Run("wait 1");
            Assert.Contains("interactable True", play.Show("Button_Home"));
            play.Run("click Button_Home");
            Assert.False(GameData.Instance.isEndCartoonAgain);
            Assert.Equal("scene Title", Last(play));
        }
    }

    [Fact]
    public void EndPageHomeAndQuit()
    {
        using (Play play = new Play())
        {
            play.Open("EndPage", 1, 11, false, false);
            // Home leaves EndPage first, so the Quit click that follows does not quit. From a
            // fresh EndPage, Quit does quit.
            play.Run("click Button_Home", "click Button_Quit", "wait 1");
            Assert.Equal("scene Title", Last(play));
            Assert.False(Engine.quit);
            play.Open("EndPage", 1, 11, false, false);
            play.Run("click Button_Quit", "wait 1");
            Assert.True(Engine.quit);
        }
    }

    [Fact]
    public void BridgePageLightsClearedStagesAndGoesToRestTimeBeforeTheSixthGame()
    {
        using (Play play = new Play())
        {
            // At school year 3 before minigame 6, stage 5's mark is on and stage 6's turns on
            // after 2 s.
            play.Open("BridgePage", 3, 6, false, false);
            Assert.Contains("sprite Stage_5_on,", play.Show("Stage_5"));
            Assert.Contains("sprite Stage_6_off,", play.Show("Stage_6"));
            play.Run("wait 2");
            Assert.Contains("sprite Stage_6_on,", play.Show("Stage_6"));
            Assert.Contains("sprite StageNumber_on_5,", play.Show("StageNumber_6"));
            Assert.Contains("sprite BridgeCartoon_3Cut_cut1_0,", play.Show("BridgeCartoon_3Cut_1"));
            // RestTime comes between this page and the sixth game's title. That title uses
            // Title_Mini_5, because the index is the minigame number minus 1.
            play.Run("click Button_Next");
            Assert.Equal("scene RestTime", Last(play));
            play.Run("click Button_Next");
            Assert.Equal("scene Title_Mini", Last(play));
            play.Run("wait 0.1");
            Assert.Contains("sprite Title_Mini_5,", play.Show("Title_Mini"));
        }
    }

    [Fact]
    public void PackageOneBridgePageSkipsTheSeventhGame()
    {
        using (Play play = new Play())
        {
            // At school year 1 the seventh stage's marks are hidden, and Next sets currentMinigame
            // to 8, skipping 7.
            play.Open("BridgePage", 1, 7, false, false);
            Assert.Contains("active False", play.Show("Stage_7"));
            Assert.Contains("active False", play.Show("StageNumber_7"));
            Assert.Contains("position (2.00, 1.00", play.Show("StageNumber_8"));
            Assert.Contains("position (-4.00, 0.00", play.Show("Stage_1"));
            play.Run("wait 2", "click Button_Next", "wait 0.1");
            Assert.Equal(8, GameData.Instance.currentMinigame);
            Assert.Contains("sprite Title_Mini_7,", play.Show("Title_Mini"));
        }
    }

    [Fact]
    public void TestPageSetsPackageNetworkAndJumps()
    {
        using (Play play = new Play())
        {
            play.Run("type InputField_Code pelvitor_testpage", "click Button_Confirm", "choose Dropdown_Package 0");
            // Dropdown_Package 0 sets school year 1, which keeps Button_Bridge_8 off. Index 2 sets
            // year 5 and turns the button on.
            Assert.Equal(1, GameData.Instance.data.SchYear);
            Assert.Contains("interactable False", play.Show("Button_Bridge_8"));
            play.Run("choose Dropdown_Package 2", "click Toggle_Network");
            Assert.Equal(5, GameData.Instance.data.SchYear);
            Assert.True(GameData.Instance.isNetwork);
            Assert.Contains("interactable True", play.Show("Button_Bridge_8"));
            // A cartoon or bridge page opened from the test page returns to it after its Next.
            play.Run("click Button_Cartoon_3", "wait 1");
            Assert.Contains("sprite Cartoon_6_1,", play.Show("Cartoon_1"));
            play.Run("click Button_Next", "wait 1");
            Assert.Equal("scene TestPage", Last(play));
            play.Run("click Button_Bridge_8", "wait 2", "click Button_Next");
            Assert.Equal("scene TestPage", Last(play));
            play.Run("click Button_Exit");
            Assert.True(Engine.quit);
        }
    }

    [Fact]
    public void TestModeRunsFromThePrologueThroughEveryGameToTheEndPage()
    {
        using (Play play = new Play())
        {
            // The admin code is entered and the school year is chosen at index 2. Four Next clicks
            // go through the prologue, 8 s pass for the minigame title, and Next enters the first
            // game.
            play.Run("type InputField_Code pelvitor_admin", "click Button_Confirm", "wait 1", "choose Dropdown_SchYear 2", "click Button_Ok", "wait 1",
                "click Button_Next", "click Button_Next", "click Button_Next", "click Button_Next", "wait 8", "click Button_Next", "wait 1");
            for (int game = 1; game <= 10; game++)
            {
                // The a key skips each game to its results, and 5 s later the bridge page is up.
                play.Run("wait 1", "key a", "wait 5");
                // After game 5 a second Next gets past RestTime.
                if (game < 10)
                    play.Run(game == 5 ? new[] { "click Button_Next", "click Button_Next" } : new[] { "click Button_Next" });
                // The last game leads straight to the ending Intro, so it gets no bridge page or
                // title.
                if (game < 10)
                    play.Run("wait 7", "click Button_Next", "wait 1");
            }
            // Six Next clicks go through the ending pages to EndPage.
            play.Run("wait 1", "click Button_Next", "click Button_Next", "click Button_Next", "click Button_Next", "click Button_Next", "click Button_Next", "wait 1");
            // Only the scene lines are kept, joined with spaces, so the whole route is compared at
            // once.
            string scenes = string.Join(" ", System.Array.FindAll(play.Output.Replace("\r", "").Split('\n'), l => l.StartsWith("scene ")));
            Assert.Equal("scene SOMII scene Title scene Intro scene Title_Mini scene Intro scene WhoAmI scene BridgePage " +
                "scene Title_Mini scene Intro scene HardepQuestion scene BridgePage scene Title_Mini scene Intro scene CarpetFind scene BridgePage " +
                "scene Title_Mini scene Intro scene CarpetSewing scene BridgePage scene Title_Mini scene Intro scene AvoidFireball scene BridgePage " +
                "scene RestTime scene Title_Mini scene Intro scene FindAli scene BridgePage scene Title_Mini scene Intro scene Bridge scene BridgePage " +
                "scene Title_Mini scene Intro scene OpenDoor scene BridgePage scene Title_Mini scene Intro scene StopEngine scene BridgePage " +
                "scene Title_Mini scene Intro scene LostMemory scene Intro scene EndPage", scenes);
        }
    }
}
