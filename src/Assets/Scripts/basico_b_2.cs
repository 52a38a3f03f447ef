/*
 * A Unity multiple-choice game: it downloads a set of challenges as JSON, shows each one's text
 * with three options on star labels, and stores which star holds the correct option in correcta.
 * Clicking a star starts alien_shoot, which plays the alien and star animations, compares the
 * choice with correcta, updates marcador and shows a green or red panel. It then calls LoadNext,
 * which fills in the next challenge, or shows the final score after index 19. clicked keeps a
 * second pick from starting while one is still playing out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class basico_b_2 : MonoBehaviour
{

    private string url = "https://core.learning-platform.example/games/6/ajax/";

    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

    private Text challenge;
    private JSONObject json;
    private string json_textual_challenge;

    private WWW wwwChallenge;

    /// <summary>
    /// Star number (1 to 3) of the correct option, set when each challenge loads; if several
    /// options are marked correct, the highest-numbered one wins because the checks run in order.
    /// </summary>
    private int correcta;
    /// <summary>
    /// Counts wrong picks; incremented only in alien_shoot.
    /// </summary>
    private int contadorIncorrecta;

    /// <summary>
    /// Index into challenge_set of the shown challenge, from 0 up to 19.
    /// </summary>
    private int contador;

    public GameObject score;
    private int marcador;

    public GameObject final_score;

    public AudioClip bad;
    public AudioClip nice;

    private AudioSource sAudio;

    public GameObject panel;

    public GameObject green_panel;
    public GameObject red_panel;

    /// <summary>
    /// 1 while alien_shoot is running, 0 otherwise.
    /// </summary>
    int clicked;
    

    IEnumerator Start()
    {
        panel.SetActive(false);
        green_panel.SetActive(false);
        red_panel.SetActive(false);
        
        contador = 0;
        marcador = 0;
        // Starts as "0 / 0"; the first pick switches it to the "marcador / 20" form.
        score.GetComponent<Text>().text = "0 / 0";
        
        final_score.SetActive(false);

        WWW www = new WWW(url);

        yield return www;

        if (www.error == null)
        {
            // Decodes the raw response bytes explicitly as UTF-8 before parsing.
            json = new JSONObject(Encoding.UTF8.GetString(www.bytes));

            json_textual_challenge = json["challenge_set"][0]["fields"]["textual_challenge"].str;

            GameObject.Find("txt_challenge").GetComponent<Text>().text = json_textual_challenge;

            GameObject.Find("star1_txt").GetComponent<Text>().text = json["challenge_set"][0]["option_set"][0]["fields"]["text"].str.Replace("\\u2019", "\'");
            GameObject.Find("star2_txt").GetComponent<Text>().text = json["challenge_set"][0]["option_set"][1]["fields"]["text"].str.Replace("\\u2019", "\'");
            GameObject.Find("star3_txt").GetComponent<Text>().text = json["challenge_set"][0]["option_set"][2]["fields"]["text"].str.Replace("\\u2019", "\'");

            if (json["challenge_set"][0]["option_set"][0]["fields"]["is_correct_answer"].b == true)
            {
                correcta = 1;
            }
            if(json["challenge_set"][0]["option_set"][1]["fields"]["is_correct_answer"].b == true)
            {
                correcta = 2;
            }
            if (json["challenge_set"][0]["option_set"][2]["fields"]["is_correct_answer"].b == true)
            {
                correcta = 3;
            }

            Debug.Log(correcta);

        } else {

            Debug.Log("ERROR: " + www.error);

        }

    }

    /// <summary>
    /// Each star button passes its own number, which alien_shoot compares with correcta.
    /// </summary>
    public void star1_click() {

        StartCoroutine(alien_shoot(1));

    }

    public void star2_click()
    {

        StartCoroutine(alien_shoot(2));

    }

    public void star3_click()
    {

        StartCoroutine(alien_shoot(3));

    }

    /// <summary>
    /// Exits at once if the JSON is not loaded yet or another pick is running. Otherwise it takes
    /// about three seconds: one second for the alien shot, one for the star animation and one for
    /// the result panel, and clicks during that time are ignored.
    /// </summary>
    IEnumerator alien_shoot(int tipo) {
        if (json != null && clicked == 0) {
            clicked = 1;
            GameObject.Find("alien").GetComponent<Animator>().SetTrigger("shoot");

            yield return new WaitForSeconds(1);

            GameObject.Find("alien").GetComponent<Animator>().SetTrigger("normal");

            if (tipo == 1) {
                GameObject.Find("star1").GetComponent<Animator>().Play("star1_anim");

                yield return new WaitForSeconds(1);

                GameObject.Find("star1").GetComponent<Animator>().Play("star1_idle");
            }

            if (tipo == 2) {
                GameObject.Find("star2").GetComponent<Animator>().Play("star2_anim");

                yield return new WaitForSeconds(1);

                GameObject.Find("star2").GetComponent<Animator>().Play("star2_idle");
            }

            if (tipo == 3) {
                GameObject.Find("star3").GetComponent<Animator>().Play("star3_anim");

                yield return new WaitForSeconds(1);

                GameObject.Find("star3").GetComponent<Animator>().Play("star3_idle");
            }

            Debug.Log(correcta + " - " + tipo);

            sAudio = GetComponent<AudioSource>();

            // A matching star adds one to marcador; for example, picking star 2 when correcta is 2
            // turns "3 / 20" into "4 / 20".
            if (correcta == tipo)
            {
                marcador ++;
                score.GetComponent<Text>().text = string.Format("{0} / 20", marcador.ToString());
                sAudio.clip = nice;
                if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
                {
                    sAudio.Play();
                }
                green_panel.SetActive(true);
                green_panel.GetComponent<Animator>().Play("green_panel");

                yield return new WaitForSeconds(1);

                green_panel.SetActive(false);
            } else {
                sAudio.clip = bad;
                contadorIncorrecta ++;
                // A miss redraws the score with marcador unchanged.
                score.GetComponent<Text>().text = string.Format("{0} / 20", marcador.ToString());
                if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded) {
                    sAudio.Play();
                }
                red_panel.SetActive(true);
                red_panel.GetComponent<Animator>().Play("red_panel");

                yield return new WaitForSeconds(1);

                red_panel.SetActive(false);
            }

            // Runs before clicked is cleared, so the next challenge is already shown when clicks
            // are accepted again.
            LoadNext();

            clicked = 0;
        }
    }

    void LoadNext() {
        // Advances only while contador is below 19. After the pick on challenge 19 it shows the
        // final panel with "marcador/20" instead.
        if (contador < 19) {
            contador = contador + 1;
            
            json_textual_challenge = json["challenge_set"][contador]["fields"]["textual_challenge"].str;

            GameObject.Find("txt_challenge").GetComponent<Text>().text = json_textual_challenge;

            GameObject.Find("star1_txt").GetComponent<Text>().text = json["challenge_set"][contador]["option_set"][0]["fields"]["text"].str.Replace("\\u2019", "\'");
            GameObject.Find("star2_txt").GetComponent<Text>().text = json["challenge_set"][contador]["option_set"][1]["fields"]["text"].str.Replace("\\u2019", "\'");
            GameObject.Find("star3_txt").GetComponent<Text>().text = json["challenge_set"][contador]["option_set"][2]["fields"]["text"].str.Replace("\\u2019", "\'");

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

            Debug.Log(correcta);
        } else {
            panel.SetActive(true);
            final_score.SetActive(true);
            GameObject.Find("txt_final_score").GetComponent<Text>().text = string.Format("{0}/20", marcador.ToString());

        }
    }

    public void btn_back()
    {
        SceneManager.LoadScene("basic_b_games");
    }


    public void btn_replay() {
        // Reloading the active scene runs Start again, which resets every counter and downloads
        // the challenge set anew.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

}
