/*
 * Runs a twenty-round drag-and-drop quiz: it downloads a challenge set and shows each challenge's
 * text, with its four options on the food labels. It then grades the option whose object the
 * player drops near the character found as gordito. pointerDown and pointerUp bracket a drag that
 * Update applies each frame. pointerUp snaps the object back and starts Check_food, which plays
 * feedback sounds and animator triggers, counts the score and calls LoadNext until the twentieth
 * answer shows the final score. correcta holds the 1-based number of the correct option, and
 * contador holds the 0-based index of the current challenge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class basic_a_4 : MonoBehaviour
{

    public GameObject txt_burger, txt_hotdog, txt_pizza, txt_sandwich;
    Text challenge;
    JSONObject json;

    string json_textual_challenge;
    WWW wwwChallenge;

    GameObject gordito;

    public GameObject final_score;

    int correcta;
    int contador;

    Vector3 burger_p;
    Vector3 hotdog_p;
    Vector3 pizza_p;
    Vector3 sandwich_p;

    Vector3 screenPoint;
    Vector3 offset;

    /// <summary>
    /// Option number parsed from the released object's name; it is 0 if parsing fails.
    /// </summary>
    int tipo;
    bool mouseDown;

    GameObject dragged;
    Vector2 original_pos;

    string url = "https://learning.example/games/4/ajax/";
    public GameObject score;
    int marcador;

    AudioSource sAudio;
    public AudioClip bad;
    public AudioClip nice;

    public GameObject panel;


    IEnumerator Start()
    {
        
        panel.SetActive(false);
        GameObject.Find("txt_final_score").GetComponent<Text>().text = string.Format("{0}/20", marcador.ToString());
        final_score.SetActive(false);
        marcador = 0; 
        contador = 0;
        gordito = GameObject.Find("gordito");

        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {

            json = new JSONObject(www.text);
            json_textual_challenge = json["challenge_set"][0]["fields"]["textual_challenge"].str;

            GameObject.Find("txt_challenge").GetComponent<Text>().text = json_textual_challenge;

            GameObject.Find("txt_burger").GetComponent<Text>().text =
                json["challenge_set"][0]["option_set"][0]["fields"]["textual_option"].str;

            GameObject.Find("txt_hotdog").GetComponent<Text>().text =
                json["challenge_set"][0]["option_set"][1]["fields"]["textual_option"].str;


            GameObject.Find("txt_pizza").GetComponent<Text>().text =
                json["challenge_set"][0]["option_set"][2]["fields"]["textual_option"].str;


            GameObject.Find("txt_sandwich").GetComponent<Text>().text =
                json["challenge_set"][0]["option_set"][3]["fields"]["textual_option"].str;

            // The options are checked in order 1 to 4, so if several are flagged correct the last
            // one wins. If none is flagged, correcta keeps its earlier value, which is 0 at the
            // start.
            if (json["challenge_set"][0]["option_set"][0]["fields"]["is_correct_answer"].b == true)
            {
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

            if (json["challenge_set"][0]["option_set"][3]["fields"]["is_correct_answer"].b == true)
            {
                correcta = 4;
            }

            Debug.Log(correcta);

        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }

    private void Update()
    {
        // Copies the mouse's screen position every frame while held, so Check_food's drop test
        // also works in screen pixels.
        if (mouseDown)
        {
            dragged.transform.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }

    }


    /// <summary>
    /// Ignored before the set loads and after 20 answers. The panel is raised during grading and
    /// lowered either by LoadNext or when the drop misses the zone.
    /// </summary>
    IEnumerator Check_food(Vector3 dis,int tipo)
    {

        if (json != null && contador < 20)
        {

            panel.SetActive(true);

            Debug.Log(correcta + " - " + tipo);
            sAudio = GetComponent<AudioSource>();

            // The drop zone is at most 400 pixels up from the bottom and within 200 pixels of the
            // horizontal centre; on a 1280-wide screen, x must be 440 to 840. A drop outside only
            // lowers the panel, and the round is not counted.
            if (dis.y <= 400 && dis.x >= (Screen.width / 2 - 200) && dis.x <= (Screen.width / 2 + 200))
            {

                GameObject.Find("gordito").GetComponent<Animator>().SetTrigger("come");
                // The waits let each animation play before the next trigger. They also delay
                // LoadNext by 1.5 seconds after a right answer or 2 seconds after a wrong one.
                yield return new WaitForSeconds(1);

                if (correcta == tipo)
                {
                    sAudio.clip = nice;
                    if (!sAudio.isPlaying)
                    {
                        if (sAudio.clip.loadState == AudioDataLoadState.Loaded)
                        {
                            sAudio.Play();
                        }

                    }

                    GameObject.Find("gordito").GetComponent<Animator>().SetTrigger("bien");
                    yield return new WaitForSeconds(0.5f);
                    GameObject.Find("gordito").GetComponent<Animator>().SetTrigger("pide");
                    marcador++;
                }
                else
                {
                    sAudio.clip = bad;
                    if (!sAudio.isPlaying)
                    {
                        if (sAudio.clip.loadState == AudioDataLoadState.Loaded)
                        {
                            sAudio.Play();
                        }
                    }

                    GameObject.Find("gordito").GetComponent<Animator>().SetTrigger("mal");
                    yield return new WaitForSeconds(1);

                    GameObject.Find("gordito").GetComponent<Animator>().SetTrigger("pide");
                }


                // contador 19 is the twentieth challenge, so the final score is shown instead of
                // loading another. The running score shows correct answers over answered rounds,
                // e.g. 3 / 5 after the fifth counted drop.
                if (contador == 19)
                {
                    panel.SetActive(true);
                    final_score.SetActive(true);
                    GameObject.Find("txt_final_score").GetComponent<Text>().text = string.Format("{0}/20", marcador.ToString());
                    score.GetComponent<Text>().text = string.Format("{0} / {1}", marcador, contador + 1);

                }else
                {
                    score.GetComponent<Text>().text = string.Format("{0} / {1}", marcador, contador + 1);
                    LoadNext();
                }

            }
            else
            {
                panel.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Advances contador first, then fills the labels and correcta exactly as Start does for
    /// challenge 0. correcta is not reset, so a challenge with no flagged option keeps the previous
    /// answer.
    /// </summary>
    void LoadNext(){

        print("Next"); 
        contador++;
        json_textual_challenge = json["challenge_set"][contador]["fields"]["textual_challenge"].str;

        GameObject.Find("txt_challenge").GetComponent<Text>().text = json_textual_challenge;

        GameObject.Find("txt_burger").GetComponent<Text>().text =
            json["challenge_set"][contador]["option_set"][0]["fields"]["textual_option"].str;

        GameObject.Find("txt_hotdog").GetComponent<Text>().text =
            json["challenge_set"][contador]["option_set"][1]["fields"]["textual_option"].str;


        GameObject.Find("txt_pizza").GetComponent<Text>().text =
            json["challenge_set"][contador]["option_set"][2]["fields"]["textual_option"].str;


        GameObject.Find("txt_sandwich").GetComponent<Text>().text =
            json["challenge_set"][contador]["option_set"][3]["fields"]["textual_option"].str;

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

        if (json["challenge_set"][contador]["option_set"][3]["fields"]["is_correct_answer"].b == true)
        {
            correcta = 4;
        }

        Debug.Log(correcta);

        panel.SetActive(false);

    }

    public void pointerDown(GameObject go)
    {
        mouseDown = true;
        original_pos = go.transform.position;
        dragged = go;
    }


    /// <summary>
    /// Reads the option number from the single character at index 10 of the object's name. Names
    /// therefore need at least 11 characters or Substring throws, and a non-digit leaves tipo 0.
    /// The drop position is passed by value before the object snaps back to where pointerDown found
    /// it.
    /// </summary>
    public void pointerUp(GameObject go)
    {
        int.TryParse(go.name.Substring(10,1),out tipo);
        mouseDown = false;
        StartCoroutine(Check_food(go.transform.position,tipo));
        go.transform.position = original_pos;
    }

    public void btn_replay()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void btn_back()
    {
        SceneManager.LoadScene("basic_a_games");
    }

}
