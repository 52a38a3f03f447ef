/*
 * Runs a drag-and-drop quiz with eight options per challenge, where the player drops one option
 * onto a target area to answer. Start downloads the challenges as JSON, shows the first challenge
 * text and its eight options, and records the 1-based numbers of every correct option in
 * correctas. pointerDown, Update and pointerUp carry out the drag, and pointerUp judges the
 * dropped option and starts avanza. avanza moves four platforms one step through a cycle of four
 * positions, writes the next challenge on the active platform, plays the character's jump and
 * refreshes the options; a wrong answer shows the score panel, and reaching the eighth step plays
 * the winning sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class basico_c_4 : MonoBehaviour
{
    private string url = "https://core.example/games/9/ajax/";
    private JSONObject json;
    private string json_textual_challenge;
    private int correcta;
    private int contador;
    private int marcador;
    public GameObject score;
    public GameObject final_img;
    public GameObject final_character;
    public GameObject character;
    public GameObject final_score;
    /// <summary>
    /// Platform position in the cycle 1, 2, 3, 4, 1; it starts at 0, so the first avanza moves it
    /// to 1.
    /// </summary>
    private int momento;
    private float dist;
    private Vector3 v3Offset;

    private Plane plane;

    private bool ObjectMouseDown;
    public GameObject panel;
    /// <summary>
    /// Every option number (1 to 8) flagged as correct for the current challenge, so a challenge
    /// can accept more than one answer.
    /// </summary>
    List<int> correctas = new List<int>();
    Vector2 temp = new Vector2(0f, 1f);
    // Start is called before the first frame update


    private bool mouseDown;
    /// <summary>
    /// The option being dragged and the screen position it returns to when released.
    /// </summary>
    private GameObject dragged;
    private Vector2 original_pos;
    private int tipo;
    private bool fall;
    private AudioSource sAudio; //sonidos
    public AudioClip bad;
    public AudioClip nice;

    IEnumerator Start()
    {

        panel.SetActive(false);
        contador = 0;
        marcador = 0;
        score.GetComponent<Text>().text = "0 / 8";
        final_img.SetActive(false);
        final_character.SetActive(false);
        // Alpha 0 makes the final image start transparent, so FadeImage can fade it in from
        // nothing.
        final_img.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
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
            // json stays null, and pointerUp then never judges a drop.
            yield break;
        }

        score.GetComponent<Text>().text = "0 / 8";
        // The challenge text can hold escape sequences as plain text; each Replace swaps one for
        // its character before display.
        json_textual_challenge = json["challenge_set"][0]["fields"]["textual_challenge"].str.Replace(@"\u2019", "'").Replace("\\u00bf", "¿").Replace(@"\u00e1", "á").Replace(@"\u00e9", "é").Replace(@"\u00ed", "í").Replace(@"\u00f3", "ó").Replace(@"\u00fa", "ú").Replace(@"\u00da", "Ú").Replace(@"\u00c9", "É").Replace(@"\u00f1", "ñ");
        // ti_2_text is the slot used by position 4, so the first challenge sits where avanza's
        // cycle wraps round to position 1.
        GameObject.Find("ti_2_text").GetComponent<Text>().text = json_textual_challenge;

        GameObject.Find("txt1").GetComponent<Text>().text = json["challenge_set"][0]["option_set"][0]["fields"]["textual_option"].str;
        GameObject.Find("txt2").GetComponent<Text>().text = json["challenge_set"][0]["option_set"][1]["fields"]["textual_option"].str;
        GameObject.Find("txt3").GetComponent<Text>().text = json["challenge_set"][0]["option_set"][2]["fields"]["textual_option"].str;
        GameObject.Find("txt4").GetComponent<Text>().text = json["challenge_set"][0]["option_set"][3]["fields"]["textual_option"].str;
        GameObject.Find("txt5").GetComponent<Text>().text = json["challenge_set"][0]["option_set"][4]["fields"]["textual_option"].str;
        GameObject.Find("txt6").GetComponent<Text>().text = json["challenge_set"][0]["option_set"][5]["fields"]["textual_option"].str;
        GameObject.Find("txt7").GetComponent<Text>().text = json["challenge_set"][0]["option_set"][6]["fields"]["textual_option"].str;
        GameObject.Find("txt8").GetComponent<Text>().text = json["challenge_set"][0]["option_set"][7]["fields"]["textual_option"].str;
        // The list starts empty here, so only the flagged options of challenge 0 are added.
        if (json["challenge_set"][0]["option_set"][0]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(1);
        }
        if (json["challenge_set"][0]["option_set"][1]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(2);
        }
        if (json["challenge_set"][0]["option_set"][2]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(3);
        }
        if (json["challenge_set"][0]["option_set"][3]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(4);
        }
        if (json["challenge_set"][0]["option_set"][4]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(5);
        }
        if (json["challenge_set"][0]["option_set"][5]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(6);
        }
        if (json["challenge_set"][0]["option_set"][6]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(7);
        }
        if (json["challenge_set"][0]["option_set"][7]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(8);
        }
    }


    /// <summary>
    /// While a drag is active the dragged object follows the mouse in screen coordinates, which
    /// pointerUp then checks against the drop area.
    /// </summary>
    void Update()
    {
        if (mouseDown)
        {
            dragged.transform.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
    }

    /// <summary>
    /// state is "nice" after a correct drop and anything else after a wrong one; contador, momento
    /// and the displayed texts all change on every call, right or wrong.
    /// </summary>
    IEnumerator avanza(string state) {
        // Example: from 4 it goes back to 1, otherwise it adds one, so the platforms cycle through
        // four positions.
        if (momento < 4)
        {
            momento += 1;
        }
        else
        {
            momento = 1;
        }
        // Raised before reading, so the text and options below belong to the next challenge.
        contador += 1;

        json_textual_challenge = json["challenge_set"][contador]["fields"]["textual_challenge"].str.Replace(@"\u2019", "'").Replace(@"\u00bf", "¿").Replace(@"\u003f", "?").Replace(@"\u00e1", "á").Replace(@"\u00e9", "é").Replace(@"\u00ed", "í").Replace(@"\u00f3", "ó").Replace(@"\u00fa", "ú").Replace(@"\u00c1", "Á").Replace(@"\u00c9", "É").Replace(@"\u00cd", "Í").Replace(@"\u00d3", "Ó").Replace(@"\u00da", "Ú").Replace(@"\u00f1", "ñ");
        


        // At each position the challenge text goes on one platform, the other three show "???",
        // and all four animators get the trigger for that position.
        if (momento == 1)
        {
            GameObject.Find("td_1_text").GetComponent<Text>().text = json_textual_challenge;
            GameObject.Find("ti_2_text").GetComponent<Text>().text = "???";
            GameObject.Find("ti_1_text").GetComponent<Text>().text = "???";
            GameObject.Find("td_2_text").GetComponent<Text>().text = "???";
            GameObject.Find("ti_1").GetComponent<Animator>().SetTrigger("to_m1");
            GameObject.Find("ti_2").GetComponent<Animator>().SetTrigger("to_m1");
            GameObject.Find("td_1").GetComponent<Animator>().SetTrigger("to_m1");
            GameObject.Find("td_2").GetComponent<Animator>().SetTrigger("to_m1");

            if (state == "nice")
            {
             
                // Only this branch uses a trigger for the jump; the other positions play the state
                // directly.
                GameObject.Find("character").GetComponent<Animator>().SetTrigger("jump_forward");
            }
            else {
                // A wrong answer plays the failed jump, waits 1 s and shows the score panel, and
                // the coroutine then goes on with the turn and the next challenge's texts.
                GameObject.Find("character").GetComponent<Animator>().Play("jump_forward_wrong");
                yield return new WaitForSeconds(1f);
                final_score.SetActive(true);
                panel.SetActive(true);
                GameObject.Find("txt_final_score").GetComponent<Text>().text = $"{marcador}/8";
            }

            yield return new WaitForSeconds(1f);
            // Positions 1 and 3 jump forward and end with "turn"; positions 2 and 4 jump backward
            // and end with "turn_again".
            GameObject.Find("character").GetComponent<Animator>().SetTrigger("turn");


        }
        if (momento == 2)
        {


            GameObject.Find("ti_1_text").GetComponent<Text>().text = json_textual_challenge;
            GameObject.Find("td_1_text").GetComponent<Text>().text = "???";
            GameObject.Find("ti_2_text").GetComponent<Text>().text = "???";
            GameObject.Find("td_2_text").GetComponent<Text>().text = "???";
            GameObject.Find("ti_1").GetComponent<Animator>().SetTrigger("to_m2");
            GameObject.Find("ti_2").GetComponent<Animator>().SetTrigger("to_m2");
            GameObject.Find("td_1").GetComponent<Animator>().SetTrigger("to_m2");
            GameObject.Find("td_2").GetComponent<Animator>().SetTrigger("to_m2");
           
            Debug.Log("State-> " + state);
            if (state == "nice")
            {
                GameObject.Find("character").GetComponent<Animator>().Play("jump_backward");
            }
            else
            {
                GameObject.Find("character").GetComponent<Animator>().Play("jump_backward_wrong");
                yield return new WaitForSeconds(1f);
                final_score.SetActive(true);
                panel.SetActive(true);
                GameObject.Find("txt_final_score").GetComponent<Text>().text = $"{marcador}/8";
            }

            yield return new WaitForSeconds(1f);
            GameObject.Find("character").GetComponent<Animator>().SetTrigger("turn_again");

        }
        if (momento == 3)
        {


            GameObject.Find("td_2_text").GetComponent<Text>().text = json_textual_challenge;
            GameObject.Find("td_1_text").GetComponent<Text>().text = "???";
            GameObject.Find("ti_2_text").GetComponent<Text>().text = "???";
            GameObject.Find("ti_1_text").GetComponent<Text>().text = "???";
            GameObject.Find("ti_1").GetComponent<Animator>().SetTrigger("to_m3");
            GameObject.Find("ti_2").GetComponent<Animator>().SetTrigger("to_m3");
            GameObject.Find("td_1").GetComponent<Animator>().SetTrigger("to_m3");
            GameObject.Find("td_2").GetComponent<Animator>().SetTrigger("to_m3");

            if (state == "nice")
            {
                GameObject.Find("character").GetComponent<Animator>().Play("jump_forward");
            }
            else
            {
                GameObject.Find("character").GetComponent<Animator>().Play("jump_forward_wrong");
                yield return new WaitForSeconds(1f);
                final_score.SetActive(true);
                panel.SetActive(true);
                GameObject.Find("txt_final_score").GetComponent<Text>().text = $"{marcador}/8";
            }

            yield return new WaitForSeconds(1f);
            GameObject.Find("character").GetComponent<Animator>().SetTrigger("turn");

        }
        if (momento == 4)
        {


            GameObject.Find("ti_2_text").GetComponent<Text>().text = json_textual_challenge;
            GameObject.Find("td_1_text").GetComponent<Text>().text = "???";
            GameObject.Find("ti_1_text").GetComponent<Text>().text = "???";
            GameObject.Find("td_2_text").GetComponent<Text>().text = "???";
            GameObject.Find("ti_1").GetComponent<Animator>().SetTrigger("to_m4");
            GameObject.Find("ti_2").GetComponent<Animator>().SetTrigger("to_m4");
            GameObject.Find("td_1").GetComponent<Animator>().SetTrigger("to_m4");
            GameObject.Find("td_2").GetComponent<Animator>().SetTrigger("to_m4");

            if (state == "nice")
            {
                GameObject.Find("character").GetComponent<Animator>().Play("jump_backward");
            }
            else
            {
                GameObject.Find("character").GetComponent<Animator>().Play("jump_backward_wrong");
                yield return new WaitForSeconds(1f);
                final_score.SetActive(true);
                panel.SetActive(true);
                GameObject.Find("txt_final_score").GetComponent<Text>().text = $"{marcador}/8";
            }

            yield return new WaitForSeconds(1f);
            GameObject.Find("character").GetComponent<Animator>().SetTrigger("turn_again");

        }


        // The eight option texts map in order to txt1 to txt8, which matches the number pointerUp
        // reads from the dragged object's name.
        GameObject.Find("txt1").GetComponent<Text>().text = json["challenge_set"][contador]["option_set"][0]["fields"]["textual_option"].str;
        GameObject.Find("txt2").GetComponent<Text>().text = json["challenge_set"][contador]["option_set"][1]["fields"]["textual_option"].str;
        GameObject.Find("txt3").GetComponent<Text>().text = json["challenge_set"][contador]["option_set"][2]["fields"]["textual_option"].str;
        GameObject.Find("txt4").GetComponent<Text>().text = json["challenge_set"][contador]["option_set"][3]["fields"]["textual_option"].str;
        GameObject.Find("txt5").GetComponent<Text>().text = json["challenge_set"][contador]["option_set"][4]["fields"]["textual_option"].str;
        GameObject.Find("txt6").GetComponent<Text>().text = json["challenge_set"][contador]["option_set"][5]["fields"]["textual_option"].str;
        GameObject.Find("txt7").GetComponent<Text>().text = json["challenge_set"][contador]["option_set"][6]["fields"]["textual_option"].str;
        GameObject.Find("txt8").GetComponent<Text>().text = json["challenge_set"][contador]["option_set"][7]["fields"]["textual_option"].str;
        // Emptied first so the previous challenge's answers cannot count for this one.
        correctas.Clear();
        if (json["challenge_set"][contador]["option_set"][0]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(1);
        }
        if (json["challenge_set"][contador]["option_set"][1]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(2);
        }
        if (json["challenge_set"][contador]["option_set"][2]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(3);
        }
        if (json["challenge_set"][contador]["option_set"][3]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(4);
        }
        if (json["challenge_set"][contador]["option_set"][4]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(5);
        }
        if (json["challenge_set"][contador]["option_set"][5]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(6);
        }
        if (json["challenge_set"][contador]["option_set"][6]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(7);
        }
        if (json["challenge_set"][contador]["option_set"][7]["fields"]["is_correct_answer"].b == true)
        {
            correctas.Add(8);
        }
        Debug.Log(contador);
        // Checked after the texts for index contador are filled in, so the eighth step also reads
        // challenge_set[8] before the winning sequence starts.
        if (contador >= 8)
        {
            Debug.Log("Terminamos");
            // Once deactivated, the character can no longer be found by GameObject.Find.
            GameObject.Find("character").SetActive(false);
            final_img.SetActive(true);
            final_character.SetActive(true);
            // Started as its own coroutine, so the fade-in runs alongside the waits below.
            StartCoroutine(FadeImage(false));
            yield return new WaitForSeconds(0.5f);
            GameObject.Find("winner").GetComponent<Animator>().Play("winner_character");
            yield return new WaitForSeconds(2f);
            // The score shows after 2.5 s, once the fade has had time to finish.
            final_score.SetActive(true);
            GameObject.Find("txt_final_score").GetComponent<Text>().text = $"{marcador}/8";
            
        }
    }

    /// <summary>
    /// Wired to each option's pointer-down event with the option itself as argument.
    /// </summary>
    public void pointerDown(GameObject go) {
        mouseDown = true;
        original_pos = go.transform.position;
        dragged = go;
    }
    public void pointerUp(GameObject go)
    {
        // A drop counts only when the data has loaded and the object lies in the area with y at
        // most 300 and x at least 200 pixels; any other release just snaps it back.
        if (json != null && dragged.transform.position.y <= 300 && dragged.transform.position.x >= 200)
        {

            // The sixth character of the object's name is the option number, so names need at
            // least six characters; if it is not a digit tipo becomes 0, which never appears in
            // correctas and counts as wrong.
            int.TryParse(go.name.Substring(5, 1), out tipo);
            Debug.Log(tipo + "=" + correcta);
            sAudio = GetComponent<AudioSource>();
            // Example: a name whose sixth character is '3' gives tipo 3, which is correct if
            // option_set[2] was flagged.
            if (correctas.Contains(tipo))
            {
                sAudio.clip = nice;
                if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
                {
                    sAudio.Play();
                }
                marcador += 1;
                score.GetComponent<Text>().text = $"{marcador} / 8";
                StartCoroutine(avanza("nice"));

            } else {
                sAudio.clip = bad;
                if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
                {
                    sAudio.Play();
                }
                Debug.Log("Mal!!!");
                StartCoroutine(avanza("bad"));

            }
        }
        mouseDown = false;

        // Runs whether or not the drop counted, so every option goes back to its slot.
        go.transform.position = original_pos;
    }

    public void btn_back()
    {
        SceneManager.LoadScene("basic_c_games");
    }

    /// <summary>
    /// true fades alpha from 1 down to 0, false from 0 up to 1, in steps of Time.deltaTime, which
    /// takes about one second; the last step is the last value not past the limit, so alpha can end
    /// just short of it.
    /// </summary>
    IEnumerator FadeImage(bool fadeAway)
    {
        // fade from opaque to transparent
        if (fadeAway)
        {
            // loop over 1 second backwards
            for (float i = 1; i >= 0; i -= Time.deltaTime)
            {
                // set color with i as alpha
                final_img.GetComponent<Image>().color = new Color(1f, 1f, 1f, i);
                yield return null;
            }
        }
        // fade from transparent to opaque
        else
        {
            // loop over 1 second
            for (float i = 0; i <= 1; i += Time.deltaTime)
            {
                // set color with i as alpha
                final_img.GetComponent<Image>().color = new Color(1f, 1f, 1f, i);
                // Waits one frame before the next step, so the change is spread over frames
                // instead of happening at once.
                yield return null;
            }
        }
    }

    /// <summary>
    /// Reloading the active scene creates a fresh instance, which resets the score, the index and
    /// the platform cycle through Start.
    /// </summary>
    public void btn_replay()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
