/*
 * Checks that PlayerDataManager stores copies of its input fields' text only when told to, and
 * that OpenURL and ToggleController act on their objects. All fields are wired before the root is
 * activated.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerDataAndLinkTest : SceneTest
{
    [Fact]
    public void PlayerDataIsCopiedFromItsFields()
    {
        GameObject root = Scene.Root("Player");
        PlayerDataManager player = Scene.Add<PlayerDataManager>("PlayerData", root.transform);
        player.nameInput = Scene.Add<InputField>("Name", root.transform);
        player.sessionIdInput = Scene.Add<InputField>("Session", root.transform);
        root.SetActive(true);
        player.nameInput.text = "Ada";
        player.sessionIdInput.text = "s-42";
        // Nothing is stored until SetPlayerName runs, even though the field already holds text.
        Assert.Null(player.GetPlayerName());

        player.SetPlayerName();
        player.SetSessionId();
        // Editing the field afterwards leaves the stored values as they were, so the setters copy
        // the text at call time.
        player.nameInput.text = "changed";
        Assert.Equal("Ada", player.GetPlayerName());
        Assert.Equal("s-42", player.GetSessionId());
    }

    [Fact]
    public void LinkOpensAndToggleShowsItsOffImage()
    {
        GameObject root = Scene.Root("Links");
        OpenURL link = Scene.Add<OpenURL>("Link", root.transform);
        link.url = "https://example.org/privacy";
        ToggleController toggle = Scene.Add<ToggleController>("Toggle", root.transform);
        toggle.offImage = Scene.Add<Image>("Off", toggle.transform);
        toggle.GetComponent<Toggle>().isOn = false;
        root.SetActive(true);
        EngineHost.RunFrame();
        Assert.True(toggle.offImage.enabled);

        toggle.GetComponent<Toggle>().isOn = true;
        // ManageBackground is called directly after isOn changes, so the test does not depend on a
        // toggle event to hide the off image.
        toggle.ManageBackground();
        Assert.False(toggle.offImage.enabled);
        link.Open();
        Assert.Equal("open url: https://example.org/privacy", Output.Trim());
    }
}
