/*
 * Drives the options and help scenes with the same click, key and toggle commands Play uses,
 * reading each label from the object named after its button with Text added. Each start writes
 * only the prefs it is given, so every other option begins at its default. After Save or Cancel,
 * ReadBidSettings reloads the file to show what was kept.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The options and help screens, through the example's scenes.</summary>
public class ScreenTests
{
    static string Label(string button) { return Play.Text(button + "Text"); }

    [Fact]
    public void EachOptionFlipsItsSettingAndLabelAndSaveKeepsThemForTheNextGame()
    {
        Session s = Play.Start("options", "PlaySpeed=2.5");
        Assert.Equal("Bid Weighting:\nLow beats High", Label("BidWeight"));
        Assert.Equal(2.5f, Play.Control<UnityEngine.UI.Slider>("PlaySpeed").value);
        // One click per option flips each setting once, moving Play2Score to 14 and the minimum
        // bid to Three.
        foreach (string button in new[] { "BidWeight", "ShowReview", "ScoreMethod", "MinimumBid", "Sound", "Play2Score", "Mode", "BidSet" })
            s.Execute("click " + button);
        Assert.Equal("Bid Weighting:\nLow and High are equal", Label("BidWeight"));
        Assert.Equal("Show Play Summary:\nNo", Label("ShowReview"));
        Assert.Equal("Scoring Method:\nConventional", Label("ScoreMethod"));
        Assert.Equal("Minimum Bid:\nThree", Label("MinimumBid"));
        Assert.Equal("Sound Off", Label("Sound"));
        Assert.Equal("End Game Score:\n14", Label("Play2Score"));
        Assert.Equal("Play Mode\nPractice", Label("Mode"));
        Assert.Equal("Game ends after Bid Set", Label("BidSet"));
        s.Execute("click Save");
        Assert.True(s.Ended);

        // The statics are set to the opposite of what was saved, so each assertion below passes
        // only if ReadBidSettings took the value from the file.
        BidOptions.IsLowWeight = BidOptions.IsShowReview = BidOptions.IsSoundOn = BidOptions.IsLowBid4 = true;
        BidOptions.playSpeed = 1;
        BidOptions.ReadBidSettings();
        Assert.Equal(2.5f, BidOptions.playSpeed);
        Assert.False(BidOptions.IsLowWeight || BidOptions.IsShowReview || BidOptions.IsSoundOn || BidOptions.IsLowBid4 || BidOptions.IsPlayModeNormal || BidOptions.IsBidSet);
        Assert.True(BidOptions.IsConvScoring);
        Assert.Equal(14, BidOptions.Play2Score);
    }

    [Fact]
    public void CancelLeavesTheSavedOptions()
    {
        Session s = Play.Start("options", "IsSoundOn=0");
        Assert.Equal("Sound Off", Label("Sound"));
        // The click changes BidOptions at once, but Cancel writes nothing, so the file still holds
        // only its starting line.
        s.Execute("click Sound");
        Assert.True(BidOptions.IsSoundOn);
        s.Execute("click Cancel");
        Assert.True(s.Ended);
        BidOptions.ReadBidSettings();
        Assert.False(BidOptions.IsSoundOn);
        Assert.Equal("IsSoundOn\t0", File.ReadAllText(PlayerPrefs.path).Trim());
    }

    [Fact]
    public void HelpShowsTheRulesWithTheVersionAndMainMenuOrCancelGoesBack()
    {
        Session s = Play.Start("help");
        Assert.StartsWith("Bid Whist is a popular card game", Play.Text("HelpText"));
        Assert.EndsWith("Version: 1.56", Play.Text("HelpText"));
        s.Execute("click MainMenu");
        Assert.True(s.Ended);
        s = Play.Start("help");
        // The Cancel key leaves the help scene just as MainMenu does, and the log records the
        // BidScreen scene.
        s.Execute("key Cancel");
        Assert.True(s.Ended);
        Assert.Contains("scene: BidScreen", Play.Log.ToString());
    }
}
