/*
 * Runs a ten-round dictation game. Start downloads the challenge JSON and the first audio clip,
 * and the player types what they hear into txt_phrase, either directly or through the on-screen
 * keyboard. btn_submit_click scores the typed text, marks a check or cross in that round's slot,
 * then loads the next clip through Next and LoadMedia. `contador` counts submitted rounds and
 * indexes the next challenge, `marcador` counts correct ones, and `json_audio`/`json_answer`
 * describe the round in progress. The field text carries an underscore as a cursor marker: the key
 * handlers split on it to insert, move and delete around the cursor, and submission strips it
 * before comparing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Intermediate_B_3 : MonoBehaviour
{
    string API_URL = "https://core.learning.example/plat-media/";


    string url = "https://core.learning.example/games/15/ajax/";

    private string previous = "";
    /// <summary>
    /// The sentinel -99999 means the field's original position has not been recorded yet.
    /// btn_show_keyboard stores that position once, and btn_hide_keyboard restores it.
    /// </summary>
    private float txt_op_x = -99999;
    private float txt_op_y;

    public GameObject teclado, sentence, playk, controls, play, pause;

    private string json_audio, json_answer, txt_sentence;
    AudioSource sAudio;
    JSONObject json;
    WWW wwwAudio;
    public AudioClip bad, nice;
    /// <summary>
    /// Counts answers submitted so far (0 to 10). Because it is incremented before Next runs, it
    /// also serves as the index of the challenge LoadMedia reads.
    /// </summary>
    private int contador;
    private int marcador;

    /// <summary>
    /// There is one mark per round, placed over the scene objects "one" through "ten".
    /// </summary>
    public GameObject check1, check2, check3, check4, check5, check6, check7, check8, check9, check10, check11, check12, check13, check14;
    public GameObject final_score;

    public GameObject wrong1, wrong2, wrong3, wrong4, wrong5, wrong6, wrong7, wrong8, wrong9, wrong10, wrong11, wrong12, wrong13, wrong14;

    /// <summary>
    /// `open` is 1 while the keyboard panel is shown. `playing` is 1 while the clip counts as
    /// playing and 0 when paused. `change` is 1 after a "." so that the next letter is capitalized.
    /// </summary>
    private int open;
    private int playing;
    private int change;

    IEnumerator Start()
    {


        contador = 0;
        marcador = 0;

        // The marks start hidden and are revealed one per answered round.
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


        // The keyboard stays hidden until btn_show_keyboard.
        teclado.SetActive(false);
        WWW www = new WWW(url);

        yield return www;
        if (www.error == null)
        {

            json = new JSONObject(www.text);
            // Challenge 0 is loaded here; later challenges come from LoadMedia, indexed by
            // `contador`.
            json_audio = json["challenge_set"][0]["fields"]["audio"].str;
            json_answer = json["challenge_set"][0]["fields"]["text"].str;

            // The challenge's audio field is a path appended to the API_URL base.
            wwwAudio = new WWW(string.Format("{0}{1}", API_URL, json_audio));
            Debug.Log(json_answer);
            yield return wwwAudio;
            sAudio = GetComponent<AudioSource>();
            // The clip is requested as non-3D and non-streaming, taken only after the download
            // finishes.
            sAudio.clip = wwwAudio.GetAudioClip(false, false);

            if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
            {
                sAudio.Play();
                // `playing` is set only when playback actually starts, so control_audio toggles
                // from the right state.
                playing = 1;
            }
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }

    void Update()
    {

    }

    private void Next()
    {
        StartCoroutine(LoadMedia());
    }

    /// <summary>
    /// Reads the challenge at `contador`, which already points at the next round. For example,
    /// after the first submit `contador` is 1, so challenge 1 is loaded.
    /// </summary>
    IEnumerator LoadMedia()
    {
        json_audio = json["challenge_set"][contador]["fields"]["audio"].str;
        json_answer = json["challenge_set"][contador]["fields"]["text"].str;

        wwwAudio = new WWW(string.Format("{0}{1}", API_URL, json_audio));
        yield return wwwAudio;

        Debug.Log(json_answer);

        sAudio = GetComponent<AudioSource>();
        sAudio.clip = wwwAudio.GetAudioClip(false, false);

        if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
        {
            sAudio.Play();
            playing = 1;
        }

    }

    /// <summary>
    /// Ignored before the JSON loads and after the tenth submission. `contador` is incremented
    /// first so it names the round just answered (1 to 10), which is used for mark placement and
    /// the end check.
    /// </summary>
    public void btn_submit_click()
    {
        if (json != null && contador < 10)
        {
            contador++;

            txt_sentence = GameObject.Find("txt_phrase").GetComponent<InputField>().text;
            // Strips the cursor marker so only the typed characters are compared.
            txt_sentence = txt_sentence.Replace("_", "");


            sAudio = GetComponent<AudioSource>();

            Debug.Log(json_answer.ToLower());
            Debug.Log(txt_sentence.ToLower());

            // Compares the whole strings case-insensitively, without trimming. "Hello." matches
            // "hello.", but "hello" does not.
            if (json_answer.ToLower() == txt_sentence.ToLower())
            {

                sAudio.clip = nice;
                if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
                {
                    sAudio.Play();
                }
                marcador++;

                // `contador` selects both the mark and the anchor object it moves to.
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


                // A correct answer hides the answer line, while a wrong answer shows it with the
                // expected text.
                sentence.SetActive(false);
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
                sentence.SetActive(true);
                GameObject.Find("sentence").GetComponent<Text>().text = string.Format("Answer: {0}", json_answer);

            }

            // After the tenth round the score is shown out of 10 and no further clip is loaded.
            // `contador` is now 10, so later submits are ignored.
            if (contador == 10)
            {
                final_score.SetActive(true);
                GameObject.Find("txt_final_score").GetComponent<Text>().text = string.Format("{0}/10", marcador);
            }
            else
            {
                // Clears the input before the next round's audio is fetched.
                GameObject.Find("txt_phrase").GetComponent<InputField>().text = "";
                Next();
            }
        }

    }

    public void btn_play()
    {

        StartCoroutine(play_audio());

    }

    /// <summary>
    /// Downloads the current clip again on each press. It does not change `playing` or the button
    /// states.
    /// </summary>
    IEnumerator play_audio()
    {

        wwwAudio = new WWW(string.Format("{0}{1}", API_URL, json_audio));
        yield return wwwAudio;
        sAudio = GetComponent<AudioSource>();
        sAudio.clip = wwwAudio.GetAudioClip(false, false);

        if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
        {
            sAudio.Play();
        }

    }

    public void btn_play_floating()
    {

        StartCoroutine(play_audio_floating());

    }

    /// <summary>
    /// Works like play_audio, but also marks the clip as playing and swaps play for pause.
    /// </summary>
    IEnumerator play_audio_floating()
    {

        wwwAudio = new WWW(string.Format("{0}{1}", API_URL, json_audio));
        yield return wwwAudio;
        sAudio = GetComponent<AudioSource>();
        sAudio.clip = wwwAudio.GetAudioClip(false, false);

        if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
        {
            sAudio.Play();
            playing = 1;
            play.gameObject.SetActive(false);
            pause.gameObject.SetActive(true);
        }

    }

    public void btn_back_intermediate_b_menu()
    {
        SceneManager.LoadScene("intermediate_menu_b");
    }

    public void btn_replay()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Acts only while the keyboard is closed. It shows the audio controls with pause visible and
    /// moves the field up.
    /// </summary>
    public void btn_show_keyboard()
    {
        if (open == 0)
        {


            playk.gameObject.SetActive(true);
            controls.gameObject.SetActive(true);
            play.gameObject.SetActive(false);
            pause.gameObject.SetActive(true);


            teclado.SetActive(true);

            // Captures the original position only the first time, so later openings do not record
            // the moved position.
            if (txt_op_x == -99999)
            {
                txt_op_x = GameObject.Find("txt_phrase").GetComponent<InputField>().transform.position.x;
                txt_op_y = GameObject.Find("txt_phrase").GetComponent<InputField>().transform.position.y;
            }

            // Screen-space placement: centered horizontally, 160 pixels below the top edge.
            GameObject.Find("txt_phrase").GetComponent<InputField>().transform.position = new Vector3(Screen.width / 2, Screen.height - 160, 0);
            open = 1;

        }


    }

    /// <summary>
    /// Toggles between pause and play according to `playing`, keeping the visible button in step.
    /// </summary>
    public void control_audio()
    {
        if (playing == 1)
        {
            playing = 0;
            sAudio.Pause();
            play.gameObject.SetActive(true);
            pause.gameObject.SetActive(false);

        }
        else if (playing == 0)
        {

            sAudio.Play(0);
            playing = 1;
            play.gameObject.SetActive(false);
            pause.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// `tecla` is the pressed key's character. An empty field gets the character uppercased
    /// followed by the cursor, so "" plus "h" becomes "H_".
    /// </summary>
    public void btn_tecla(string tecla)
    {

        Debug.Log(tecla);



        if (GameObject.Find("txt_phrase").GetComponent<InputField>().text.Length < 1)
        {
            GameObject.Find("txt_phrase").GetComponent<InputField>().text += tecla.ToUpper() + "_";
        }
        else
        {

            // Appending "_" guarantees at least two parts: subs[0] before the cursor and subs[1]
            // after it. For example, "He_llo" gives ["He","llo",""].
            string[] subs = (GameObject.Find("txt_phrase").GetComponent<InputField>().text + "_").Split('_');

            // A "." sets `change` so the next letter is capitalized. A space typed after it keeps
            // the flag set.
            if (tecla == ".")
            {
                change = 1;
                GameObject.Find("txt_phrase").GetComponent<InputField>().text = subs[0] + tecla + "_" + subs[1];
            }
            else if (tecla == " " && change == 1)
            {
                Debug.Log("0");
                GameObject.Find("txt_phrase").GetComponent<InputField>().text = subs[0] + " _" + subs[1];
            }
            else
            {
                Debug.Log("1");

                if (change == 1)
                {
                    // Capitalizes the first letter after a period, then clears the flag.
                    GameObject.Find("txt_phrase").GetComponent<InputField>().text = subs[0] + tecla.ToUpper() + "_" + subs[1];
                    change = 0;
                }
                else
                {
                    GameObject.Find("txt_phrase").GetComponent<InputField>().text = subs[0] + tecla + "_" + subs[1];

                }
            }
        }

    }

    /// <summary>
    /// Moves the cursor one character left by moving the last character before it to after it, so
    /// "Hel_lo" becomes "He_llo". With one or no characters before the cursor, the cursor goes to
    /// the front: "H_ello" becomes "_Hello".
    /// </summary>
    public void left_key()
    {

        string[] subs = GameObject.Find("txt_phrase").GetComponent<InputField>().text.Split('_');
        // Text without the cursor marker is left as is.
        if (subs.Length < 2)
        {
            return;
        }
        Debug.Log(subs[0]);
        Debug.Log(subs[1]);
        if (subs[0].Length - 1 > 0)
        {
            string rest = subs[0].Substring(0, (subs[0].Length - 1));
            string letter = subs[0].Substring(subs[0].Length - 1);

            GameObject.Find("txt_phrase").GetComponent<InputField>().text = rest + "_" + letter + subs[1];
        }
        else
        {
            GameObject.Find("txt_phrase").GetComponent<InputField>().text = "_" + subs[0] + subs[1];
        }
    }

    /// <summary>
    /// Removes the first occurrence of Find and inserts Replace there. Find must occur in Source;
    /// in right_key it is the first character of Source itself, so it is removed at index 0.
    /// </summary>
    public static string ReplaceFirstOccurrence(string Source, string Find, string Replace)
    {
        int Place = Source.IndexOf(Find);
        return Source.Remove(Place, Find.Length).Insert(Place, Replace);
    }

    /// <summary>
    /// Moves the cursor one character right. "He_llo" becomes "Hel_lo", and with one character left
    /// "Hell_o" becomes "Hello_". With nothing before the cursor, "_Hello" becomes "H_ello". With
    /// nothing after it, the text is rewritten unchanged.
    /// </summary>
    public void right_key()
    {
        string[] subs = GameObject.Find("txt_phrase").GetComponent<InputField>().text.Split('_');
        if (subs.Length < 2)
        {
            return;
        }
        Debug.Log(subs[0]);
        Debug.Log(subs[1]);
        if (subs[1] != "" && subs[0].Length > 0)
        {
            Debug.Log(1);
            if (subs[1].Length == 1)
            {
                Debug.Log(1.1);
                GameObject.Find("txt_phrase").GetComponent<InputField>().text = subs[0] + subs[1] + "_";
            }
            else
            {
                Debug.Log(1.2);
                string letter = subs[1].Substring(0, 1);
                string rest = ReplaceFirstOccurrence(subs[1], letter, "");

                GameObject.Find("txt_phrase").GetComponent<InputField>().text = subs[0] + letter + "_" + rest;

            }

        }
        else
        {
            Debug.Log(2);
            if (subs[0] == "" && subs[1] != "")
            {
                Debug.Log(2.1);
                string rest = subs[1].Substring(1, (subs[1].Length - 1));
                string letter = subs[1].Substring(0, 1);

                GameObject.Find("txt_phrase").GetComponent<InputField>().text = letter + "_" + rest;
            }
            else
            {
                Debug.Log(2.2);
                GameObject.Find("txt_phrase").GetComponent<InputField>().text = subs[0] + subs[1] + "_";
            }

        }
    }

    /// <summary>
    /// Hides the keyboard and both audio buttons, and restores the field to the position recorded
    /// on first show.
    /// </summary>
    public void btn_hide_keyboard()
    {

        open = 0;
        playk.gameObject.SetActive(false);
        controls.gameObject.SetActive(false);
        play.gameObject.SetActive(false);
        pause.gameObject.SetActive(false);
        teclado.SetActive(false);
        GameObject.Find("txt_phrase").GetComponent<InputField>().transform.position = new Vector3(txt_op_x, txt_op_y, 0);

    }

    /// <summary>
    /// Deletes the character before the cursor, so "Hel_lo" becomes "He_lo". It only runs when the
    /// field holds something besides the marker.
    /// </summary>
    public void btn_backspace()
    {
        if (withoutCursor().Length > 0)
        {

            string[] subs = (GameObject.Find("txt_phrase").GetComponent<InputField>().text + "_").Split('_');

            if (subs[0] == "")
            {
                GameObject.Find("txt_phrase").GetComponent<InputField>().text = "_" + subs[1];
            }
            else
            {

                GameObject.Find("txt_phrase").GetComponent<InputField>().text = subs[0].Remove((subs[0].Length - 1), 1) + "_" + subs[1];
            }

        }

    }

    /// <summary>
    /// Returns the field text without the cursor marker; it is used to test for emptiness.
    /// </summary>
    public string withoutCursor()
    {

        return GameObject.Find("txt_phrase").GetComponent<InputField>().text.Replace("_", "");

    }

}
