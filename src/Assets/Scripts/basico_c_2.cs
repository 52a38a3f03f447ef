/*
 * Runs a three-choice quiz in which the player picks an answer by throwing a shuriken at one of
 * three dolls. Start downloads the challenges as JSON, then shows the first question and its three
 * options and records which one is correct. A doll click starts shoot_shuriken, which plays the
 * throw animations, judges the choice against correcta, updates the score and calls LoadNext to
 * fill in the next question. The fields contador, marcador, attempts, correcta and threw hold the
 * game state shared by these steps, and after the twentieth question the final score panel is
 * shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class basico_c_2 : MonoBehaviour
{
    private string url = "https://core.example/games/8/ajax/";
    private JSONObject json;
    private string json_textual_challenge;
    private string json_textual_question;
    /// <summary>
    /// 1-based number of the correct option (1 to 3) for the current question; if more than one
    /// option is flagged, the last one wins, and if none is, the previous value stays.
    /// </summary>
    private int correcta;
    private int contador;
    private int marcador;
    public GameObject score;
    public GameObject volute;
    public GameObject question;
    public GameObject shuriken;
    public GameObject final_score;
    /// <summary>
    /// Counts wrong throws on the current question: the first miss allows a retry, the second moves
    /// on.
    /// </summary>
    private int attempts;
    private AudioSource sAudio; //sonidos
    public AudioClip bad;
    public AudioClip nice;
    public GameObject panel;

    /// <summary>
    /// 1 while a throw is being animated; the click handlers ignore input until it returns to 0.
    /// </summary>
    private int threw;

    // Start is called before the first frame update
    IEnumerator Start()
    {
        panel.SetActive(false);
        attempts = 0;
        contador = 0;
        marcador = 0;
        // Shows 0 before the request; it is rewritten once the data has loaded.
        score.GetComponent<Text>().text = marcador.ToString() + " / 20";
        volute.SetActive(false);
        question.SetActive(false);
        final_score.SetActive(false);
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            json = new JSONObject(www.text);
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
            // Leaves json null, so the doll clicks stay disabled.
            yield break;
        }
        score.GetComponent<Text>().text = "0/20";
        // The challenge text can hold escape sequences as plain text; each Replace turns one such
        // sequence into its accented character before display.
        json_textual_challenge = json["challenge_set"][0]["fields"]["textual_challenge"].str.Replace("\\u00bf", "¿").Replace(@"\u00ed", "í").Replace(@"\u00e1", "á").Replace(@"\u00fa", "ú").Replace(@"\u00e9", "é").Replace(@"\u00DA", "Ú").Replace(@"\u00c9", "É").Replace(@"\u00f3", "ó").Replace(@"\u00f1", "ñ");
        // Holds the same text without the replacements.
        json_textual_question = json["challenge_set"][0]["fields"]["textual_challenge"].str;
        GameObject.Find("challenge").GetComponent<Text>().text = json_textual_challenge;

        GameObject.Find("doll_text1").GetComponent<Text>().text = json["challenge_set"][0]["option_set"][0]["fields"]["textual_option"].str;
        GameObject.Find("doll_text2").GetComponent<Text>().text = json["challenge_set"][0]["option_set"][1]["fields"]["textual_option"].str;
        GameObject.Find("doll_text3").GetComponent<Text>().text = json["challenge_set"][0]["option_set"][2]["fields"]["textual_option"].str;

        // The three checks run in order, so a later flagged option overwrites an earlier one.
        if (json["challenge_set"][0]["option_set"][0]["fields"]["is_correct_answer"].b == true) {
            correcta = 1;
        }
        if (json["challenge_set"][0]["option_set"][1]["fields"]["is_correct_answer"].b == true)
        {
            correcta = 2;
        }
        if (json["challenge_set"][0]["option_set"][2]["fields"]["is_correct_answer"].b == true)
        {
            correcta = 3;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void doll1_click()
    {
        // Both the loaded data and a finished previous throw are required before a new throw
        // starts.
        if (json != null && threw == 0)
        {
            threw = 1;
            StartCoroutine(shoot_shuriken("sh1", "doll_image1", "doll_hit", 1));
        }
    }

    public void doll2_click()
    {
        if (json != null && threw == 0)
        {
            threw = 1;
            StartCoroutine(shoot_shuriken("sh2", "doll_image2", "doll_hit2", 2));

        }
    }

    public void doll3_click()
    {
        if (json != null && threw == 0)
        {
            threw = 1;
            StartCoroutine(shoot_shuriken("sh3", "doll_image3", "doll_hit3", 3));
        }
    }

    /// <summary>
    /// sh is the shuriken animator trigger, doll_image the doll object, dh its hit animation and
    /// tipo the doll number compared with correcta; the result appears 2.3 s after the click (0.5 +
    /// 0.8 + 1 s).
    /// </summary>
    IEnumerator shoot_shuriken(string sh, string doll_image,string dh,int tipo) {
        GameObject.Find("ninja").GetComponent<Animator>().Play("ninja");
        yield return new WaitForSeconds(0.5f);
        shuriken.gameObject.SetActive(true);
        GameObject.Find("shuriken").GetComponent<Animator>().SetTrigger(sh);
        yield return new WaitForSeconds(0.8f);
        shuriken.gameObject.SetActive(false);
        GameObject.Find(doll_image).GetComponent<Animator>().Play(dh);
        yield return new WaitForSeconds(1f);
        GameObject.Find("ninja").GetComponent<Animator>().SetTrigger("idle");
        GameObject.Find(doll_image).GetComponent<Animator>().SetTrigger("idle");
        volute.SetActive(true);
        question.SetActive(true);
        sAudio = GetComponent<AudioSource>();
        
        
        if (correcta == tipo)
        {
            sAudio.clip = nice;
            // Plays only if the source is idle and the clip data is loaded; otherwise the feedback
            // stays silent.
            if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
            {
                sAudio.Play();
            }
            GameObject.Find("question").GetComponent<Text>().text = "Good job!";
            marcador += 1;
            score.GetComponent<Text>().text = $"{marcador}/20";
            LoadNext();
            // Cleared before the 1.5 s message wait, so the next throw can start while the bubble
            // is still visible.
            threw = 0;
        }
        else {
            sAudio.clip = bad;
            if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
            {
                sAudio.Play();
            }
            // attempts 0 gives "Try again!" and becomes 1; at 1 it resets to 0 and the game moves
            // on without a point.
            if (attempts < 1)
            {
                attempts += 1;
                GameObject.Find("question").GetComponent<Text>().text = "Try again!";
                threw = 0;
            }
            else {

                attempts = 0;
                GameObject.Find("question").GetComponent<Text>().text = "Next!";
                LoadNext();
                threw = 0;
            }
        }
        yield return new WaitForSeconds(1.5f);
        volute.SetActive(false);
        question.SetActive(false);
    }

    /// <summary>
    /// Advances to the next question or, after the last one, shows the final score; it resets
    /// attempts so each question starts with a retry available.
    /// </summary>
    void LoadNext()
    {
        attempts = 0;
        print("Next");
        // contador runs 0 to 19: with 18 it moves to 19 and fills in the twentieth question, and
        // at 19 the game ends.
        if (contador < 19)
        {
            contador += 1;
            // Same conversion as in Start, with a longer list of escape sequences.
            json_textual_challenge = json["challenge_set"][contador]["fields"]["textual_challenge"].str.Replace(@"\u2019","'").Replace(@"\u00bf", "¿").Replace(@"\u003f", "?").Replace(@"\u00e1", "á").Replace(@"\u00e9", "é").Replace(@"\u00ed", "í").Replace(@"\u00f3", "ó").Replace(@"\u00fa", "ú").Replace(@"\u00c1", "Á").Replace(@"\u00c9", "É").Replace(@"\u00cd", "Í").Replace(@"\u00d3", "Ó").Replace(@"\u00da", "Ú").Replace(@"\u00f1", "ñ");
            json_textual_question = json["challenge_set"][contador]["fields"]["textual_challenge"].str;
            GameObject.Find("challenge").GetComponent<Text>().text = json_textual_challenge;

            GameObject.Find("doll_text1").GetComponent<Text>().text = json["challenge_set"][contador]["option_set"][0]["fields"]["textual_option"].str;
            GameObject.Find("doll_text2").GetComponent<Text>().text = json["challenge_set"][contador]["option_set"][1]["fields"]["textual_option"].str;
            GameObject.Find("doll_text3").GetComponent<Text>().text = json["challenge_set"][contador]["option_set"][2]["fields"]["textual_option"].str;

            if (json["challenge_set"][contador]["option_set"][0]["fields"]["is_correct_answer"].b == true)
            {
                correcta = 1;
            }
            if (json["challenge_set"][contador]["option_set"][1]["fields"]["is_correct_answer"].b == true)
            {
                correcta = 2;

            }
            if (json["challenge_set"][contador]["option_set"][2]["fields"]["is_correct_answer"].b == true)
            {
                correcta = 3;
            }
        }
        else {
            
            Debug.Log("Fin del juego");
            // The panel is hidden and the final score shown in its place with the points out of
            // 20.
            panel.SetActive(false);
            final_score.SetActive(true);
            GameObject.Find("txt_final_score").GetComponent<Text>().text = $"{marcador}/20";
        }
    }

    public void btn_back()
    {
        SceneManager.LoadScene("basic_c_games");
    }

    public void btn_replay()
    {
        // Reloading the active scene creates a fresh instance, which restarts every counter
        // through Start.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
