/*
 * Tests the main menu scene. It covers the quit dialog toggled by Escape, its No and Yes buttons,
 * panels that Escape slides away, the banner touch area, button hover textures, GUI scaling and
 * the single load of saved progress. Screens are compared as text from Host, and object state is
 * read through Any and static fields.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void EscapeOpensTheQuitMenuAndASecondEscapeClosesItWithANewBanner()
    {
        string open = Play("Menu", "key Escape");
        Assert.True(Any("QuitMenu").activeSelf);
        Assert.Contains("nen sprite=nen z=7", open);
        Assert.Contains("gui: label \"Quit Game?\"", open);

        // Each pass closes the dialog and then reopens it, keeping the text after the second
        // texture entry. More than one distinct value over 12 reopenings means the banner changes
        // between openings.
        HashSet<string> banners = new HashSet<string>();
        for (int i = 0; i < 12; i++)
        {
            Assert.DoesNotContain("Quit Game?", Host.Do("key Escape"));
            banners.Add(Host.Do("key Escape").Split("gui: texture ")[2]);
        }
        Assert.True(banners.Count > 1);
    }

    [Fact]
    public void TheQuitDialogsNoClosesItAndYesQuitsTheGame()
    {
        Play("Menu", "key Escape");
        Assert.Contains("nen sprite=nen\n", Host.Do("click No"));
        Assert.False(Any("QuitMenu").activeSelf);
        Host.Do("key Escape");
        Assert.True(Any("QuitMenu").activeSelf);
        // This pref, set before Yes, is read after Restart to show that it is still there after
        // the quit and the new run.
        PlayerPrefs.SetInt("unsaved", 1);
        Host.Do("click Yes");
        Assert.True(Engine.quit);
        Restart();
        Assert.Equal(1, PlayerPrefs.GetInt("unsaved"));
    }

    [Fact]
    public void EscapeSlidesAnOpenSettingsOrInfoPanelOffInsteadOfQuitting()
    {
        Play("Menu");
        foreach ((int view, string panel) in new[] { (1, "Bg_setting"), (2, "Bg_info") })
        {
            // The panel is placed on screen at x 114 and check_view is set to its view. Escape
            // must then move it to x -572 and reset check_view to 0 without opening the quit menu.
            Any(panel).GetComponent<dfSprite>().RelativePosition = new Vector3(114, 109, 0);
            MenuControl.check_view = view;
            Host.Do("key Escape");
            Assert.Equal(new Vector3(-572, 109, 0), Any(panel).GetComponent<dfSprite>().RelativePosition);
            Assert.Equal(0, MenuControl.check_view);
            Assert.False(Any("QuitMenu").activeSelf);
        }
    }

    [Fact]
    public void TouchingTheBannerOpensTheStorePage()
    {
        // A touch at x 20 lies outside the banner and must not open a URL, while x 240 lies inside
        // it.
        Play("Menu", "key Escape", "touch 20 400");
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("OpenURL"));
        Host.Do("touch 240 400");
        Assert.Contains(Engine.log, l => l.StartsWith("OpenURL https://play.google.com/store/apps/developer"));
        // The point's y is 800 - 496 = 304, which falls between 244 and 244 + 252 = 496, so it is
        // inside. A y of 243 is one below the rect's lower edge of 244, so it is outside.
        Assert.True(OverlapTester.pointInRectangle(new Rect(30, 244, 420, 252), new Vector2(30, 800 - 496), 800));
        Assert.False(OverlapTester.pointInRectangle(new Rect(30, 244, 420, 252), new Vector2(100, 244 - 1), 800));
    }

    [Fact]
    public void MenuButtonsSwapTexturesAndLoadTheirLevelOrQuit()
    {
        Assert.Contains("Shop texture=btn_Shop_over", Play("Menu", "send Shop OnMouseEnter"));
        Assert.Contains("Shop texture=btn_Shop\n", Host.Do("send Shop OnMouseExit"));
        Assert.StartsWith("== Shop ==", Host.Do("send Shop OnMouseUp"));
        Play("Menu", "send Quit OnMouseUp");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ResizeScalesTheGuiToTheScreen()
    {
        Play("Menu");
        Assert.Equal(1f, GUI.matrix.scale.x);
        // A 400 by 240 screen gives a scale of 2 on x and y and leaves z at 1.
        Resize.AutoResize(400, 240);
        Assert.Equal(new Vector3(2, 2, 1), GUI.matrix.scale);
    }

    [Fact]
    public void LoadInfoRestoresSavedProgressOnceAtStart()
    {
        // These values are saved with the encrypt option under ES2 keys. stateQuest1 lands in
        // stateDistance[1]. Reloading Menu later must leave a changed gold of 10 as it is, which
        // shows the load runs only once.
        ES2.Save(5000, "gold?encrypt=true");
        ES2.Save(true, "buyMoto3?encrypt=true");
        ES2.Save(2, "stateQuest1?encrypt=true");
        Play("Menu");
        Assert.Equal(5000, MotoState.gold);
        Assert.True(MotoState.buyMoto[3]);
        Assert.Equal(2, MotoState.stateDistance[1]);
        MotoState.gold = 10;
        Host.Do("load Menu");
        Assert.Equal(10, MotoState.gold);
    }
}
