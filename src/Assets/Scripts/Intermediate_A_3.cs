/*
 * Runs a listening quiz of 14 challenges. Start downloads the challenge list as JSON and plays the
 * first challenge's audio. Each submit scores the typed sentence against that challenge's
 * textual_answer, marks the result with a check or wrong icon at a numbered slot, and loads the
 * next audio. The txt_phrase field holds the player's text with one '_' character acting as a
 * cursor; btn_tecla, left_key, right_key and btn_backspace edit the text by splitting it at that
 * '_' into the part before and the part after. contador counts answered challenges and marcador
 * counts correct ones; both reset in Start, and after 14 answers a final score panel appears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Intermediate_A_3 : MonoBehaviour
{
    private string API_URL = "https://core.learning.example/plat-media/";
    private string url = "https://core.learning.example/games/12/ajax/";

    public GameObject teclado;
    float txt_op_x;
    float txt_op_y;
    string json_audio;
    string json_answer;

    AudioSource sAudio;
    JSONObject json;

    WWW wwwAudio;

    public AudioClip bad;
    public AudioClip nice;

    string txt_sentence;

    /// <summary>
    /// Number of challenges already submitted, from 0 to 14; it also selects the challenge_set
    /// index that LoadMedia reads next.
    /// </summary>
    int contador;

    /// <summary>
    /// Count of correct answers, shown as marcador/14 at the end.
    /// </summary>
    int marcador;

    /// <summary>
    /// 1 while the on-screen keyboard is open; it keeps btn_show_keyboard from saving the raised
    /// position as the original.
    /// </summary>
    int open;

    /// <summary>
    /// One check icon per challenge slot; check1 through check14 are placed over the scene objects
    /// named "one" through "fourteen".
    /// </summary>
    public GameObject check1;
    public GameObject check2;
    public GameObject check3;
    public GameObject check4;
    public GameObject check5;
    public GameObject check6;
    public GameObject check7;
    public GameObject check8;
    public GameObject check9;
    public GameObject check10;
    public GameObject check11;
    public GameObject check12;
    public GameObject check13;
    public GameObject check14;
    public GameObject final_score;
    /// <summary>
    /// Wrong icons matching the check icons, shown at the same slots for incorrect answers.
    /// </summary>
    public GameObject wrong1;
    public GameObject wrong2;
    public GameObject wrong3;
    public GameObject wrong4;
    public GameObject wrong5;
    public GameObject wrong6;
    public GameObject wrong7;
    public GameObject wrong8;
    public GameObject wrong9;
    public GameObject wrong10;
    public GameObject wrong11;
    public GameObject wrong12;
    public GameObject wrong13;
    public GameObject wrong14;


    // Start is called before the first frame update
    IEnumerator Start()
    {
        contador = 0;
        marcador = 0;

        // All result icons start hidden; each appears only when its challenge is submitted.
        check1.gameObject.SetActive(false);
        check2.gameObject.SetActive(false);
        check3.gameObject.SetActive(false);
        check4.gameObject.SetActive(false);
        check5.gameObject.SetActive(false);
        check6.gameObject.SetActive(false);
        check7.gameObject.SetActive(false);
        check8.gameObject.SetActive(false);
        check9.gameObject.SetActive(false);
        check10.gameObject.SetActive(false);
        check11.gameObject.SetActive(false);
        check12.gameObject.SetActive(false);
        check13.gameObject.SetActive(false);
        check14.gameObject.SetActive(false);
        wrong1.gameObject.SetActive(false);
        wrong2.gameObject.SetActive(false);
        wrong3.gameObject.SetActive(false);
        wrong4.gameObject.SetActive(false);
        wrong5.gameObject.SetActive(false);
        wrong6.gameObject.SetActive(false);
        wrong7.gameObject.SetActive(false);
        wrong8.gameObject.SetActive(false);
        wrong9.gameObject.SetActive(false);
        wrong10.gameObject.SetActive(false);
        wrong11.gameObject.SetActive(false);
        wrong12.gameObject.SetActive(false);
        wrong13.gameObject.SetActive(false);
        wrong14.gameObject.SetActive(false);
        teclado.SetActive(false);

        var www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            json = new JSONObject(www.text);

            // The first challenge is read from index 0; later ones are read by LoadMedia at
            // contador.
            json_audio = json["challenge_set"][0]["fields"]["audio"].str;
            json_answer = json["challenge_set"][0]["fields"]["textual_answer"].str;
            wwwAudio = new WWW(API_URL + json_audio);
            yield return wwwAudio;

            sAudio = GetComponent<AudioSource>();
            // The clip is taken from the finished request and played straight away, so the player
            // hears the first sentence without pressing play.
            sAudio.clip = wwwAudio.GetAudioClip();

            Debug.Log(json_answer);

            if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
            {
                sAudio.Play();
            }

        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }

    // Update is called once per frame
    void Update()
    {


    }

    private void Next()
    {
        StartCoroutine(LoadMedia());
    }

    /// <summary>
    /// Reads the challenge at contador, which btn_submit_click has already advanced, so after the
    /// first submit it loads index 1. json_answer is replaced here and becomes the answer the next
    /// submit is checked against.
    /// </summary>
    IEnumerator LoadMedia()
    {

        json_audio = json["challenge_set"][contador]["fields"]["audio"].str;
        json_answer = json["challenge_set"][contador]["fields"]["textual_answer"].str;


        wwwAudio = new WWW(API_URL + json_audio);
        yield return wwwAudio;

        sAudio = GetComponent<AudioSource>();
        sAudio.clip = wwwAudio.GetAudioClip();

        Debug.Log(json_answer);

        if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
        {
            sAudio.Play();
        }
    }

    public void btn_submit_click()
    {
        // The json check blocks submits before the download finishes, and contador < 14 blocks
        // further submits once all 14 are answered.
        if (json != null && contador < 14)
        {
            // Incremented before checking, so contador becomes the 1-based number of the challenge
            // just answered, while json_answer still holds that challenge's answer from index
            // contador - 1. For example, the first submit sets contador to 1 and places its icon
            // at "one".
            contador += 1;
            txt_sentence = GameObject.Find("txt_phrase").GetComponent<InputField>().text;
            // Removes the '_' cursor so it does not count as part of the answer.
            txt_sentence = txt_sentence.Replace("_", "");
            sAudio = GetComponent<AudioSource>();
            // Only the typed text is lowercased; json_answer is compared exactly as stored, so the
            // typed sentence must equal it after lowercasing.
            if (json_answer == txt_sentence.ToLower())
            {
                sAudio.clip = nice;
                if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
                {
                    sAudio.Play();
                }

                // marcador rises only on a match; a wrong answer still advances to the next
                // challenge.
                marcador += 1;

                if (contador == 1)
                {
                    check1.gameObject.SetActive(true);
                    check1.gameObject.transform.position = GameObject.Find("one").transform.position;
                }
                if (contador == 2)
                {
                    check2.gameObject.SetActive(true);
                    check2.gameObject.transform.position = GameObject.Find("two").transform.position;
                }
                if (contador == 3)
                {
                    check3.gameObject.SetActive(true);
                    check3.gameObject.transform.position = GameObject.Find("three").transform.position;
                }
                if (contador == 4)
                {
                    check4.gameObject.SetActive(true);
                    check4.gameObject.transform.position = GameObject.Find("four").transform.position;
                }
                if (contador == 5)
                {
                    check5.gameObject.SetActive(true);
                    check5.gameObject.transform.position = GameObject.Find("five").transform.position;
                }
                if (contador == 6)
                {
                    check6.gameObject.SetActive(true);
                    check6.gameObject.transform.position = GameObject.Find("six").transform.position;
                }
                if (contador == 7)
                {
                    check7.gameObject.SetActive(true);
                    check7.gameObject.transform.position = GameObject.Find("seven").transform.position;
                }
                if (contador == 8)
                {
                    check8.gameObject.SetActive(true);
                    check8.gameObject.transform.position = GameObject.Find("eight").transform.position;
                }
                if (contador == 9)
                {
                    check9.gameObject.SetActive(true);
                    check9.gameObject.transform.position = GameObject.Find("nine").transform.position;
                }
                if (contador == 10)
                {
                    check10.gameObject.SetActive(true);
                    check10.gameObject.transform.position = GameObject.Find("ten").transform.position;
                }
                if (contador == 11)
                {
                    check11.gameObject.SetActive(true);
                    check11.gameObject.transform.position = GameObject.Find("eleven").transform.position;
                }
                if (contador == 12)
                {
                    check12.gameObject.SetActive(true);
                    check12.gameObject.transform.position = GameObject.Find("twelve").transform.position;
                }
                if (contador == 13)
                {
                    check13.gameObject.SetActive(true);
                    check13.gameObject.transform.position = GameObject.Find("thirteen").transform.position;
                }
                if (contador == 14)
                {
                    check14.gameObject.SetActive(true);
                    check14.gameObject.transform.position = GameObject.Find("fourteen").transform.position;
                }

            }
            else
            {
                sAudio.clip = bad;
                if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
                {
                    sAudio.Play();
                }
                if (contador == 1)
                {
                    wrong1.gameObject.SetActive(true);
                    wrong1.gameObject.transform.position = GameObject.Find("one").transform.position;
                }
                if (contador == 2)
                {
                    wrong2.gameObject.SetActive(true);
                    wrong2.gameObject.transform.position = GameObject.Find("two").transform.position;
                }
                if (contador == 3)
                {
                    wrong3.gameObject.SetActive(true);
                    wrong3.gameObject.transform.position = GameObject.Find("three").transform.position;
                }
                if (contador == 4)
                {
                    wrong4.gameObject.SetActive(true);
                    wrong4.gameObject.transform.position = GameObject.Find("four").transform.position;
                }
                if (contador == 5)
                {
                    wrong5.gameObject.SetActive(true);
                    wrong5.gameObject.transform.position = GameObject.Find("five").transform.position;
                }
                if (contador == 6)
                {
                    wrong6.gameObject.SetActive(true);
                    wrong6.gameObject.transform.position = GameObject.Find("six").transform.position;
                }
                if (contador == 7)
                {
                    wrong7.gameObject.SetActive(true);
                    wrong7.gameObject.transform.position = GameObject.Find("seven").transform.position;
                }
                if (contador == 8)
                {
                    wrong8.gameObject.SetActive(true);
                    wrong8.gameObject.transform.position = GameObject.Find("eight").transform.position;
                }
                if (contador == 9)
                {
                    wrong9.gameObject.SetActive(true);
                    wrong9.gameObject.transform.position = GameObject.Find("nine").transform.position;
                }
                if (contador == 10)
                {
                    wrong10.gameObject.SetActive(true);
                    wrong10.gameObject.transform.position = GameObject.Find("ten").transform.position;
                }
                if (contador == 11)
                {
                    wrong11.gameObject.SetActive(true);
                    wrong11.gameObject.transform.position = GameObject.Find("eleven").transform.position;
                }
                if (contador == 12)
                {
                    wrong12.gameObject.SetActive(true);
                    wrong12.gameObject.transform.position = GameObject.Find("twelve").transform.position;
                }
                if (contador == 13)
                {
                    wrong13.gameObject.SetActive(true);
                    wrong13.gameObject.transform.position = GameObject.Find("thirteen").transform.position;
                }
                if (contador == 14)
                {
                    wrong14.gameObject.SetActive(true);
                    wrong14.gameObject.transform.position = GameObject.Find("fourteen").transform.position;
                }
            }

            // After the 14th submit no more audio is loaded, and the final score panel shows
            // marcador out of 14.
            if ( contador == 14 )
            {
                final_score.SetActive(true);

                GameObject txt_final_score = GameObject.Find("txt_final_score");
                txt_final_score.GetComponent<Text>().text = marcador.ToString() + "/14";
            }
            else
            {
                // The field is cleared before the next challenge loads, so the next answer starts
                // empty.
                GameObject txt_phrase_javi = GameObject.Find("txt_phrase");
                txt_phrase_javi.GetComponent<InputField>().text = "";
                Next();
            }
        }
    }

    public void btn_play()
    {
        StartCoroutine(play_audio());
    }

    /// <summary>
    /// Downloads the current challenge's audio again from json_audio and plays it, so the replay
    /// button does not depend on a kept clip.
    /// </summary>
    IEnumerator play_audio()
    {
        wwwAudio = new WWW(API_URL + json_audio);
        yield return wwwAudio;

        sAudio = GetComponent<AudioSource>();
        sAudio.clip = wwwAudio.GetAudioClip();

        // Playback starts only if nothing is already playing and the clip has finished loading.
        if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
        {
            sAudio.Play();
        }
    }

    public void btn_back_intermediate_a_menu()
    {
        SceneManager.LoadScene("intermediate_menu_a");
    }

    public void btn_replay()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void btn_show_keyboard()
    {
        if (open == 0)
        {
            open = 1;

            teclado.SetActive(true);

            txt_op_x = GameObject.Find("txt_phrase").GetComponent<InputField>().transform.position.x;
            txt_op_y = GameObject.Find("txt_phrase").GetComponent<InputField>().transform.position.y;
            // Moves the field to 170 pixels below the top of the screen while the keyboard is
            // open; the saved x and y are restored by btn_hide_keyboard.
            GameObject.Find("txt_phrase").GetComponent<InputField>().transform.position = new Vector3(txt_op_x, Screen.height - 170, 0);
        }
    }

    public void btn_tecla(string tecla)
    {

        // An empty field gets its first letter uppercased, followed by the cursor, so typing "h"
        // gives "H_".
        if (GameObject.Find("txt_phrase").GetComponent<InputField>().text.Length < 1)
        {
            GameObject txt_phrase = GameObject.Find("txt_phrase");
            txt_phrase.GetComponent<InputField>().text += tecla.ToUpper() + "_";
        }
        else
        {
            // A '_' is appended before splitting so there are at least two parts even when the
            // text has no cursor. The letter goes between the text before the cursor and the text
            // after it: "H_i" splits into "H", "i" and an empty part, so typing "a" yields "Ha_i";
            // "Hi" with no cursor yields "Hia_".
            string[] subs = (GameObject.Find("txt_phrase").GetComponent<InputField>().text + "_").Split('_');
            GameObject.Find("txt_phrase").GetComponent<InputField>().text = subs[0] + tecla + "_" + subs[1];
        }
    }

    public void left_key()
    {
        // Fewer than two parts means the text has no cursor, so there is nothing to move.
        string[] subs = GameObject.Find("txt_phrase").GetComponent<InputField>().text.Split('_');
        if (subs.Length < 2)
        {
            return;
        }

        Debug.Log(subs[0]);
        Debug.Log(subs[1]);

        // With two or more characters before the cursor, the last of them moves to just after it,
        // so "Hel_lo" becomes "He_llo".
        if (subs[0].Length - 1 > 0)
        {
            var rest = subs[0].Substring(0, subs[0].Length - 1);
            var letter = subs[0].Substring(subs[0].Length - 1);
            GameObject.Find("txt_phrase").GetComponent<InputField>().text = rest + "_" + letter + subs[1];
        }
        else
        {
            // With one or no characters before the cursor, the cursor goes to the start, so "H_i"
            // becomes "_Hi" and "_Hi" stays unchanged.
            GameObject.Find("txt_phrase").GetComponent<InputField>().text = "_" + subs[0] + subs[1];
        }


    }

    /// <summary>
    /// Removes the first match of Find and inserts Replace at that position. Find must occur in
    /// Source, since IndexOf returns -1 otherwise and Remove then throws. right_key passes the
    /// first character of the same string, which is always found at index 0.
    /// </summary>
    public static string ReplaceFirstOccurrence(string Source, string Find, string Replace)
    {
        int Place = Source.IndexOf(Find);
        return Source.Remove(Place, Find.Length).Insert(Place, Replace);
    }

    public void right_key()
    {
        string[] subs = GameObject.Find("txt_phrase").GetComponent<InputField>().text.Split('_');
        if (subs.Length < 2)
        {
            return;
        }
        Debug.Log(subs[0]);
        Debug.Log(subs[1]);
        // When both sides of the cursor have text, the first character after the cursor moves
        // before it.
        if (subs[1] != "" && subs[0].Length > 0)
        {
            Debug.Log(1);

            // A single character after the cursor leaves the cursor at the end, so "He_y" becomes
            // "Hey_"; with more characters, "H_ey" becomes "He_y".
            if (subs[1].Length == 1)
            {
                Debug.Log(1.1);
                GameObject.Find("txt_phrase").GetComponent<InputField>().text = subs[0] + subs[1] + "_";
            }
            else
            {
                Debug.Log(1.2);
                var letter = subs[1].Substring(0, 1);
                var rest = ReplaceFirstOccurrence(subs[1], letter, "");
                GameObject.Find("txt_phrase").GetComponent<InputField>().text = subs[0] + letter + "_" + rest;
            }
        }
        else
        {
            Debug.Log(2);
            // With the cursor at the start and text after it, the first character moves before the
            // cursor, so "_Hi" becomes "H_i".
            if (subs[0] == "" && subs[1] != "")
            {
                Debug.Log(2.1);
                var rest = subs[1].Substring(1, subs[1].Length - 1);
                var letter = subs[1].Substring(0, 1);
                GameObject.Find("txt_phrase").GetComponent<InputField>().text = letter + "_" + rest;
            }
            else
            {
                Debug.Log(2.2);
                // With nothing after the cursor, the text is rebuilt with the cursor at the end,
                // so "Hi_" stays "Hi_".
                GameObject.Find("txt_phrase").GetComponent<InputField>().text = subs[0] + subs[1] + "_";
            }


        }
    }

    public void btn_hide_keyboard()
    {
        open = 0;
        teclado.SetActive(false);

        GameObject.Find("txt_phrase").GetComponent<InputField>().transform.position = new Vector3(txt_op_x, txt_op_y, 0);
    }

    public void btn_backspace()
    {
        // withoutCursor ignores the '_', so a field holding only the cursor counts as empty and is
        // left alone.
        if (withoutCursor().Length > 0)
        {

            // The appended '_' ensures two parts even without a cursor, so "Hi" becomes "H_".
            string[] subs = (GameObject.Find("txt_phrase").GetComponent<InputField>().text + "_").Split('_');

            // With the cursor at the start there is nothing before it to delete, so the text is
            // rebuilt unchanged.
            if (subs[0] == "")
            {
                GameObject.Find("txt_phrase").GetComponent<InputField>().text = "_" + subs[1];
            }
            else
            {
                // Deletes the character just before the cursor, so "Hel_lo" becomes "He_lo".
                GameObject.Find("txt_phrase").GetComponent<InputField>().text = subs[0].Remove(subs[0].Length - 1, 1) + "_" + subs[1];
            }
        }
    }

    /// <summary>
    /// Returns the field text with every '_' removed; btn_backspace checks its length.
    /// </summary>
    public string withoutCursor()
    {
        return GameObject.Find("txt_phrase").GetComponent<InputField>().text.Replace("_", "");
    }
}
