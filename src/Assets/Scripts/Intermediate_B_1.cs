/*
 * Runs a memory pairs game on 24 cards. PutValues downloads 12 challenge and answer texts into
 * verbs, and generatePositions then gives each text its own random card slot. Flip ignores clicks
 * until those slots exist, then starts the run coroutine for each click. run flips the first and
 * second card of a turn, calls move to show each card's text and record it in valueCardA and
 * valueCardB, and then judges the pair against the rows of verbs. A match keeps both cards up and
 * raises the pairs counter, while a mismatch turns both back and calls deactivate to hide their
 * texts; the turn state in upOne, upTwo, the aux fields and the two card values is shared by these
 * methods and reset at the end of each judged turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;


/// <summary>
/// The GameObject carrying this script needs an AudioSource as well, because run fetches it with
/// GetComponent on every click and plays the result clips through it.
/// </summary>
public class Intermediate_B_1 : MonoBehaviour
{
    /// <summary>
    /// upOne and upTwo are true while the first and second card of the current turn are face up,
    /// and are cleared together when a turn is judged. flag and flag2 end the two
    /// rejection-sampling loops in generatePositions.
    /// </summary>
    public bool upOne, upTwo, flag, flag2;
    /// <summary>
    /// auxTA and auxTB hold the card numbers ("1" to "24") of the first and second flipped cards,
    /// which are passed to move and deactivate. auxO and auxT hold the matching object names,
    /// "card" plus the number, used to find the cards again for the Back animation.
    /// </summary>
    public string auxTA, auxTB, auxO = "", auxT = "";
    /// <summary>
    /// Text labels for the 24 card slots. tx serves card "1" (slot 0) and txK serves card "K+1"
    /// (slot K); move fills and shows them, and deactivate empties and hides them.
    /// </summary>
    public GameObject tx, tx1, tx2, tx3, tx4, tx5, tx6, tx7, tx8, tx9, tx10, tx11, tx12, tx13, tx14, tx15, tx16, tx17, tx18, tx19, tx20, tx21, tx22, tx23;
    /// <summary>
    /// Shown and animated once pairs reaches 12.
    /// </summary>
    public GameObject correct;
    /// <summary>
    /// Count of matched pairs in this game, written into the "current" text as "n / 12".
    /// </summary>
    public int pairs;
    public string API_URL = "https://core.example/platform-media/";
    /// <summary>
    /// Endpoint fetched by PutValues; the response must hold a challenge_set array with at least 12
    /// entries, each with fields.textual_challenge and fields.textual_answer.
    /// </summary>
    public string url = "https://core.example/games/13/ajax/";
    /// <summary>
    /// Texts of the first and second revealed cards of the turn. An empty string means the slot is
    /// not yet filled, so move fills A before B.
    /// </summary>
    public string valueCardA = "", valueCardB = "";

    /// <summary>
    /// Holds 12 rows read from the response: column 0 holds a challenge text and column 1 its
    /// answer. A matching pair is the two columns of one row.
    /// </summary>
    private string[,] verbs = new string[12, 2];
    System.Random rnd = new System.Random();

    /// <summary>
    /// englishVerb[i] is the slot (0 to 23) that shows row i's challenge, and spanishMeaning[i] is
    /// the slot that shows row i's answer, so IndexOf on a slot gives back the row. The list stays
    /// empty until generatePositions runs, and Flip uses that as its readiness signal.
    /// </summary>
    List<int> englishVerb = new List<int>();
    List<int> spanishMeaning = new List<int>();

    private JSONObject json;

    private AudioSource audioData;
    /// <summary>
    /// Clip played on a mismatch; nice is played on a match.
    /// </summary>
    public AudioClip bad;
    public AudioClip nice;
    /// <summary>
    /// Fetched again from this GameObject at the start of each run.
    /// </summary>
    AudioSource sAudio;

    /// <summary>
    /// Starts the download. Cards cannot be played until it finishes and the positions are
    /// generated.
    /// </summary>
    void Start()
    {
        consumeJson();
    }

    void Update()
    {

    }

    /// <summary>
    /// Entry point for a card click, taking the card number as a string. The click is ignored until
    /// generatePositions has filled englishVerb, since move could not map a slot to a row before
    /// that.
    /// </summary>
    public void Flip(string n)
    {
        if (this.englishVerb.Count == 0)
            return;
        StartCoroutine(this.run(n));
    }
    /// <summary>
    /// Handles one click as a coroutine. The first click of a turn reveals card A, and the second
    /// reveals card B and then judges the pair. A click while both cards are up falls through both
    /// branches and does nothing. Each reveal waits one second after FLIP starts before showing the
    /// text, then waits another second.
    /// </summary>
    IEnumerator run(string n)
    {
        sAudio = GetComponent<AudioSource>();
        if (!this.upOne)
        {
            this.auxO = "card" + n;
            // Set before the first wait, so a click that arrives during the waits is taken as the
            // second card.
            this.upOne = true;
            // Looked up by name, so each card object must be named "card" followed by its number.
            GameObject.Find("card" + n).GetComponent<Animator>().Play("FLIP");
            this.auxTA = n;
            yield return new WaitForSeconds(1f);
            // Reveals the text and stores it in valueCardA, which is empty at the start of every
            // turn.
            this.move(this.auxTA);
            yield return new WaitForSeconds(1f);
        }
        else if (!this.upTwo)
        {
            this.upTwo = true;
            // Same flip as for the first card; auxTB keeps the number for move and deactivate.
            GameObject.Find("card" + n).GetComponent<Animator>().Play("FLIP");
            this.auxT = "card" + n;
            this.auxTB = n;
            yield return new WaitForSeconds(1f);
            this.move(this.auxTB);
            // This second wait lets the player see both texts before they are judged.
            yield return new WaitForSeconds(1f);
            if (this.upOne && this.upTwo)
            {
                bool cardAIsMeaning = false;
                bool cardBIsMeaning = false;
                // Scans all 12 rows without breaking and only records whether card A's text equals
                // any row's answer; the next loop does the same for card B.
                for (int i = 0; i < 12; i++)
                {
                    if (this.verbs[i, 1].Equals(this.valueCardA))
                    {
                        cardAIsMeaning = true;
                    }
                }
                for (int j = 0; j < 12; j++)
                {
                    if (this.verbs[j, 1].Equals(this.valueCardB))
                    {
                        cardBIsMeaning = true;
                    }
                }
                // Both cards show answers, so no row can pair them. Both flip back, their texts
                // are hidden, the turn is reset and the bad clip plays.
                if (cardAIsMeaning && cardBIsMeaning)
                {
                    GameObject.Find(this.auxO).GetComponent<Animator>().Play("Back");
                    GameObject.Find(this.auxT).GetComponent<Animator>().Play("Back");
                    this.deactivate(this.auxTA);
                    this.deactivate(this.auxTB);
                    this.upOne = false;
                    this.upTwo = false;
                    // Clearing both values lets move fill valueCardA first again on the next turn.
                    this.valueCardA = (this.valueCardB = "");
                    sAudio.clip = bad;
                    // The clip plays only when nothing is already playing and its data is loaded,
                    // so a sound still running from an earlier turn suppresses this one.
                    if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
                        sAudio.Play();
                }
                else
                {
                    // Here at least one card's text is no row's answer, so it is a challenge. Rows
                    // are scanned in order, and the first row whose challenge equals either card
                    // decides the turn. Example: row 3 is ("go", "ir"), card A shows "ir" and card
                    // B shows "go". Rows 0 to 2 match neither card and k advances; at k = 3 column
                    // 0 equals card B and column 1 equals card A, so the turn is a match.
                    int k = 0;
                    while (k < this.verbs.Length)
                    {
                        // Card A is this row's challenge, so the turn is a match only if card B is
                        // the same row's answer.
                        if (this.verbs[k, 0].Equals(this.valueCardA))
                        {
                            if (this.verbs[k, 1].Equals(this.valueCardB))
                            {
                                // On a match both cards stay face up and their texts stay shown;
                                // only the turn state is reset.
                                this.upOne = false;
                                this.upTwo = false;
                                this.valueCardA = (this.valueCardB = "");
                                this.pairs++;
                                // After the third match, for example, this reads "3 / 12".
                                GameObject.Find("current").GetComponent<Text>().text = string.Format("{0} / 12", this.pairs.ToString());
                                // The nice clip is subject to the same not-playing and loaded
                                // check as bad.
                                sAudio.clip = nice;
                                if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
                                    sAudio.Play();
                                // Twelve matches means every row has been paired.
                                if (this.pairs == 12)
                                {
                                    // Activated before its Animator is asked to play, since an
                                    // Animator on an inactive object does not run.
                                    correct.gameObject.SetActive(true);
                                    correct.GetComponent<Animator>().Play("correct");
                                }
                                // Ends the scan, because the turn is resolved.
                                break;
                            }
                            // Card A is a challenge but card B is not its answer, for example card
                            // A is row 2's challenge and card B is row 5's challenge. This is a
                            // mismatch, so both cards turn back and their texts are hidden.
                            sAudio.clip = bad;
                            if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
                                sAudio.Play();
                            GameObject.Find(this.auxO).GetComponent<Animator>().Play("Back");
                            GameObject.Find(this.auxT).GetComponent<Animator>().Play("Back");
                            this.deactivate(this.auxTA);
                            this.deactivate(this.auxTB);
                            this.upOne = false;
                            this.upTwo = false;
                            this.valueCardA = (this.valueCardB = "");
                            break;
                        }
                        else
                        {
                            // Card B is this row's challenge; the same test runs with the roles
                            // swapped.
                            if (this.verbs[k, 0].Equals(this.valueCardB))
                            {
                                if (this.verbs[k, 1].Equals(this.valueCardA))
                                {
                                    this.upOne = false;
                                    this.upTwo = false;
                                    this.valueCardA = (this.valueCardB = "");
                                    this.pairs++;
                                    GameObject.Find("current").GetComponent<Text>().text = string.Format("{0} / 12", this.pairs.ToString());
                                    sAudio.clip = nice;
                                    if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
                                        sAudio.Play();
                                    if (this.pairs == 12)
                                    {
                                        correct.gameObject.SetActive(true);
                                        correct.GetComponent<Animator>().Play("correct");
                                    }
                                    break;
                                }
                                // Card B is a challenge but card A is not its answer; the mismatch
                                // is handled the same way as above.
                                sAudio.clip = bad;
                                if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
                                    sAudio.Play();
                                GameObject.Find(this.auxO).GetComponent<Animator>().Play("Back");
                                GameObject.Find(this.auxT).GetComponent<Animator>().Play("Back");
                                this.deactivate(this.auxTA);
                                this.deactivate(this.auxTB);
                                this.upOne = false;
                                this.upTwo = false;
                                this.valueCardA = (this.valueCardB = "");
                                break;
                            }
                            // Neither card is this row's challenge, so the scan moves on to the
                            // next row.
                            k++;
                            continue;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Reveals card number value (a string from "1" to "24"). It maps the card to slot value-1,
    /// finds which row and column that slot shows, records the text in the first empty one of
    /// valueCardA and valueCardB, and writes the text into the card's label. Any other string
    /// matches no case and changes nothing.
    /// </summary>
    public void move(string value)
    {
        switch (value)
        {
            // Card "1" is slot 0. Example: with englishVerb = [7, 0, ...], slot 0 is found at
            // index 1, so the card shows verbs[1, 0]. If slot 0 were not in englishVerb, its index
            // in spanishMeaning would give the row whose answer is shown.
            case "1":
                if (this.englishVerb.Contains(0))
                {
                    value = this.verbs[this.englishVerb.IndexOf(0), 0];
                }
                else
                {
                    // After generatePositions, every slot from 0 to 23 is in exactly one of the
                    // two lists, so this IndexOf finds the slot.
                    value = this.verbs[this.spanishMeaning.IndexOf(0), 1];
                }
                // If both values are already set, the text is still shown but not recorded.
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                // The label is activated after its text is set, so it appears with the new text.
                this.tx.gameObject.GetComponent<Text>().text = value;
                this.tx.gameObject.SetActive(true);
                break;
            // Each later case repeats the same steps with the slot and label shifted by one: card
            // "2" uses slot 1 and tx1.
            case "2":
                if (this.englishVerb.Contains(1))
                {
                    value = this.verbs[this.englishVerb.IndexOf(1), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(1), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx1.gameObject.GetComponent<Text>().text = value;
                this.tx1.gameObject.SetActive(true);
                break;
            case "3":
                if (this.englishVerb.Contains(2))
                {
                    value = this.verbs[this.englishVerb.IndexOf(2), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(2), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx2.gameObject.GetComponent<Text>().text = value;
                this.tx2.gameObject.SetActive(true);
                break;
            case "4":
                if (this.englishVerb.Contains(3))
                {
                    value = this.verbs[this.englishVerb.IndexOf(3), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(3), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx3.gameObject.GetComponent<Text>().text = value;
                this.tx3.gameObject.SetActive(true);
                break;
            case "5":
                if (this.englishVerb.Contains(4))
                {
                    value = this.verbs[this.englishVerb.IndexOf(4), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(4), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx4.gameObject.GetComponent<Text>().text = value;
                this.tx4.gameObject.SetActive(true);
                break;
            case "6":
                if (this.englishVerb.Contains(5))
                {
                    value = this.verbs[this.englishVerb.IndexOf(5), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(5), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx5.gameObject.GetComponent<Text>().text = value;
                this.tx5.gameObject.SetActive(true);
                break;
            case "7":
                if (this.englishVerb.Contains(6))
                {
                    value = this.verbs[this.englishVerb.IndexOf(6), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(6), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx6.gameObject.GetComponent<Text>().text = value;
                this.tx6.gameObject.SetActive(true);
                break;
            case "8":
                if (this.englishVerb.Contains(7))
                {
                    value = this.verbs[this.englishVerb.IndexOf(7), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(7), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx7.gameObject.GetComponent<Text>().text = value;
                this.tx7.gameObject.SetActive(true);
                break;
            case "9":
                if (this.englishVerb.Contains(8))
                {
                    value = this.verbs[this.englishVerb.IndexOf(8), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(8), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx8.gameObject.GetComponent<Text>().text = value;
                this.tx8.gameObject.SetActive(true);
                break;
            case "10":
                if (this.englishVerb.Contains(9))
                {
                    value = this.verbs[this.englishVerb.IndexOf(9), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(9), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx9.gameObject.GetComponent<Text>().text = value;
                this.tx9.gameObject.SetActive(true);
                break;
            case "11":
                if (this.englishVerb.Contains(10))
                {
                    value = this.verbs[this.englishVerb.IndexOf(10), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(10), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx10.gameObject.GetComponent<Text>().text = value;
                this.tx10.gameObject.SetActive(true);
                break;
            case "12":
                if (this.englishVerb.Contains(11))
                {
                    value = this.verbs[this.englishVerb.IndexOf(11), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(11), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx11.gameObject.GetComponent<Text>().text = value;
                this.tx11.gameObject.SetActive(true);
                break;
            case "13":
                if (this.englishVerb.Contains(12))
                {
                    value = this.verbs[this.englishVerb.IndexOf(12), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(12), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx12.gameObject.GetComponent<Text>().text = value;
                this.tx12.gameObject.SetActive(true);
                break;
            case "14":
                if (this.englishVerb.Contains(13))
                {
                    value = this.verbs[this.englishVerb.IndexOf(13), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(13), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx13.gameObject.GetComponent<Text>().text = value;
                this.tx13.gameObject.SetActive(true);
                break;
            case "15":
                if (this.englishVerb.Contains(14))
                {
                    value = this.verbs[this.englishVerb.IndexOf(14), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(14), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx14.gameObject.GetComponent<Text>().text = value;
                this.tx14.gameObject.SetActive(true);
                break;
            case "16":
                if (this.englishVerb.Contains(15))
                {
                    value = this.verbs[this.englishVerb.IndexOf(15), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(15), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx15.gameObject.GetComponent<Text>().text = value;
                this.tx15.gameObject.SetActive(true);
                break;
            case "17":
                if (this.englishVerb.Contains(16))
                {
                    value = this.verbs[this.englishVerb.IndexOf(16), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(16), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx16.gameObject.GetComponent<Text>().text = value;
                this.tx16.gameObject.SetActive(true);
                break;
            case "18":
                if (this.englishVerb.Contains(17))
                {
                    value = this.verbs[this.englishVerb.IndexOf(17), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(17), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx17.gameObject.GetComponent<Text>().text = value;
                this.tx17.gameObject.SetActive(true);
                break;
            case "19":
                if (this.englishVerb.Contains(18))
                {
                    value = this.verbs[this.englishVerb.IndexOf(18), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(18), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx18.gameObject.GetComponent<Text>().text = value;
                this.tx18.gameObject.SetActive(true);
                break;
            case "20":
                if (this.englishVerb.Contains(19))
                {
                    value = this.verbs[this.englishVerb.IndexOf(19), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(19), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx19.gameObject.GetComponent<Text>().text = value;
                this.tx19.gameObject.SetActive(true);
                break;
            case "21":
                if (this.englishVerb.Contains(20))
                {
                    value = this.verbs[this.englishVerb.IndexOf(20), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(20), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx20.gameObject.GetComponent<Text>().text = value;
                this.tx20.gameObject.SetActive(true);
                break;
            case "22":
                if (this.englishVerb.Contains(21))
                {
                    value = this.verbs[this.englishVerb.IndexOf(21), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(21), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx21.gameObject.GetComponent<Text>().text = value;
                this.tx21.gameObject.SetActive(true);
                break;
            case "23":
                if (this.englishVerb.Contains(22))
                {
                    value = this.verbs[this.englishVerb.IndexOf(22), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(22), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx22.gameObject.GetComponent<Text>().text = value;
                this.tx22.gameObject.SetActive(true);
                break;
            // Last card, which uses slot 23 and tx23.
            case "24":
                if (this.englishVerb.Contains(23))
                {
                    value = this.verbs[this.englishVerb.IndexOf(23), 0];
                }
                else
                {
                    value = this.verbs[this.spanishMeaning.IndexOf(23), 1];
                }
                if (this.valueCardA == "")
                {
                    this.valueCardA = value;
                }
                else if (this.valueCardB == "")
                {
                    this.valueCardB = value;
                }
                this.tx23.gameObject.GetComponent<Text>().text = value;
                this.tx23.gameObject.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Undoes move's display for card number value by emptying and hiding its label. run calls it
    /// only for the two cards of a mismatched turn and clears the stored values itself.
    /// </summary>
    public void deactivate(string value)
    {
        switch (value)
        {
            case "1":
                this.tx.gameObject.GetComponent<Text>().text = "";
                this.tx.gameObject.SetActive(false);
                break;
            case "2":
                this.tx1.gameObject.GetComponent<Text>().text = "";
                this.tx1.gameObject.SetActive(false);
                break;
            case "3":
                this.tx2.gameObject.GetComponent<Text>().text = "";
                this.tx2.gameObject.SetActive(false);
                break;
            case "4":
                this.tx3.gameObject.GetComponent<Text>().text = "";
                this.tx3.gameObject.SetActive(false);
                break;
            case "5":
                this.tx4.gameObject.GetComponent<Text>().text = "";
                this.tx4.gameObject.SetActive(false);
                break;
            case "6":
                this.tx5.gameObject.GetComponent<Text>().text = "";
                this.tx5.gameObject.SetActive(false);
                break;
            case "7":
                this.tx6.gameObject.GetComponent<Text>().text = "";
                this.tx6.gameObject.SetActive(false);
                break;
            case "8":
                this.tx7.gameObject.GetComponent<Text>().text = "";
                this.tx7.gameObject.SetActive(false);
                break;
            case "9":
                this.tx8.gameObject.GetComponent<Text>().text = "";
                this.tx8.gameObject.SetActive(false);
                break;
            case "10":
                this.tx9.gameObject.GetComponent<Text>().text = "";
                this.tx9.gameObject.SetActive(false);
                break;
            case "11":
                this.tx10.gameObject.GetComponent<Text>().text = "";
                this.tx10.gameObject.SetActive(false);
                break;
            case "12":
                this.tx11.gameObject.GetComponent<Text>().text = "";
                this.tx11.gameObject.SetActive(false);
                break;
            case "13":
                this.tx12.gameObject.GetComponent<Text>().text = "";
                this.tx12.gameObject.SetActive(false);
                break;
            case "14":
                this.tx13.gameObject.GetComponent<Text>().text = "";
                this.tx13.gameObject.SetActive(false);
                break;
            case "15":
                this.tx14.gameObject.GetComponent<Text>().text = "";
                this.tx14.gameObject.SetActive(false);
                break;
            case "16":
                this.tx15.gameObject.GetComponent<Text>().text = "";
                this.tx15.gameObject.SetActive(false);
                break;
            case "17":
                this.tx16.gameObject.GetComponent<Text>().text = "";
                this.tx16.gameObject.SetActive(false);
                break;
            case "18":
                this.tx17.gameObject.GetComponent<Text>().text = "";
                this.tx17.gameObject.SetActive(false);
                break;
            case "19":
                this.tx18.gameObject.GetComponent<Text>().text = "";
                this.tx18.gameObject.SetActive(false);
                break;
            case "20":
                this.tx19.gameObject.GetComponent<Text>().text = "";
                this.tx19.gameObject.SetActive(false);
                break;
            case "21":
                this.tx20.gameObject.GetComponent<Text>().text = "";
                this.tx20.gameObject.SetActive(false);
                break;
            case "22":
                this.tx21.gameObject.GetComponent<Text>().text = "";
                this.tx21.gameObject.SetActive(false);
                break;
            case "23":
                this.tx22.gameObject.GetComponent<Text>().text = "";
                this.tx22.gameObject.SetActive(false);
                break;
            case "24":
                this.tx23.gameObject.GetComponent<Text>().text = "";
                this.tx23.gameObject.SetActive(false);
                break;
        }

    }

    /// <summary>
    /// Launches PutValues as a coroutine so the download can be awaited across frames.
    /// </summary>
    private void consumeJson()
    {
        StartCoroutine(PutValues());
    }

    /// <summary>
    /// Downloads the challenge set, fills verbs and then calls generatePositions. On a request
    /// error it only logs, so englishVerb stays empty and every Flip is ignored.
    /// </summary>
    IEnumerator PutValues()
    {
        WWW www = new WWW(this.url);
        // Suspends the coroutine until the request completes.
        yield return www;

        if (www.error == null)
        {
            this.json = new JSONObject(www.text);
            Debug.Log(this.json);
            for (int i = 0; i < 12; i++)
            {
                // Row i takes entry i's textual_challenge as column 0 and its textual_answer as
                // column 1. Only entries 0 to 11 are read.
                this.verbs[i,0] = this.json["challenge_set"][i]["fields"]["textual_challenge"].str;
                this.verbs[i,1] = this.json["challenge_set"][i]["fields"]["textual_answer"].str;
            }
            // Positions are generated only after verbs is filled, so Flip is enabled only once the
            // texts exist.
            this.generatePositions();
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }

    /// <summary>
    /// Gives each of the 12 rows two distinct random slots, one for its challenge and one for its
    /// answer, by rejection sampling. It draws a slot from 0 to 23 and retries while either list
    /// already holds it. After 12 rows, all 24 slots are used exactly once.
    /// </summary>
    public void generatePositions()
    {
        for (int i = 0; i < 12; i++)
        {
            flag = false;
            while (!flag)
            {
                // Next(0, 24) returns 0 to 23. At row i, 2i slots are taken and 24 - 2i are free.
                // For the last answer only one slot is free, so each draw hits it with a chance of
                // 1 in 24.
                int rando = rnd.Next(0, 24); //Random Position 1
                if (!englishVerb.Contains(rando) && !spanishMeaning.Contains(rando))
                {
                    englishVerb.Add(rando);
                    flag = true;
                }
            }
            flag2 = false;
            while (!flag2)
            {
                // Drawn after this row's challenge slot has been added, so the two slots of a row
                // always differ.
                int rando = rnd.Next(0, 24); //Random Position 2
                if (!englishVerb.Contains(rando) && !spanishMeaning.Contains(rando))
                {
                    spanishMeaning.Add(rando);
                    flag2 = true;
                }
            }
        }
    }

    #region buttonsMenu
    /// <summary>
    /// Leaves the game by loading the intermediate_menu_b scene, which must be in the build's scene
    /// list.
    /// </summary>
    public void btn_back_intermediate_b_menu() { SceneManager.LoadScene("intermediate_menu_b"); }

    #endregion
}
