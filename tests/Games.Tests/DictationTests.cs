/*
 * Plays four dictation games through the Player: each round plays a clip, the answer is keyed in
 * or typed into txt_phrase, and a submit marks it right or wrong and moves on. The round tests
 * trace one right answer, one empty wrong one and the rest right to the final score; others check
 * the on-screen keyboard's cursor, printed as an underscore, and the play and pause buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DictationTests : Play
{
    /// <summary>
    /// A space gives the command "btn_tecla  ", whose argument after the first space is the space
    /// itself.
    /// </summary>
    void Keys(string text)
    {
        foreach (char key in text)
            player.Do("btn_tecla " + key);
    }

    /// <summary>
    /// Per game: challenge set id, media prefix of audio paths, answer field, rounds, the object a
    /// right-answer mark is placed at, and the sentence text right after a wrong submit and after
    /// the pause, where null expects empty text.
    /// </summary>
    [Theory]
    [InlineData("basic_a_3", 3, "/platform-media/", "textual_answer", 12, "lbl_1", "Correct answer:\n{0}", "")]
    [InlineData("basico_b_3", 7, "/platform-media/", "textual_answer", 12, "lbl_1", "Correct answer:\n{0}", "")]
    [InlineData("Intermediate_A_3", 12, "/plat-media/", "textual_answer", 14, "one", null, null)]
    [InlineData("Intermediate_B_3", 15, "/plat-media/", "text", 10, "one", "Answer: {0}", "Answer: {0}")]
    public void Dictations_check_each_round_to_the_final_score(string game, int id, string media, string field, int rounds, string label, string shown, string after)
    {
        JSONObject challenges = Challenges(id);
        string Audio(int round) => media + challenges[round]["fields"]["audio"].str;
        string Answer(int round) => challenges[round]["fields"][field].str;
        Assert.Equal(game + " played=" + Audio(0), Line(player.Start(game), game));
        Assert.Equal(game + " played=" + Audio(0), Line(player.Do("btn_play"), game));

        player.Do("btn_show_keyboard");
        // The answer goes in lower case here and in upper case in later rounds; both are expected
        // to count as right.
        Keys(Answer(0).ToLower());
        // The check mark is expected at this label's x, so moving the label first shows the mark
        // follows it.
        GameObject.Find(label).transform.position = new Vector3(120, 40, 0);
        string print = player.Do("btn_submit_click");
        Assert.Equal(game + " played=nice," + Audio(1), Line(print, game));
        Assert.Equal("check1", Line(print, "check1"));
        Assert.Equal(120, GameObject.Find("check1").transform.position.x);
        Assert.Equal("txt_phrase text=\"\"", Line(print, "txt_phrase"));

        // Submits again with the field empty; the sentence is read before and after a one-second
        // wait, which brings the bad sound, the next clip and a wrong2 mark.
        Press("btn_submit_click");
        Text sentence = GameObject.Find("sentence").GetComponent<Text>();
        Assert.Equal(string.Format(shown ?? "", Answer(1)), sentence.text);
        print = player.Do("wait 1");
        Assert.Equal(game + " played=bad," + Audio(2), Line(print, game));
        Assert.Equal("wrong2", Line(print, "wrong2"));
        Assert.Equal(string.Format(after ?? "", Answer(1)), sentence.text);

        // Rounds 2 onward are right, so the score is one short of all: with 12 rounds, 11/12.
        for (int round = 2; round < rounds; round++)
        {
            player.Do("type txt_phrase " + Answer(round).ToUpper());
            print = player.Do("btn_submit_click");
        }
        Assert.Equal("final_score", Line(print, "final_score"));
        Assert.Equal("txt_final_score text=\"" + (rounds - 1) + "/" + rounds + "\"", Line(print, "txt_final_score"));
        Assert.DoesNotContain("error:", player.Do("btn_submit_click"));
    }

    [Fact]
    public void An_answer_given_within_the_pause_is_checked_against_its_own_challenge()
    {
        JSONObject challenges = Challenges(7);
        player.Start("basico_b_3");
        player.Do("type txt_phrase " + challenges[0]["fields"]["textual_answer"].str);
        Press("btn_submit_click");
        // The second answer is set while the first round's pause still runs; the check2 mark after
        // the wait shows it was checked against the second challenge.
        GameObject.Find("txt_phrase").GetComponent<InputField>().text = challenges[1]["fields"]["textual_answer"].str;
        Press("btn_submit_click");
        Assert.Equal("check2", Line(player.Do("wait 1"), "check2"));
    }

    [Theory]
    [InlineData("basic_a_3", "btn_submit_click")]
    [InlineData("basico_b_3", "btn_play,btn_submit_click")]
    [InlineData("Intermediate_A_3", "btn_submit_click")]
    [InlineData("Intermediate_B_3", "btn_submit_click")]
    public void Nothing_is_checked_when_the_challenges_did_not_download(string game, string clicks) => Offline(game, clicks);

    [Fact]
    public void Keys_go_in_at_the_cursor_which_the_arrows_move_and_after_a_stop_a_capital()
    {
        player.Start("Intermediate_B_3");
        player.Do("btn_show_keyboard");
        Keys("i ");
        Assert.Equal("txt_phrase text=\"I w_\"", Line(player.Do("btn_tecla w"), "txt_phrase"));
        Assert.Equal("txt_phrase text=\"I _w\"", Line(player.Do("left_key"), "txt_phrase"));
        Assert.Equal("txt_phrase text=\"I a_w\"", Line(player.Do("btn_tecla a"), "txt_phrase"));
        Assert.Equal("txt_phrase text=\"I aw_\"", Line(player.Do("right_key"), "txt_phrase"));
        Assert.Equal("txt_phrase text=\"I a_\"", Line(player.Do("btn_backspace"), "txt_phrase"));
        Keys(". ");
        Assert.Equal("txt_phrase text=\"I a. B_\"", Line(player.Do("btn_tecla b"), "txt_phrase"));
    }

    [Theory]
    [InlineData("basic_a_3")]
    [InlineData("basico_b_3")]
    [InlineData("Intermediate_A_3")]
    [InlineData("Intermediate_B_3")]
    public void The_arrows_step_over_one_key_even_at_the_ends_and_between_twins(string game)
    {
        // ".." gives ".._"; two lefts reach "_.." and right passes only one dot; after two
        // backspaces, right at the end stays "_" without error. Text typed straight into the
        // field, without the cursor, takes the next key at its end.
        player.Start(game);
        Assert.DoesNotContain("error:", player.Do("left_key"));
        player.Do("btn_show_keyboard");
        Keys("..");
        Assert.Equal("txt_phrase text=\"._.\"", Line(player.Do("left_key"), "txt_phrase"));
        Assert.Equal("txt_phrase text=\"_..\"", Line(player.Do("left_key"), "txt_phrase"));
        Assert.Equal("txt_phrase text=\"._.\"", Line(player.Do("right_key"), "txt_phrase"));
        player.Do("right_key");
        player.Do("btn_backspace");
        player.Do("btn_backspace");
        string print = player.Do("right_key");
        Assert.DoesNotContain("error:", print);
        Assert.Equal("txt_phrase text=\"_\"", Line(print, "txt_phrase"));
        Keys(".");
        player.Do("left_key");
        Assert.Equal("txt_phrase text=\"._\"", Line(player.Do("right_key"), "txt_phrase"));
        player.Do("btn_submit_click");
        player.Do("type txt_phrase ab");
        Assert.Equal("txt_phrase text=\"ab._\"", Line(player.Do("btn_tecla ."), "txt_phrase"));
    }

    [Fact]
    public void The_play_and_pause_buttons_swap_as_the_sound_pauses_and_plays()
    {
        // The first control_audio pauses, showing play and hiding pause; the second plays clip 1
        // and hides play; btn_play_floating also plays and shows pause.
        player.Start("Intermediate_B_3");
        string print = player.Do("control_audio");
        Assert.Equal("play", Line(print, "play"));
        Assert.Equal("pause inactive", Line(print, "pause"));
        print = player.Do("control_audio");
        Assert.Equal("Intermediate_B_3 played=/plat-media/audio/1.wav", Line(print, "Intermediate_B_3"));
        Assert.Equal("play inactive", Line(print, "play"));
        player.Do("control_audio");
        print = player.Do("btn_play_floating");
        Assert.Equal("Intermediate_B_3 played=/plat-media/audio/1.wav", Line(print, "Intermediate_B_3"));
        Assert.Equal("pause", Line(print, "pause"));
    }
}
