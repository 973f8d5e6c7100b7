using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void PlayFillsTheLoadingBarAndLoadsBurgerMaking()
    {
        Engine.Reset("Mainmenu");
        var scene = new MainMenuScene();
        Engine.Run(1f);

        scene.playBtn.GetComponent<Button>().onClick.Invoke();
        Engine.Run(3.4f);
        Assert.True(scene.loading.activeSelf);
        Assert.Equal(new[] { Placement.MAIN_MENU }, ConsoliAds.Instance.interstitialsShown);
        Assert.Equal("Mainmenu", Engine.activeScene);

        Engine.Run(2f);
        Assert.Contains(Placement.PLAY_SCREEN1, ConsoliAds.Instance.interstitialsShown);
        Assert.Equal(0.999f, scene.liquid.fillAmount, 3);
        Assert.Equal("BurgerMaking", Engine.activeScene);
    }
}
