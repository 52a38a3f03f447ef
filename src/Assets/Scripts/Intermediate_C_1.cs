/*
 * Runs a 30-second matching game. PutValues downloads six sentence pairs, writes each challenge to
 * Text0..Text5 and each answer to an English slot shuffled by generatePositions, and the player
 * picks one item per side through setA and setB. Once both sides are picked, the displayed texts
 * are checked against the stored pairs. A match hides both items and runs solution; a mismatch
 * runs solutionBad, which shows the wrong animation and returns both picks to base scale. Update
 * counts totalTime down and UpdateLevelTimer shows it, opening the score panel at zero; solution
 * opens the panel early once all six are matched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Intermediate_C_1 : MonoBehaviour
{
    string API_URL = "https://core.learning.example/plat-media/";
    string url = "https://core.learning.example/games/16/ajax/";

    /// <summary>
    /// Seconds remaining, decremented every frame; solution sets it to 0 on completion.
    /// </summary>
    private float totalTime = 30;

    private JSONObject json;
    /// <summary>
    /// Row i holds the challenge text and its answer text.
    /// </summary>
    private string[,] sentences = new string[6, 2];
    private List<int> english = new List<int>();
    /// <summary>
    /// After generatePositions this is a shuffle of 0..5, where spanish[i] is the English slot that
    /// shows answer i.
    /// </summary>
    private List<int> spanish = new List<int>();

    private bool flag;
    private bool flag2;
    System.Random rnd = new System.Random();

    public GameObject correct, wrong;
    public GameObject time, score;


    private int seconds, minutes, baseTime, spanishIndex, englishIndex;

    private GameObject panel;
    private int marcador;

    private bool spanishPicked, englishPicked;

    public float min, sec;


    /// <summary>
    /// GameObject.Find only finds active objects, so the panel is found here before Start hides it.
    /// </summary>
    void Awake()
    {
        panel = GameObject.Find("panel");
    }

    // Use this for initialization
    void Start()
    {

        panel.SetActive(false);
        consumeJson();

    }

    // Update is called once per frame
    void Update()
    {
        // Keeps counting below zero. Each frame UpdateLevelTimer then reopens the panel and
        // rewrites the time as "00:00".
        totalTime -= Time.deltaTime;
        UpdateLevelTimer(totalTime);
    }

    public void UpdateLevelTimer(float totalSeconds)
    {
        // For example, 75.6 s gives 1 minute and round(15.6) = 16 seconds, shown as "01:16".
        // Rounding 119.6 gives 60 seconds, which carries over to "02:00".
        int minutes = Mathf.FloorToInt(totalSeconds / 60f);
        int seconds = Mathf.RoundToInt(totalSeconds % 60f);

        if (seconds == 60)
        {
            seconds = 0;
            minutes += 1;
        }

        time.GetComponent<Text>().text = minutes.ToString("00") + ":" + seconds.ToString("00");

        // Checks the field rather than the parameter. Negative times would format oddly, so the
        // display is overwritten with "00:00".
        if (totalTime <= 0)
        {
            panel.SetActive(true);
            score.GetComponent<Text>().text = marcador + "/6";

            time.GetComponent<Text>().text = "00:00";
        }
    }

    //Start
    private void consumeJson()
    {
        StartCoroutine(PutValues());

    }

    //Start
    IEnumerator PutValues()
    {
        WWW www = new WWW(url);

        yield return www;

        if (www.error == null)
        {
            // Positions must exist before the loop, because it indexes spanish[i].
            generatePositions();
            json = new JSONObject(www.text);
            for (int i = 0; i < 6; i++)
            {

                sentences[i, 0] = json["challenge_set"][i]["fields"]["textual_challenge"].str;
                sentences[i, 1] = json["challenge_set"][i]["fields"]["textual_answer"].str;
                GameObject.Find("Text" + i).GetComponent<Text>().text = sentences[i, 0];

                // Answer i is placed in slot spanish[i]; for example, spanish = [3,0,5,1,4,2] puts
                // answer 0 in English3.
                GameObject.Find("English" + spanish[i]).GetComponent<Text>().text = sentences[i, 1];
                english.Add(i);

            }
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }

    public void btn_back_intermediate_c_menu()
    {
        SceneManager.LoadScene("intermediate_menu_c");
    }

    public void reload()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Builds a permutation by drawing from 0..5 until an unused number appears. It must run on an
    /// empty list: with all six already present, the while loop would never end.
    /// </summary>
    public void generatePositions()
    {
        for (int i = 0; i < 6; i++)
        {
            flag2 = false;
            while (!flag2)
            {
                int rndNumber = rnd.Next(0, 6);
                if (!spanish.Contains(rndNumber))
                {
                    spanish.Add(rndNumber);
                    flag2 = true;
                }
            }

        }
    }

    IEnumerator solution()
    {

        // The score is counted immediately, before the animation delay.
        marcador += 1;

        correct.gameObject.SetActive(true);
        correct.GetComponent<Animator>().Play("correct");

        yield return new WaitForSeconds(1.0f);
        correct.gameObject.SetActive(false);

        // All six matched ends the game early. Zeroing totalTime also keeps the panel shown on
        // later frames.
        if (marcador == 6)
        {
            totalTime = 0;
            panel.SetActive(true);
            score.GetComponent<Text>().text = marcador + "/6";
            time.GetComponent<Text>().text = "00:00";
        }
    }

    IEnumerator solutionBad()
    {

        wrong.gameObject.SetActive(true);
        wrong.GetComponent<Animator>().Play("bad");
        // Looks up the lowercase-named selectable items before the delay; the capitalized objects
        // are their labels.
        GameObject spanish = GameObject.Find("spanish" + spanishIndex);
        GameObject english = GameObject.Find("english" + englishIndex);

        yield return new WaitForSeconds(1.0f);
        wrong.gameObject.SetActive(false);

        // Restores the two picks from the 1.1 highlight to their base scales, which differ in
        // width between the sides.
        spanish.transform.localScale = new Vector3(0.9625f, 0.86251f, 1.0f);


        english.transform.localScale = new Vector3(0.925f, 0.86251f, 1.0f);

    }

    /// <summary>
    /// `n` is the left item's index. A second left pick is ignored until the pair is checked, and
    /// whichever of setA or setB completes the pair runs the check.
    /// </summary>
    public void setA(int n)
    {
        if (json != null && !spanishPicked)
        {
            spanishIndex = n;
            spanishPicked = true;

            GameObject spanish = GameObject.Find("spanish" + spanishIndex);
            spanish.transform.localScale = new Vector3(1.1f, 1.1f, 1.0f);
        }

        if (spanishPicked && englishPicked)
        {
            // Clearing both flags first makes the next click start a new pair.
            spanishPicked = false;
            englishPicked = false;

            string txt_spanish = GameObject.Find("Text" + spanishIndex).GetComponent<Text>().text;

            string txt_english = GameObject.Find("English" + englishIndex).GetComponent<Text>().text;



            // Compares the displayed texts rather than indices because the answer slots are
            // shuffled. A mismatch is reported only at i == 5, after every row has failed.
            for (int i = 0; i < 6; i++)
            {

                if (sentences[i, 0].Equals(txt_spanish) && sentences[i, 1].Equals(txt_english))
                {
                    GameObject.Find("spanish" + spanishIndex).SetActive(false);
                    GameObject.Find("Text" + spanishIndex).SetActive(false);
                    GameObject.Find("English" + englishIndex).SetActive(false);
                    GameObject.Find("english" + englishIndex).SetActive(false);

                    StartCoroutine(solution());
                    break;
                }
                else if (i == 5)
                {
                    StartCoroutine(solutionBad());
                }
            }
        }

    }

    /// <summary>
    /// Mirrors setA for the right-hand side, with `n` naming the English item.
    /// </summary>
    public void setB(int n)
    {
        if (json != null && !englishPicked)
        {

            englishIndex = n;

            englishPicked = true;

            GameObject english = GameObject.Find("english" + englishIndex);
            english.transform.localScale = new Vector3(1.1f, 1.1f, 1.0f);
        }

        if (spanishPicked && englishPicked)
        {
            spanishPicked = false;
            englishPicked = false;

            string txt_spanish = GameObject.Find("Text" + spanishIndex).GetComponent<Text>().text;

            string txt_english = GameObject.Find("English" + englishIndex).GetComponent<Text>().text;



            for (int i = 0; i < 6; i++)
            {
                if (sentences[i, 0].Equals(txt_spanish) && sentences[i, 1].Equals(txt_english))
                {

                    GameObject.Find("spanish" + spanishIndex).SetActive(false);
                    GameObject.Find("Text" + spanishIndex).SetActive(false);
                    GameObject.Find("English" + englishIndex).SetActive(false);
                    GameObject.Find("english" + englishIndex).SetActive(false);
                    StartCoroutine(solution());

                    break;
                }
                else if (i == 5)
                {
                    StartCoroutine(solutionBad());
                }
            }
        }

    }
}
