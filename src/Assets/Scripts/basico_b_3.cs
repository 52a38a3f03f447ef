/*
 * Runs a twelve-round listening exercise: Start downloads a JSON challenge list, takes the audio
 * path and expected text of challenge 0, and plays the downloaded clip. Each btn_submit_click
 * grades the typed text, plays a good or bad clip, puts a check or cross on the numbered label for
 * that round and moves a marker along. contador tracks rounds and marcador tracks correct answers,
 * and after the twelfth submission a panel shows the score instead of loading another challenge.
 * The text field is edited with an on-screen keyboard in which an underscore marks the cursor, so
 * the key, arrow and backspace handlers split the text at that underscore and rebuild it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
public class basico_b_3 : MonoBehaviour
{
    /// <summary>
    /// Prefix joined by String.Format with each challenge's audio path to form the clip download
    /// address.
    /// </summary>
    private string API_URL = "https://core.learning.example/platform-media/";
    /// <summary>
    /// Endpoint whose JSON challenge_set array supplies the audio path and textual_answer of every
    /// round.
    /// </summary>
    private string url = "https://core.learning.example/games/7/ajax/";

    private string txt_verb;
    private string json_audio;
    private string json_answer;
    /// <summary>
    /// contador counts submissions so far (0 to 12) and also indexes challenge_set for the
    /// challenge loaded next; marcador counts correct answers for the final score.
    /// </summary>
    private int contador;
    private int marcador;

    private AudioSource sAudio;
    public AudioClip bad;
    public AudioClip nice;
    private JSONObject json;
    private WWW wwwAudio;
    public GameObject teclado;
    /// <summary>
    /// Added to the marker's position on each submission, so after n answers the marker sits 25*n
    /// units right of where Start placed it.
    /// </summary>
    private Vector3 marker_step = new Vector3(25,0,0);
    private Vector3 marker_start = new Vector3(385,500,0);

    /// <summary>
    /// Starting value that btn_show_keyboard compares against, so the field's resting position is
    /// saved only on the first time the keyboard is shown.
    /// </summary>
    private float txt_op_x = -90000;
    private float txt_op_y;
    public GameObject final_score;

    /// <summary>
    /// Check and wrong marks are paired by number: on submission k exactly one of checkk or wrongk
    /// is enabled and moved onto label lbl_k.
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
    public GameObject panel;
    public GameObject sentence;
    // Use this for initialization
    IEnumerator Start()
    {
        panel.SetActive(false);
        // Puts the marker 50 units left of lbl_1 at its current height; each submission then
        // shifts it by marker_step.
        GameObject.Find("marker").transform.position = new Vector3(GameObject.Find("lbl_1").transform.position.x - 50, GameObject.Find("marker").transform.position.y, 0);
        marker_start = GameObject.Find("marker").transform.position;
        teclado.SetActive(false);
        final_score.SetActive(false);
        contador = 0;
        marcador = 0;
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
        // Waits for the challenge JSON; on error it only logs, json stays null, and the submit and
        // play handlers then do nothing.
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            json = new JSONObject(www.text);
            // Challenge 0 is read here while contador is still 0; later challenges come from
            // LoadMedia after contador has been incremented.
            json_audio = json["challenge_set"][0]["fields"]["audio"].str;
            json_answer = json["challenge_set"][0]["fields"]["textual_answer"].str;
            Debug.Log(json);
            Debug.Log(json_answer);
            wwwAudio = new WWW(String.Format("{0}{1}", API_URL, json_audio));
            yield return wwwAudio;

            sAudio = GetComponent<AudioSource>();
            sAudio.clip = wwwAudio.GetAudioClip(false);
            // Playback starts only when the source is idle and the clip reports Loaded; otherwise
            // the clip is assigned but not played.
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

    /// <summary>
    /// Loads challenge contador, which, because submission increments contador first, is the round
    /// after the one just answered.
    /// </summary>
    void Next()
    {
        StartCoroutine(LoadMedia());
    }

    IEnumerator LoadMedia()
    {
        // The new answer and audio path are read before the pause, so json_answer already belongs
        // to the next challenge during the wait.
        json_audio = json["challenge_set"][contador]["fields"]["audio"].str;
        json_answer = json["challenge_set"][contador]["fields"]["textual_answer"].str;
        // Delays the challenge audio download by one second after the feedback clip was started.
        yield return new WaitForSeconds(1);
        Debug.Log(json_answer);
        wwwAudio = new WWW(String.Format("{0}{1}", API_URL, json_audio));
        yield return wwwAudio;

        sAudio = GetComponent<AudioSource>();
        sAudio.clip = wwwAudio.GetAudioClip(false);
        if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
        {
            sAudio.Play();
        }
    }

    public void btn_submit_click()
    {
        
        // Accepts at most twelve submissions: contador 0 through 11 passes, and once it reaches 12
        // further clicks are ignored.
        if (json != null && contador <= 11)
        {
            
            // Incremented before grading, so contador now names the round being marked (1 to 12)
            // while json_answer still holds challenge contador-1; the first click grades challenge
            // 0 and marks lbl_1.
            contador++;
            txt_verb = GameObject.Find("txt_phrase").GetComponent<InputField>().text;
            // Underscores are the editing cursor, so they are removed before comparison.
            txt_verb = txt_verb.Replace("_", "");
            GameObject.Find("marker").transform.position = GameObject.Find("marker").transform.position + marker_step;
            Debug.Log(json_answer + "-----" + txt_verb);
            sAudio = GetComponent<AudioSource>();
            // Case is ignored: an answer "Went" matches typed "WENT" or "went".
            if (json_answer.ToLower() == txt_verb.ToLower())
            {
                Debug.Log("correcto");
                sAudio.clip = nice;
                // Clears any correct-answer hint left by an earlier wrong round.
                sentence.gameObject.GetComponent<Text>().text = "";
                if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
                {
                    sAudio.Play();
                }
                marcador++;
                // Only the branch equal to contador runs, and the contador <= 11 guard keeps the
                // value at 12 or below.
                if (contador == 1)
                {
                    check1.gameObject.SetActive(true);
                    check1.gameObject.transform.position = GameObject.Find("lbl_1").transform.position;
                }
                if (contador == 2)
                {
                    check2.gameObject.SetActive(true);
                    check2.gameObject.transform.position = GameObject.Find("lbl_2").transform.position;
                }
                if (contador == 3)
                {
                    check3.gameObject.SetActive(true);
                    check3.gameObject.transform.position = GameObject.Find("lbl_3").transform.position;
                }
                if (contador == 4)
                {
                    check4.gameObject.SetActive(true);
                    check4.gameObject.transform.position = GameObject.Find("lbl_4").transform.position;
                }
                if (contador == 5)
                {
                    check5.gameObject.SetActive(true);
                    check5.gameObject.transform.position = GameObject.Find("lbl_5").transform.position;
                }
                if (contador == 6)
                {
                    check6.gameObject.SetActive(true);
                    check6.gameObject.transform.position = GameObject.Find("lbl_6").transform.position;
                }
                if (contador == 7)
                {
                    check7.gameObject.SetActive(true);
                    check7.gameObject.transform.position = GameObject.Find("lbl_7").transform.position;
                }
                if (contador == 8)
                {
                    check8.gameObject.SetActive(true);
                    check8.gameObject.transform.position = GameObject.Find("lbl_8").transform.position;
                }
                if (contador == 9)
                {
                    check9.gameObject.SetActive(true);
                    check9.gameObject.transform.position = GameObject.Find("lbl_9").transform.position;
                }
                if (contador == 10)
                {
                    check10.gameObject.SetActive(true);
                    check10.gameObject.transform.position = GameObject.Find("lbl_10").transform.position;
                }
                if (contador == 11)
                {
                    check11.gameObject.SetActive(true);
                    check11.gameObject.transform.position = GameObject.Find("lbl_11").transform.position;
                }
                if (contador == 12)
                {
                    check12.gameObject.SetActive(true);
                    check12.gameObject.transform.position = GameObject.Find("lbl_12").transform.position;
                }
            }
            else
            {
                Debug.Log("mal");
                sAudio.clip = bad;
                // Shows the expected text after a wrong answer; it is cleared ten seconds later by
                // clearErrorMsg, or sooner by the next correct answer.
                sentence.gameObject.GetComponent<Text>().text = "Correct answer:\n" + json_answer;
                if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
                {
                    sAudio.Play();
                }
                if (contador == 1)
                {
                    wrong1.gameObject.SetActive(true);
                    wrong1.gameObject.transform.position = GameObject.Find("lbl_1").transform.position;
                }
                if (contador == 2)
                {
                    wrong2.gameObject.SetActive(true);
                    wrong2.gameObject.transform.position = GameObject.Find("lbl_2").transform.position;
                }
                if (contador == 3)
                {
                    wrong3.gameObject.SetActive(true);
                    wrong3.gameObject.transform.position = GameObject.Find("lbl_3").transform.position;
                }
                if (contador == 4)
                {
                    wrong4.gameObject.SetActive(true);
                    wrong4.gameObject.transform.position = GameObject.Find("lbl_4").transform.position;
                }
                if (contador == 5)
                {
                    wrong5.gameObject.SetActive(true);
                    wrong5.gameObject.transform.position = GameObject.Find("lbl_5").transform.position;
                }
                if (contador == 6)
                {
                    wrong6.gameObject.SetActive(true);
                    wrong6.gameObject.transform.position = GameObject.Find("lbl_6").transform.position;
                }
                if (contador == 7)
                {
                    wrong7.gameObject.SetActive(true);
                    wrong7.gameObject.transform.position = GameObject.Find("lbl_7").transform.position;
                }
                if (contador == 8)
                {
                    wrong8.gameObject.SetActive(true);
                    wrong8.gameObject.transform.position = GameObject.Find("lbl_8").transform.position;
                }
                if (contador == 9)
                {
                    wrong9.gameObject.SetActive(true);
                    wrong9.gameObject.transform.position = GameObject.Find("lbl_9").transform.position;
                }
                if (contador == 10)
                {
                    wrong10.gameObject.SetActive(true);
                    wrong10.gameObject.transform.position = GameObject.Find("lbl_10").transform.position;
                }
                if (contador == 11)
                {
                    wrong11.gameObject.SetActive(true);
                    wrong11.gameObject.transform.position = GameObject.Find("lbl_11").transform.position;
                }
                if (contador == 12)
                {
                    wrong12.gameObject.SetActive(true);
                    wrong12.gameObject.transform.position = GameObject.Find("lbl_12").transform.position;
                }

                // Invoke finds clearErrorMsg by its name string, so renaming that method stops the
                // hint from being cleared.
                Invoke("clearErrorMsg", 10);
            }
            Debug.Log(contador);
            // At contador 12 no further round follows, so the panel shows marcador out of 12, for
            // example "9/12", and Next is not called.
            if (contador == 12)
            {
                Debug.Log("It must show the ended panel");
                panel.SetActive(true);
                final_score.SetActive(true);
                GameObject.Find("txt_final_score").GetComponent<Text>().text = marcador.ToString() + "/12";
            }
            else
            {
                // The field is emptied before the next challenge so the cursor editing restarts
                // from empty text.
                GameObject.Find("txt_phrase").GetComponent<InputField>().text = "";
                Next();
            }
            

        }
    }

    /// <summary>
    /// Runs through Invoke ten seconds after a wrong answer to remove the correct-answer hint.
    /// </summary>
    void clearErrorMsg()
    {
        sentence.gameObject.GetComponent<Text>().text = "";
    }
    public void btn_back()
    {
        SceneManager.LoadScene("basic_b_games");
    }

    /// <summary>
    /// Replays the current round by reloading challenge contador; blocked from contador 12 on, when
    /// all twelve rounds are done.
    /// </summary>
    public void btn_play()
    {
        if (json != null && contador < 12)
        {
            StartCoroutine(LoadMedia());
        }
    }

    /// <summary>
    /// Downloads and plays the clip for the stored json_audio path without reading the JSON again.
    /// </summary>
    IEnumerator play_audio()
    {
        wwwAudio = new WWW(String.Format("{0}{1}", API_URL, json_audio));
        yield return wwwAudio;

        sAudio = GetComponent<AudioSource>();
        sAudio.clip = wwwAudio.GetAudioClip(false);
        if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
        {
            sAudio.Play();
        }
    }

    public void btn_replay()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Shows the keyboard and moves the field to the horizontal centre, 175 units below the screen
    /// top; its original position is saved only on the first call.
    /// </summary>
    public void btn_show_keyboard()
    {
        teclado.SetActive(true);
        Debug.Log(txt_op_x);
        if (txt_op_x == -90000)
        {
            txt_op_x = GameObject.Find("txt_phrase").GetComponent<InputField>().transform.position.x;
            txt_op_y = GameObject.Find("txt_phrase").GetComponent<InputField>().transform.position.y;
        }
        GameObject.Find("txt_phrase").GetComponent<InputField>().transform.position = new Vector3(Screen.width / 2, Screen.height - 175, 0);
    }

    public void btn_hide_keyboard()
    {
        teclado.SetActive(false);
        // Restores the position saved by btn_show_keyboard.
        GameObject.Find("txt_phrase").GetComponent<InputField>().transform.position = new Vector3(txt_op_x, txt_op_y, 0);
    }

    /// <summary>
    /// Inserts the key at the cursor. An empty field gets the key in upper case plus the cursor;
    /// otherwise an extra underscore is appended so subs[1] always exists, e.g. key x on "AB_C"
    /// splits "AB_C_" into AB and C and gives "ABx_C", and "ABC" without a cursor gives "ABCx_".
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
            string[] subs = (GameObject.Find("txt_phrase").GetComponent<InputField>().text + "_").Split('_');
            GameObject.Find("txt_phrase").GetComponent<InputField>().text = subs[0] + tecla + "_" + subs[1];
        }
        
        
    }

    /// <summary>
    /// Moves the cursor one character left: "ABC_D" becomes "AB_CD". When the left part has one
    /// letter or none the cursor goes to the front, so "A_D" becomes "_AD". Text without an
    /// underscore is left unchanged.
    /// </summary>
    public void left_key()
    {
        string[] subs = GameObject.Find("txt_phrase").GetComponent<InputField>().text.Split('_');
        if (subs.Length < 2)
        {
            return;
        }
        Debug.Log(subs[0]);
        Debug.Log(subs[1]);
        if (subs[0].Length - 1 > 0)
        {
            string rest = subs[0].Substring(0, subs[0].Length - 1);
            string letter = subs[0].Substring(subs[0].Length - 1);
            GameObject.Find("txt_phrase").GetComponent<InputField>().text = (rest + "_" + letter + subs[1]);
        }
        else
        {
            GameObject.Find("txt_phrase").GetComponent<InputField>().text = ("_" + subs[0] + subs[1]);
        }
        
    }
    /// <summary>
    /// Removes the first occurrence of Find and inserts Replace at that index; Find must occur,
    /// since IndexOf then returns -1 and Remove throws.
    /// </summary>
    public static String ReplaceFirstOccurrence(String Source, String Find, String Replace)
    {
        int place = Source.IndexOf(Find);
        return Source.Remove(place, Find.Length).Insert(place, Replace);
    }
    /// <summary>
    /// Moves the cursor one character right: "AB_CD" becomes "ABC_D", "AB_C" becomes "ABC_", and
    /// "_CD" becomes "C_D". When nothing follows the cursor the text is rebuilt as the left part
    /// plus the cursor, so the cursor stays at the end.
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
                // letter is the first character of subs[1], so its first occurrence is index 0 and
                // rest is subs[1] without that character.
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
                string rest = subs[1].Substring(1,subs[1].Length - 1);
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
    /// Deletes the character left of the cursor, with the appended underscore guaranteeing subs[1]:
    /// "AB_C" gives "A_C", and "ABC" without a cursor gives "AB_". With the cursor at the front
    /// nothing is removed.
    /// </summary>
    public void btn_backspace()
    {
        if (withoutCursor().Length > 0)
        {
            string[] subs = (GameObject.Find("txt_phrase").GetComponent<InputField>().text + "_").Split('_');
            if (subs[0] == "")
            {
                GameObject.Find("txt_phrase").GetComponent<InputField>().text = ("_" + subs[1]);
            }
            else
            {
                GameObject.Find("txt_phrase").GetComponent<InputField>().text = (subs[0].Remove(subs[0].Length - 1, 1) + "_" + subs[1]);
            }
            
        }
    }

    /// <summary>
    /// Field text with all cursor underscores removed; btn_backspace uses its length to skip a
    /// field holding only the cursor.
    /// </summary>
    public string withoutCursor()
    {
        return GameObject.Find("txt_phrase").GetComponent<InputField>().text.Replace("_", "");
    }
}
