/*
 * Runs a two-option quiz. Start downloads a JSON challenge set and shows the first question with
 * its two options. Each answer click then runs a coroutine that scores the answer, plays feedback
 * and loads the next challenge. The shared `marker` index counts the challenges already shown,
 * `json_answer` holds the answer for the challenge on screen, and `clicked` blocks further clicks
 * until Run has loaded the next challenge. Once twenty challenges have been answered, the final
 * panel shows home points out of 20.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Intermediate_B_2 : MonoBehaviour
{
    string API_URL = "https://core.learning.example/plat-media/";

    string url = "https://core.learning.example/games/14/ajax/";

    /// <summary>
    /// These hold the challenge currently on screen. Start and Run refresh them from `json` at
    /// index `marker` before advancing it.
    /// </summary>
    private string json_question, json_answer, json_option_a, json_option_b;
    private JSONObject json;

    public int scoreHome, scoreAway;
    public int marker;
    private int marcador;
    /// <summary>
    /// Each row holds one of the first three challenges as question, answer, option A and option B,
    /// filled in Start.
    /// </summary>
    public string[,] values = new string[3, 4];
    /// <summary>
    /// 0 lets checkAnswer start a round, and 1 means Run is in progress. It resets only when a next
    /// challenge is loaded, so after the final challenge clicks stay blocked.
    /// </summary>
    private int clicked;

    public GameObject finalScore;

    public AudioClip bad, nice;
    AudioSource sAudio;


    /// <summary>
    /// Start is a coroutine so it can wait for the download before parsing. On error it only logs,
    /// which leaves `json` null and keeps checkAnswer inert.
    /// </summary>
    IEnumerator Start()
    {
        WWW www = new WWW(url);

        yield return www;
        if (www.error == null)
        {

            json = new JSONObject(www.text);
            for (int i = 0; i < 3; i++)
            {
                values[i, 0] = json["challenge_set"][i]["fields"]["textual_challenge"].str;
                values[i, 1] = json["challenge_set"][i]["fields"]["textual_answer"].str;
                values[i, 2] = json["challenge_set"][i]["option_set"][0]["fields"]["textual_option"].str;
                values[i, 3] = json["challenge_set"][i]["option_set"][1]["fields"]["textual_option"].str;
            }


            // Shows the challenge at `marker`, then increments it, so `marker` always equals the
            // number of challenges shown so far.
            json_question = json["challenge_set"][marker]["fields"]["textual_challenge"].str;
            json_answer = json["challenge_set"][marker]["fields"]["textual_answer"].str;
            json_option_a = json["challenge_set"][marker]["option_set"][0]["fields"]["textual_option"].str;
            json_option_b = json["challenge_set"][marker]["option_set"][1]["fields"]["textual_option"].str;
            marker++;
            GameObject.Find("question").GetComponent<Text>().text = json_question;
            GameObject.Find("textA").GetComponent<Text>().text = json_option_a;
            GameObject.Find("textB").GetComponent<Text>().text = json_option_b;
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// `value` is the suffix of an option's text object name ("A" or "B"), which Run appends to
    /// "text". Clicks are ignored before the JSON loads and while a round is running.
    /// </summary>
    public void checkAnswer(string value)
    {

        if (json != null && clicked == 0)
        {
            clicked = 1;
            StartCoroutine(Run(value));   
        }
    }

    IEnumerator Run(string value)
    {

        GameObject.Find("Image").GetComponent<Animator>().Play("throw");
        sAudio = GetComponent<AudioSource>();

        // Compares the clicked option's displayed text with the answer using an exact,
        // case-sensitive match.
        if (GameObject.Find("text" + value).GetComponent<Text>().text.Equals(json_answer))
        {
            scoreHome++;

            // The delay lets the throw animation play before the result feedback.
            yield return new WaitForSeconds(2.0f);

            sAudio.clip = nice;
            // The clip only plays if the source is idle and the clip is loaded; otherwise the
            // feedback is silent.
            if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
            {
                sAudio.Play();
            }

            // Expects scene objects named spectator0 through spectator9.
            for (int i = 0; i < 10; i++)
            {
                GameObject.Find("spectator" + i).GetComponent<Animator>().Play("spectator_win");
            }
            GameObject.Find("Image").GetComponent<Animator>().Play("win");
            GameObject.Find("score_home").GetComponent<Text>().text = "" + scoreHome;


        }
        else
        {

            scoreAway++;

            yield return new WaitForSeconds(2.0f);

            sAudio.clip = bad;
            if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
            {
                sAudio.Play();
            }

            for (int i = 0; i < 10; i++)
            {
                GameObject.Find("spectator" + i).GetComponent<Animator>().Play("spectator_lose");
            }
            GameObject.Find("Image").GetComponent<Animator>().Play("lose");

            GameObject.Find("score_away").GetComponent<Text>().text = "" + scoreAway;

        }

        yield return new WaitForSeconds(1.0f);

        // `marker` was incremented when each challenge was loaded, so it reaches 20 right after
        // the twentieth is answered. That branch leaves `clicked` at 1, ending input.
        if (marker == 20)
        {
            Debug.Log("Game finished");

            finalScore.gameObject.SetActive(true);
            GameObject.Find("fscore").GetComponent<Text>().text = string.Format("{0}/20", scoreHome);

        }
        else
        {
            json_question = json["challenge_set"][marker]["fields"]["textual_challenge"].str;
            json_answer = json["challenge_set"][marker]["fields"]["textual_answer"].str;
            json_option_a = json["challenge_set"][marker]["option_set"][0]["fields"]["textual_option"].str;
            json_option_b = json["challenge_set"][marker]["option_set"][1]["fields"]["textual_option"].str;
            marker++;


            GameObject.Find("question").GetComponent<Text>().text = json_question;
            GameObject.Find("textA").GetComponent<Text>().text = json_option_a;
            GameObject.Find("textB").GetComponent<Text>().text = json_option_b;

            clicked = 0;
        }
    }

    public void btn_back_intermediate_b_menu()
    {
        SceneManager.LoadScene("intermediate_menu_b");
    }

    public void btn_replay()
    {
        // Reloading the active scene resets every field and fetches the challenges again.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
