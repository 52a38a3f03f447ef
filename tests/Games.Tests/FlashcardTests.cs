/*
 * Runs the flashcard behaviour, named MainCamera, through the Player against the test content and
 * then against an empty folder, checking the card picture, sound, end screen and navigation
 * buttons.
 */
using System.IO;
using Xunit;

public class FlashcardTests : Play
{
    [Fact]
    public void Cards_play_forward_and_back_to_the_end_and_replay()
    {
        string print = player.Start("MainCamera");
        Assert.Equal("card texture=/plat-media/img/1.png", Line(print, "card"));
        Assert.Equal("MainCamera played=/plat-media/audio/1.wav", Line(print, "MainCamera"));
        Assert.Equal("loading_string inactive", Line(print, "loading_string"));
        Assert.Equal("btn_prev interactable=False", Line(print, "btn_prev"));

        print = player.Do("Next");
        Assert.Equal("card texture=/plat-media/img/2.png", Line(print, "card"));
        Assert.Equal("MainCamera played=/plat-media/audio/2.wav", Line(print, "MainCamera"));
        Assert.Equal("btn_prev", Line(print, "btn_prev"));

        print = player.Do("Prev");
        Assert.Equal("card texture=/plat-media/img/1.png", Line(print, "card"));
        Assert.Equal("btn_prev interactable=False", Line(print, "btn_prev"));

        // 98 more Next calls reach the 99th card, whose picture is img/3.png, with the end image
        // still hidden; one more Next shows the end screen.
        for (int card = 2; card <= 99; card++)
            print = player.Do("Next");
        Assert.Equal("card texture=/plat-media/img/3.png", Line(print, "card"));
        Assert.Equal("final_img inactive", Line(print, "final_img"));
        print = player.Do("Next");
        Assert.Equal("final_img", Line(print, "final_img"));
        Assert.Equal("replay_img", Line(print, "replay_img"));
        Assert.Equal("home_img", Line(print, "home_img"));

        // Replay requests MainCamera, the active scene, so the Player reloads the behaviour
        // instead of ending.
        print = player.Do("btn_replay");
        Assert.Contains("scene: MainCamera\n", print);
        Assert.Equal("card texture=/plat-media/img/1.png", Line(print, "card"));
        Assert.Equal("final_img inactive", Line(print, "final_img"));
        Assert.False(player.Ended);
    }

    [Fact]
    public void A_missing_game_logs_the_failure()
    {
        using Player empty = new Player(Directory.CreateTempSubdirectory().FullName);
        string print = empty.Start("MainCamera");
        Assert.StartsWith("log: ERROR: 404 Not Found\n", print);
        Assert.Equal("loading_string", Line(print, "loading_string"));
        print = empty.Do("Next");
        Assert.DoesNotContain("error:", print);
        Assert.Equal("btn_prev interactable=False", Line(print, "btn_prev"));
    }
}
