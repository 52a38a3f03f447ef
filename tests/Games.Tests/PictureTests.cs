/*
 * Plays the picture and typing games through the shared player. Option and navigation tests walk
 * the cards to the final picture and back to the menu; the verb and phrase tests take answers from
 * the challenge JSON and check that a double submit scores once, how misses advance, and the final
 * score.
 */
using UnityEngine;
using Xunit;

public class PictureTests : Play
{
    [Theory]
    [InlineData("basico_b_4", "/platform-media/", "img/4.png", "btn_back_basic_b_menu", "basic_b_games")]
    [InlineData("Intermediate_A_1", "/plat-media/", "img/1.png", "btn_back_intermediate_a_menu", "intermediate_menu_a")]
    public void Options_show_their_pictures_and_the_cards_play_to_the_end(string game, string media, string optionA, string back, string menu)
    {
        // Each option shows its own picture; option A shows img/4.png in basico_b_4 but img/1.png
        // in Intermediate_A_1, so it is a parameter.
        Assert.Equal("card texture=" + media + "img/1.png", Line(player.Start(game), "card"));
        Assert.Equal("card texture=" + media + "img/2.png", Line(player.Do("check_option B"), "card"));
        Assert.Equal("card texture=" + media + "img/3.png", Line(player.Do("check_option C"), "card"));
        Assert.Equal("card texture=" + media + optionA, Line(player.Do("check_option A"), "card"));

        // Next enables the previous button; going back to the first card disables it again.
        string print = player.Do("Next");
        Assert.Equal("card texture=" + media + "img/2.png", Line(print, "card"));
        Assert.Equal("btn_prev", Line(print, "btn_prev"));
        print = player.Do("Prev");
        Assert.Equal("card texture=" + media + "img/1.png", Line(print, "card"));
        Assert.Equal("btn_prev interactable=False", Line(print, "btn_prev"));

        // From card 1, 98 Next clicks reach card 99 with the final picture still hidden; one more
        // Next shows it.
        for (int card = 2; card <= 99; card++)
            print = player.Do("Next");
        Assert.Equal("final_img inactive", Line(print, "final_img"));
        Assert.Equal("final_img", Line(player.Do("Next"), "final_img"));
        Assert.Contains("scene: " + menu + "\n", player.Do(back));
    }

    [Theory]
    [InlineData("basico_b_1", 1)]
    [InlineData("basico_c_1", 0)]
    public void Typed_verbs_score_and_the_third_miss_moves_on(string game, int option)
    {
        // Verbs come from game 2's challenges; option picks which option entry holds the verb in
        // each game.
        JSONObject challenges = Challenges(2);
        string Answer(int challenge) => challenges[challenge]["option_set"][option]["fields"]["textual_option"].str;
        player.Start(game);

        player.Do("type txt_verb " + Answer(0));
        // The first submit is pressed with no frame, the second clicked; 1 / 20 and img/2.png show
        // the answer counted and moved on once.
        Press("btn_submit_click");
        string print = player.Do("btn_submit_click");
        Assert.Equal("score text=\"1 / 20\"", Line(print, "score"));
        Assert.Equal("btn_prev", Line(print, "btn_prev"));
        Assert.Equal("correct inactive anim=correct", Line(print, "correct"));
        Assert.Equal(game + " played=nice", Line(print, game));
        Assert.Equal("img texture=/" + (game == "basico_b_1" ? "plat-media" : "platform-media") + "/img/2.png", Line(print, "img"));

        // On card 2 the keys type challenge 0's verb plus x and backspace removes the x, so the
        // field holds that exact verb, a miss here that clears the field.
        player.Do("btn_show_keyboard");
        foreach (char key in Answer(0) + "x")
            player.Do("btn_tecla " + key);
        Assert.Equal("txt_verb text=\"" + Answer(0) + "\"", Line(player.Do("btn_backspace"), "txt_verb"));
        print = player.Do("btn_submit_click");
        Assert.Equal(game + " played=bad", Line(print, game));
        Assert.Equal("wrong inactive anim=wrong", Line(print, "wrong"));
        Assert.Equal("txt_verb text=\"\"", Line(print, "txt_verb"));
        // Two more empty submits: the second miss stays on img/2.png and the third moves on to
        // img/3.png.
        Assert.EndsWith("/img/2.png", Line(player.Do("btn_submit_click"), "img"));
        Assert.EndsWith("/img/3.png", Line(player.Do("btn_submit_click"), "img"));

        // Challenges 2 to 19 are answered right, so only the missed challenge 1 is lost: 19/20.
        for (int challenge = 2; challenge < 20; challenge++)
        {
            player.Do("type txt_verb " + Answer(challenge));
            print = player.Do("btn_submit_click");
        }
        Assert.Equal("panel", Line(print, "panel"));
        Assert.Equal("txt_final_score text=\"19/20\"", Line(print, "txt_final_score"));
    }

    [Fact]
    public void Phrases_match_without_case_and_every_answer_moves_on()
    {
        JSONObject challenges = Challenges(11);
        player.Start("Intermediate_A_2");
        Transform phrase = GameObject.Find("txt_phrase").transform;
        float y = phrase.position.y;
        player.Do("btn_show_keyboard");
        // Showing the keyboard puts the phrase 175 below the screen top; hiding it restores the
        // saved height.
        Assert.Equal(Screen.height - 175, phrase.position.y);
        // A key press types its letter uppercase, t giving T.
        Assert.Equal("txt_phrase text=\"T\"", Line(player.Do("btn_tecla t"), "txt_phrase"));
        player.Do("btn_hide_keyboard");
        Assert.Equal(y, phrase.position.y);

        player.Do("type txt_phrase he boy is running");
        // Checked twice, the first with no frame, the phrase still scores once and moves to
        // img/2.png.
        Press("check_answer");
        string print = player.Do("check_answer");
        Assert.Equal("score text=\"1 / 20\"", Line(print, "score"));
        Assert.Equal("Intermediate_A_2 played=nice", Line(print, "Intermediate_A_2"));
        Assert.Equal("card texture=/plat-media/img/2.png", Line(print, "card"));
        Assert.Equal("btn_prev", Line(print, "btn_prev"));

        // Challenge 0's answer on the second card is a miss, yet the card still moves on to
        // img/3.png.
        player.Do("type txt_phrase " + challenges[0]["fields"]["textual_answer"].str);
        print = player.Do("check_answer");
        Assert.Equal("score text=\"1 / 20\"", Line(print, "score"));
        Assert.Equal("Intermediate_A_2 played=bad", Line(print, "Intermediate_A_2"));
        Assert.Equal("card texture=/plat-media/img/3.png", Line(print, "card"));

        for (int challenge = 2; challenge < 20; challenge++)
        {
            // Upper-cased answers still match, so only the missed second challenge is lost: 19/20.
            player.Do("type txt_phrase " + challenges[challenge]["fields"]["textual_answer"].str.ToUpper());
            print = player.Do("check_answer");
        }
        Assert.Equal("final_score", Line(print, "final_score"));
        Assert.Equal("txt_final_score text=\"19/20\"", Line(print, "txt_final_score"));
    }

    /// <summary>
    /// Each game gets one answer check and a Next with nothing downloaded.
    /// </summary>
    [Theory]
    [InlineData("basico_b_4", "check_option A,Next")]
    [InlineData("Intermediate_A_1", "check_option A,Next")]
    [InlineData("basico_b_1", "btn_submit_click,Next")]
    [InlineData("basico_c_1", "btn_submit_click,Next")]
    [InlineData("Intermediate_A_2", "check_answer,Next")]
    public void Nothing_is_checked_or_shown_when_the_challenges_did_not_download(string game, string clicks) => Offline(game, clicks);
}
