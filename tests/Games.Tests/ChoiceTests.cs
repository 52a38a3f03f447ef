/*
 * Plays five multiple-choice games end to end through the Player: each test starts a behaviour,
 * fetches its challenges with Challenges(id), answers by calling click methods or by dragging, and
 * checks single printed object lines. Correct reads the right option from the challenge data, so
 * expected answers follow the content, and a wrong option is made by stepping to the next number
 * with wraparound. Most games run one wrong answer among twenty and expect 19/20.
 */
using Xunit;

public class ChoiceTests : Play
{
    // The number, from 1, of the challenge's first correct option.
    static int Correct(JSONObject challenge)
    {
        int option = 0;
        // Walks option_set until an option's is_correct_answer is the literal true; with options
        // false, true, false it stops at 1 and returns 2. With no correct option the index runs
        // past the list, giving null, and the next lookup throws.
        while (!challenge["option_set"][option]["fields"]["is_correct_answer"].b)
            option++;
        return option + 1;
    }

    /// <summary>
    /// A drag is three commands: pointerDown and pointerUp are called on the behaviour by name with
    /// the object's name, and the mouse moves to (x, y) between them; only the print after the
    /// release is returned, where the drop's outcome is read.
    /// </summary>
    string Drag(string name, int x, int y)
    {
        player.Do("pointerDown " + name);
        player.Do("mouse " + x + " " + y);
        return player.Do("pointerUp " + name);
    }

    [Fact]
    public void Food_dropped_on_the_character_feeds_it_and_scores()
    {
        JSONObject challenges = Challenges(4);
        string print = player.Start("basic_a_4");
        Assert.Equal("txt_challenge text=\"" + challenges[0]["fields"]["textual_challenge"].str + "\"", Line(print, "txt_challenge"));
        Assert.Equal("txt_hotdog text=\"hot dog\"", Line(print, "txt_hotdog"));

        // A drop at (640, 900), unlike the later ones at (640, 300), leaves the score line without
        // text, so it scored nothing.
        Assert.Equal("score", Line(Drag("food_image" + Correct(challenges[0]), 640, 900), "score"));
        print = Drag("food_image" + Correct(challenges[0]), 640, 300);
        // One right drop gives three character animations in this order and the nice sound; the
        // score counts answered challenges, so it reads 1 / 1.
        Assert.Equal("gordito anim=come,bien,pide", Line(print, "gordito"));
        Assert.Equal("basic_a_4 played=nice", Line(print, "basic_a_4"));
        Assert.Equal("score text=\"1 / 1\"", Line(print, "score"));
        Assert.Equal("txt_challenge text=\"" + challenges[1]["fields"]["textual_challenge"].str + "\"", Line(print, "txt_challenge"));

        // Stepping to the next of four options with wraparound always picks a wrong one: a right
        // option 4 gives 4 % 4 + 1 = 1.
        print = Drag("food_image" + (Correct(challenges[1]) % 4 + 1), 640, 300);
        Assert.Equal("gordito anim=come,mal,pide", Line(print, "gordito"));
        Assert.Equal("score text=\"1 / 2\"", Line(print, "score"));

        // Challenges 2 to 19 all answered right, plus the first, give 19 of 20.
        for (int challenge = 2; challenge < 20; challenge++)
            print = Drag("food_image" + Correct(challenges[challenge]), 640, 300);
        Assert.Equal("final_score", Line(print, "final_score"));
        Assert.Equal("txt_final_score text=\"19/20\"", Line(print, "txt_final_score"));
    }

    [Fact]
    public void The_alien_shoots_a_star_and_the_panel_tells_right_from_wrong()
    {
        JSONObject challenges = Challenges(6);
        string print = player.Start("basico_b_2");
        Assert.Equal("star1_txt text=\"I'm\"", Line(print, "star1_txt"));

        print = player.Do("star" + Correct(challenges[0]) + "_click");
        Assert.Equal("alien anim=shoot,normal", Line(print, "alien"));
        Assert.Equal("green_panel inactive anim=green_panel", Line(print, "green_panel"));
        // Here the score counts all 20 challenges from the start, unlike basic_a_4.
        Assert.Equal("score text=\"1 / 20\"", Line(print, "score"));
        Assert.Equal("txt_challenge text=\"You are\"", Line(print, "txt_challenge"));

        // Three stars, so the wrong pick wraps within 1 to 3.
        print = player.Do("star" + (Correct(challenges[1]) % 3 + 1) + "_click");
        Assert.Equal("red_panel inactive anim=red_panel", Line(print, "red_panel"));
        Assert.Equal("basico_b_2 played=bad", Line(print, "basico_b_2"));

        for (int challenge = 2; challenge < 20; challenge++)
            print = player.Do("star" + Correct(challenges[challenge]) + "_click");
        Assert.Equal("panel", Line(print, "panel"));
        Assert.Equal("txt_final_score text=\"19/20\"", Line(print, "txt_final_score"));
    }

    [Fact]
    public void The_ninja_gets_a_second_try_then_moves_on()
    {
        JSONObject challenges = Challenges(8);
        Assert.Equal("challenge text=\"¿Cómo se dice manzana?\"", Line(player.Start("basico_c_2"), "challenge"));

        string print = player.Do("doll" + Correct(challenges[0]) + "_click");
        Assert.Equal("ninja anim=ninja,idle", Line(print, "ninja"));
        Assert.Equal("question inactive text=\"Good job!\"", Line(print, "question"));
        Assert.Equal("score text=\"1/20\"", Line(print, "score"));
        Assert.Equal("challenge text=\"¿Cómo se dice árbol?\"", Line(print, "challenge"));

        // The same wrong doll twice: the first miss asks to try again, the second moves on with no
        // point, so the later right answers reach 19/20.
        string miss = "doll" + (Correct(challenges[1]) % 3 + 1) + "_click";
        Assert.Equal("question inactive text=\"Try again!\"", Line(player.Do(miss), "question"));
        print = player.Do(miss);
        Assert.Equal("question inactive text=\"Next!\"", Line(print, "question"));
        Assert.Equal("challenge text=\"¿Cómo se dice perro?\"", Line(print, "challenge"));

        for (int challenge = 2; challenge < 20; challenge++)
            print = player.Do("doll" + Correct(challenges[challenge]) + "_click");
        Assert.Equal("final_score", Line(print, "final_score"));
        Assert.Equal("txt_final_score text=\"19/20\"", Line(print, "txt_final_score"));
    }

    [Fact]
    public void Right_options_jump_to_the_winner_and_a_wrong_one_ends_the_game()
    {
        JSONObject challenges = Challenges(9);
        player.Start("basico_c_4");
        // The drop at x 100 counts nothing; the one at x 300 scores and moves the character.
        Assert.Equal("score text=\"0 / 8\"", Line(Drag("drag_" + Correct(challenges[0]), 100, 200), "score"));
        string print = Drag("drag_" + Correct(challenges[0]), 300, 200);
        Assert.Equal("score text=\"1 / 8\"", Line(print, "score"));
        Assert.Equal("character anim=jump_forward,turn", Line(print, "character"));
        Assert.Equal("td_1_text text=\"Elige los colores\"", Line(print, "td_1_text"));

        for (int challenge = 1; challenge < 8; challenge++)
            print = Drag("drag_" + Correct(challenges[challenge]), 300, 200);
        Assert.Equal("final_img", Line(print, "final_img"));
        Assert.Equal("winner anim=winner_character", Line(print, "winner"));
        Assert.Equal("txt_final_score text=\"8/8\"", Line(print, "txt_final_score"));

        // Start loads the behaviour afresh; the test expects drag_2 to be wrong for the first
        // challenge, and one wrong drop ends the game at 0/8.
        player.Start("basico_c_4");
        print = Drag("drag_2", 300, 200);
        Assert.Equal("basico_c_4 played=bad", Line(print, "basico_c_4"));
        Assert.Equal("final_score", Line(print, "final_score"));
        Assert.Equal("txt_final_score text=\"0/8\"", Line(print, "txt_final_score"));
    }

    [Fact]
    public void Right_answers_score_for_home_and_wrong_ones_for_away()
    {
        JSONObject challenges = Challenges(14);
        // Two options, A and B: A is right when the first option's text equals the challenge's
        // textual_answer, else B.
        string Right(int challenge) =>
            challenges[challenge]["option_set"][0]["fields"]["textual_option"].str == challenges[challenge]["fields"]["textual_answer"].str ? "A" : "B";
        Assert.Equal("textA text=\"goes\"", Line(player.Start("Intermediate_B_2"), "textA"));

        string print = player.Do("checkAnswer " + Right(0));
        Assert.Equal("score_home text=\"1\"", Line(print, "score_home"));
        Assert.Equal("Image anim=throw,win", Line(print, "Image"));
        Assert.Equal("Intermediate_B_2 played=nice", Line(print, "Intermediate_B_2"));

        print = player.Do("checkAnswer " + (Right(1) == "A" ? "B" : "A"));
        Assert.Equal("score_away text=\"1\"", Line(print, "score_away"));
        Assert.Equal("spectator9 anim=spectator_lose", Line(print, "spectator9"));

        for (int challenge = 2; challenge < 20; challenge++)
            print = player.Do("checkAnswer " + Right(challenge));
        Assert.Equal("fscore text=\"19/20\"", Line(print, "fscore"));
    }

    [Theory]
    [InlineData("basic_a_4", "pointerDown food_image1,mouse 640 300,pointerUp food_image1")]
    [InlineData("basico_b_2", "star1_click")]
    [InlineData("basico_c_2", "doll1_click")]
    [InlineData("basico_c_4", "pointerDown drag_1,mouse 300 200,pointerUp drag_1")]
    [InlineData("Intermediate_B_2", "checkAnswer a")]
    public void Nothing_is_played_or_scored_when_the_challenges_did_not_download(string game, string clicks) => Offline(game, clicks);
}
