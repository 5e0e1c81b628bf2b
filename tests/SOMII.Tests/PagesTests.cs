using Xunit;

public class PagesTests
{
    [Fact]
    public void BootKeepsGameDataAndOpensTitle()
    {
        using (Play play = new Play())
        {
            Assert.Contains("scene SOMII\nscene Title\n", play.Output.Replace("\r", ""));
            Assert.NotNull(GameData.Instance);
            Assert.NotNull(NetworkHttp.Instance);
            Assert.Equal(1024, UnityEngine.Screen.width);
        }
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(2, 1)]
    [InlineData(3, 2)]
    [InlineData(4, 2)]
    [InlineData(5, 3)]
    [InlineData(6, 3)]
    public void PackageFollowsSchoolYear(int schoolYear, int package)
    {
        using (Play play = new Play())
        {
            GameData.Instance.data.SchYear = schoolYear;
            Assert.Equal(package, GameData.Instance.GetPackage());
        }
    }
}
