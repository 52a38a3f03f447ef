/*
 * Plays the memory and sentence matching games through the shared player and checks printed screen
 * lines. Card and sentence positions are read off the screen, then matched against texts from the
 * same challenge JSON the player serves, so no position is hardcoded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchingTests : Play
{
    [Fact]
    public void Memory_cards_keep_pairs_up_and_turn_the_rest_back()
    {
        JSONObject challenges = Challenges(13);
        player.Start("Intermediate_B_1");
        // Names the card objects: card 1 is tx, card 5 is tx4.
        string Word(int card) => card == 1 ? "tx" : "tx" + (card - 1);
        Dictionary<string, int> cards = new Dictionary<string, int>();
        for (int card = 1; card <= 24; card++)
        {
            string shown = Line(player.Do("Flip " + card), Word(card));
            // Keeps the text from the first quote on, with the quotes trimmed, so card 5 printed
            // as tx4 text="cat" maps cat to 5.
            cards[shown.Substring(shown.IndexOf('"')).Trim('"')] = card;
            // The second flip turns the card back, so every card is face down before the pairs are
            // played.
            Assert.Equal(Word(card) + " inactive text=\"\"", Line(player.Do("Flip " + card), Word(card)));
        }
        // Finds the card showing a challenge field; if two cards showed the same text, the map
        // would keep only the later card.
        int Card(int pair, string field) => cards[challenges[pair]["fields"][field].str];

        // Answer with answer, challenge with challenge, and pair 0's challenge with pair 1's
        // answer must each miss and turn the first card back.
        foreach (var (first, second) in new[] { ("textual_answer", "textual_answer"), ("textual_challenge", "textual_challenge"), ("textual_challenge", "textual_answer") })
        {
            player.Do("Flip " + Card(0, first));
            string print = player.Do("Flip " + Card(1, second));
            Assert.Equal("Intermediate_B_1 played=bad", Line(print, "Intermediate_B_1"));
            Assert.Equal(Word(Card(0, first)) + " inactive text=\"\"", Line(print, Word(Card(0, first))));
        }

        for (int pair = 0; pair < 12; pair++)
        {
            player.Do("Flip " + Card(pair, "textual_answer"));
            string print = player.Do("Flip " + Card(pair, "textual_challenge"));
            // Pairs are matched in order, so pair 0 reads 1 / 12, and the matched challenge card
            // stays face up with its text.
            Assert.Equal("current text=\"" + (pair + 1) + " / 12\"", Line(print, "current"));
            Assert.Equal("Intermediate_B_1 played=nice", Line(print, "Intermediate_B_1"));
            Assert.Equal(Word(Card(pair, "textual_challenge")) + " text=\"" + challenges[pair]["fields"]["textual_challenge"].str + "\"",
                Line(print, Word(Card(pair, "textual_challenge"))));
            // The last match, pair 11, also plays the correct animation.
            if (pair == 11)
                Assert.Equal("correct anim=correct", Line(print, "correct"));
        }
    }

    /// <summary>
    /// Each game is played with nothing downloaded; Intermediate_C_1 gets two clicks, one on each
    /// side.
    /// </summary>
    [Theory]
    [InlineData("Intermediate_B_1", "Flip 1")]
    [InlineData("Intermediate_C_1", "setA 0,setB 0")]
    public void Cards_stay_as_they_are_when_the_words_did_not_download(string game, string clicks) => Offline(game, clicks);

    [Fact]
    public void Sentences_match_their_translations_against_the_clock()
    {
        string print = player.Start("Intermediate_C_1");
        Assert.Equal("time text=\"00:30\"", Line(print, "time"));
        List<string> lines = print.Split('\n').ToList();
        JSONObject challenges = Challenges(16);
        // Finds which English object shows a sentence's translation: Substring(7, 1) is the one
        // digit after English, so English3 gives 3.
        int English(int sentence)
        {
            string translation = challenges[sentence]["fields"]["textual_answer"].str;
            string line = lines.First(l => l.StartsWith("English") && l.EndsWith("text=\"" + translation + "\""));
            return int.Parse(line.Substring(7, 1));
        }

        player.Do("setA 0");
        // The wrong English is pressed with no frame, then the right one is clicked; the printed
        // frame shows the miss animation, and the scales below are read after it.
        Press("setB", English(1));
        print = player.Do("setB " + English(0));
        Assert.Equal("wrong inactive anim=bad", Line(print, "wrong"));
        Assert.Equal(0.9625f, GameObject.Find("spanish0").transform.localScale.x);
        Assert.Equal(0.925f, GameObject.Find("english" + English(1)).transform.localScale.x);
        Assert.Equal(1.1f, GameObject.Find("english" + English(0)).transform.localScale.x);

        print = player.Do("wait 10");
        Assert.Equal("time text=\"00:19\"", Line(print, "time"));
        // Picking English before Spanish also matches, hiding both and playing correct.
        player.Do("setB " + English(0));
        print = player.Do("setA 0");
        Assert.Equal("Text0 inactive text=\"Yo tengo un perro\"", Line(print, "Text0"));
        Assert.Equal("english" + English(0) + " inactive", Line(print, "english" + English(0)));
        Assert.Equal("correct inactive anim=correct", Line(print, "correct"));
        // Waiting past the clock ends the round at 00:00 with the panel shown and one match
        // scored.
        print = player.Do("wait 30");
        Assert.Equal("panel", Line(print, "panel"));
        Assert.Equal("score text=\"1/6\"", Line(print, "score"));
        Assert.Equal("time text=\"00:00\"", Line(print, "time"));

        print = player.Do("reload");
        Assert.Contains("scene: Intermediate_C_1\n", print);
        // The reloaded screen is read again, so sentence positions come from the new scene.
        lines = print.Split('\n').ToList();
        for (int sentence = 0; sentence < 6; sentence++)
        {
            player.Do("setA " + sentence);
            print = player.Do("setB " + English(sentence));
        }
        Assert.Equal("score text=\"6/6\"", Line(print, "score"));
        Assert.Equal("time text=\"00:00\"", Line(print, "time"));
        Assert.Equal("panel", Line(print, "panel"));
    }
}
