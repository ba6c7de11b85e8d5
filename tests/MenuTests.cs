using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PressAndReleaseOnTheCubeOpensTheLevelMenuAndPlayLoadsTheLevel()
    {
        Support.Boot(0);
        Support.Run("0.1 mouse=640,360", "0.5");
        string[] lines = Support.Lines();
        Assert.Contains("text LevelName \"1: Run\"", lines);
        Assert.Contains("sound MenuClickSound", lines);
        Support.Run("0.1 click=PlayButton", "1");
        Assert.Contains("load 1", Support.Lines());
        Assert.Equal(1, Application.loadedLevel);
    }
}
