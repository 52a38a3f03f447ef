/*
 * Runs a twenty-round typed-answer quiz. Start downloads the challenge JSON and shows challenge
 * 0's image, and the expected answer is the textual_option of that challenge's first option.
 * btn_submit_click starts checkAnswer, which plays feedback, animates a correct or wrong overlay
 * for one second, updates the score, and advances through Next on a right answer or after a third
 * wrong one. Next loads the following challenge through LoadMedia, or after index 19 shows the
 * final score out of 20.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SimpleJSON;
using UnityEngine.SceneManagement;
public class basico_c_1 : MonoBehaviour {
    private string API_URL = "https://core.learning.example/platform-media/";
    private string url = "https://core.learning.example/games/2/ajax/";
    private string json_image;
    private string json_answer;
    private Texture2D card_img;
    private int contador;

    private AudioSource sAudio;
    public AudioClip bad;
    public AudioClip nice;

    private JSONObject json;
    private WWW wwwImage;
    private string txt_verb;
    public RawImage img;
    public GameObject correct;
    public GameObject wrong;
    private int marcador;
    public GameObject score;
    public GameObject teclado;
    public GameObject final_score;
    /// <summary>
    /// attempts counts wrong tries on the current challenge and is reset by Next; clicked is 1
    /// while checkAnswer runs, blocking a second submission.
    /// </summary>
    private int attempts;
    private int clicked;
    /// <summary>
    /// Resting positions of the input field and its background, saved when the keyboard opens and
    /// restored when it closes.
    /// </summary>
    private float txt_op_x;
    private float txt_op_y;
    private float bg_op_x;
    private float bg_op_y;
    public GameObject panel;
    
    // Use this for initialization
    IEnumerator Start () {
        panel.SetActive(false);
        attempts = 0;
        contador = 0;
        marcador = 0;
        // Score is shown as marcador over 20, e.g. "3 / 20".
        score.GetComponent<Text>().text = marcador.ToString() + " / 20";
        teclado.SetActive(false);
        final_score.SetActive(false);
        GameObject.Find("btn_prev").GetComponent<Button>().interactable = false;
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            json = new JSONObject(www.text);
            
            json_image = json["challenge_set"][0]["fields"]["image"].str;
            Debug.Log(json["challenge_set"]);
            // The expected answer comes from the first option's textual_option, not from a field
            // of the challenge itself.
            json_answer = json["challenge_set"][0]["option_set"][0]["fields"]["textual_option"].str;
            wwwImage = new WWW(string.Format("{0}{1}", API_URL, json_image));
            yield return wwwImage;
            img.texture = wwwImage.texture;
            img.SetNativeSize();
            
            Debug.Log(json_answer);
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }

    }
	
	// Update is called once per frame
	void Update () {
	    	
	}

    public void Next()
    {
        if (json == null)
        {
            return;
        }
        attempts = 0;
        // Indices 0 to 19 are the twenty rounds; calling Next at 19 ends the game instead of
        // loading index 20.
        if (contador < 19)
        {
            GameObject.Find("btn_prev").GetComponent<Button>().interactable = true;
            StartCoroutine(LoadMedia(1));
        }
        else
        {
            Debug.Log("Fin del juego");
            panel.SetActive(true);
            final_score.SetActive(true);
            GameObject.Find("txt_final_score").GetComponent<Text>().text = marcador.ToString() + "/20";

        }
        
    }

    public void Prev()
    {
        // Stepping back from index 1 lands on challenge 0, so the back button is disabled.
        if (contador == 1)
        {
            GameObject.Find("btn_prev").GetComponent<Button>().interactable = false;
        }
        StartCoroutine(LoadMedia(-1));

    }

    IEnumerator LoadMedia(int p)
    {
        contador = contador + p;
        json_image = json["challenge_set"][contador]["fields"]["image"].str;
        json_answer = json["challenge_set"][contador]["option_set"][0]["fields"]["textual_option"].str;
        wwwImage = new WWW(string.Format("{0}{1}", API_URL, json_image));
        yield return wwwImage;
        // The previous texture is destroyed before the new one is set, freeing its memory.
        Destroy(img.texture);
        img.texture = wwwImage.texture;
        img.SetNativeSize();

        Debug.Log(json_answer);
    }

    public void btn_submit_click()
    {
        // A second click during the one-second feedback is ignored until checkAnswer resets
        // clicked at its end.
        if (json != null && clicked == 0)
        {
            clicked = 1;
            StartCoroutine(checkAnswer());
        }
       
    }

    public void btn_back()
    {
        SceneManager.LoadScene("basic_c_games");
    }

    public void btn_replay()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
        
    IEnumerator checkAnswer()
    {
        txt_verb = GameObject.Find("txt_verb").GetComponent<InputField>().text;
        Debug.Log(txt_verb);
        sAudio = GetComponent<AudioSource>();
        // Exact, case-sensitive match: typed "went" does not match "Went".
        if (json_answer == txt_verb)
        {
            sAudio.clip = nice;
            if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
            {
                sAudio.Play();
            }
            correct.gameObject.SetActive(true);
            correct.GetComponent<Animator>().Play("correct");
            yield return new WaitForSeconds(1);
            correct.gameObject.SetActive(false);
            marcador++;
            score.GetComponent<Text>().text = marcador.ToString() + " / 20";
            GameObject.Find("txt_verb").GetComponent<InputField>().text = "";
            attempts = 0;
            Next();
        }
        else
        {
            sAudio.clip = bad;
            if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
            {
                sAudio.Play();
            }
            // Three wrong tries on one challenge move on without scoring: the third miss makes
            // attempts 3, which is reset to 0 before Next.
            attempts++;
            wrong.gameObject.SetActive(true);
            wrong.GetComponent<Animator>().Play("wrong");
            yield return new WaitForSeconds(1);
            wrong.gameObject.SetActive(false);
            
            GameObject.Find("txt_verb").GetComponent<InputField>().text = "";
            if (attempts == 3)
            {
                attempts = 0;
                Next();
            }

        }
        // Reset only after the one-second wait in either branch, re-enabling submission.
        clicked = 0;
    }

    //Keyboard
    public void btn_show_keyboard()
    {
        // Positions are saved only while the keyboard is hidden, so a repeated click does not
        // overwrite them with the moved positions.
        if (!teclado.activeSelf)
        {
            teclado.SetActive(true);
            txt_op_x = GameObject.Find("txt_verb").GetComponent<InputField>().transform.position.x;
            txt_op_y = GameObject.Find("txt_verb").GetComponent<InputField>().transform.position.y;
            bg_op_x = GameObject.Find("bg_verb").transform.position.x;
            bg_op_y = GameObject.Find("bg_verb").transform.position.y;

            // The field moves to the horizontal centre 170 units below the screen top, and its
            // background 200 units below.
            GameObject.Find("txt_verb").GetComponent<InputField>().transform.position = new Vector3(Screen.width / 2, Screen.height - 170, 0);
            GameObject.Find("bg_verb").transform.position = new Vector3(Screen.width / 2, Screen.height - 200, 0);
        }
        
    }

    public void btn_hide_keyboard()
    {
        teclado.SetActive(false);
        GameObject.Find("txt_verb").GetComponent<InputField>().transform.position = new Vector3(txt_op_x, txt_op_y, 0);
        GameObject.Find("bg_verb").transform.position = new Vector3(bg_op_x, bg_op_y, 0);
    }

    public void btn_tecla(string tecla)
    {
        Debug.Log(tecla);
        // Keys are always appended at the end of the text.
        GameObject.Find("txt_verb").GetComponent<InputField>().text += tecla;

    }

    public void btn_backspace()
    {
        string txt = GameObject.Find("txt_verb").GetComponent<InputField>().text;
        if(txt.Length > 0)
        {
            // Removes the last character; an empty field is left alone.
            GameObject.Find("txt_verb").GetComponent<InputField>().text = txt.Remove(txt.Length - 1, 1);
        }
    }
}
