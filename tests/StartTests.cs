/*
 * Checks that startup reaches the main menu with the localized text loaded, and that a
 * LocalizedText whose key is missing shows a fallback message instead of failing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartupLoadsTheTextAndOpensTheMainMenu()
    {
        Host.Start();
        Assert.Equal("mainMenu", Engine.ActiveSceneName);
        Assert.True(LocalizationManager.instance.GetIsReady());
        Assert.Equal("Not Enough Coins", LocalizationManager.instance.GetLocalizedValue("notenoughcoinstitle"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UnknownKeyShowsNotFound()
    {
        Host.Start();
        var text = new GameObject("Label").AddComponent<Text>();
        // The key is set right after the component is added; the following step lets the component
        // fill the Text, which shows the fallback for an unknown key.
        text.gameObject.AddComponent<LocalizedText>().key = "no such key";
        Engine.Step();
        Assert.Equal("Localized text not found", text.text);
    }
}
