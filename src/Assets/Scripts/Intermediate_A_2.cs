/*
 * Runs a picture-based typing quiz. Start downloads a challenge list as JSON and shows the first
 * challenge's image in card. The player types into the txt_phrase input field, either directly or
 * through the on-screen keyboard buttons. check_answer starts the solution coroutine, which
 * compares the text with the current challenge's textual_answer, plays a sound, flashes a result
 * animation and then calls Next in both cases. Next and Prev move through up to 20 challenges, but
 * contador only changes inside LoadMedia, which also fetches the new image. The json field stays
 * null until the download succeeds, and check_answer and Next do nothing while it is null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Intermediate_A_2 : MonoBehaviour
{

    AudioSource sAudio;

    public GameObject final_img;
    public GameObject teclado;

    public GameObject score;
    public GameObject correct;
    public GameObject wrong;
    public GameObject panel;
    public GameObject final_score;

    private string API_URL = "https://core.learning.example/plat-media/";
    private string url = "https://core.learning.example/games/11/ajax/";

    private string json_image;
    private string json_answer;
    private string answer_txt;

    JSONObject json;
    WWW wwwImage;

    public RawImage card;
    /// <summary>
    /// Zero-based index into challenge_set of the challenge on screen; the last one shown is index
    /// 19, the 20th challenge.
    /// </summary>
    int contador;

    int marcador;
    /// <summary>
    /// Set to 1 while solution is running, so repeated check_answer clicks during the one-second
    /// animation start no second evaluation.
    /// </summary>
    int clicked;

    float txt_op_x;
    float txt_op_y;

    public AudioClip bad;
    public AudioClip nice;

    /// <summary>
    /// 1 while the keyboard is shown; it stops btn_show_keyboard from overwriting the saved field
    /// position with the raised one.
    /// </summary>
    int open;

    // Start is called before the first frame update
    IEnumerator Start()
    {
        teclado.SetActive(false);
        
        final_img.SetActive(false);
        
        GameObject btn_prev = GameObject.Find("btn_prev");
        btn_prev.GetComponent<Button>().interactable = false;

        var www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            json = new JSONObject(www.text);

            json_image = json["challenge_set"][0]["fields"]["image"].str;
            wwwImage = new WWW(API_URL + json_image);
            yield return wwwImage;
            
            json_answer = json["challenge_set"][contador]["fields"]["textual_answer"].str;
            Debug.Log(json_answer);

            card.texture = wwwImage.texture;
            card.SetNativeSize();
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

    public void check_answer()
    {
        // Until the challenge download finishes, json is null and there is no answer to compare
        // against.
        if (json != null && clicked == 0)
        {
            clicked = 1;
            StartCoroutine(solution());
        }
    }

    IEnumerator solution()
    {
        sAudio = GetComponent<AudioSource>();
        answer_txt = GameObject.Find("txt_phrase").GetComponent<InputField>().text;
        json_answer = json["challenge_set"][contador]["fields"]["textual_answer"].str;
        Debug.Log(answer_txt);

        // The comparison ignores letter case, so "Cat" typed against "cat" counts as correct.
        if (json_answer.ToLower() == answer_txt.ToLower())
        {
            sAudio.clip = nice;
            if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
            {
                sAudio.Play();
            }

            correct.gameObject.SetActive(true);

            correct.GetComponent<Animator>().Play("correct");
            // The result animation stays visible for one second before the next challenge loads.
            yield return new WaitForSeconds(1);
            correct.gameObject.SetActive(false);

            marcador += 1;

            // The score text uses a fixed total of 20, matching the limit checked in Next.
            score.GetComponent<Text>().text = marcador.ToString() + " / 20";
            GameObject txt_phrase_javi = GameObject.Find("txt_phrase");
            answer_txt = txt_phrase_javi.GetComponent<InputField>().text = "";

            Next();
        }
        else
        {

            sAudio.clip = bad;
            if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
            {
                sAudio.Play();
            }

            wrong.gameObject.SetActive(true);

            wrong.GetComponent<Animator>().Play("wrong");
            yield return new WaitForSeconds(1);
            wrong.gameObject.SetActive(false);
            GameObject txt_phrase_javi = GameObject.Find("txt_phrase");
            answer_txt = txt_phrase_javi.GetComponent<InputField>().text = "";

            Next();
        }
        // This is cleared only after the wait and the call to Next, so the next click is accepted
        // once the next image request has started.
        clicked = 0;
    }

    public void Next()
    {
        if (json == null)
        {
            return;
        }
        // contador 19 is the 20th challenge, so after it the final score panel is shown instead of
        // loading another image.
        if (contador >= 19)
        {
            GameObject btn_prev = GameObject.Find("btn_prev");
            btn_prev.GetComponent<Button>().interactable = true;
            final_score.SetActive(true);

            GameObject txt_final_score = GameObject.Find("txt_final_score");
            txt_final_score.GetComponent<Text>().text = marcador.ToString() + "/20";
        }
        else
        {
            GameObject.Find("btn_prev").GetComponent<Button>().interactable = true;
            StartCoroutine(LoadMedia(1));
        }
    }

    public void Prev()
    {

        // Going back from index 1 reaches index 0, the first challenge, so the back button is
        // disabled there.
        if (contador == 1)
        {
            GameObject btn_prev = GameObject.Find("btn_prev");
            btn_prev.GetComponent<Button>().interactable = false;
        }
        StartCoroutine(LoadMedia(-1));
    }

    IEnumerator LoadMedia(int p)
    {
        // contador changes before the fields are read, so the image and answer come from the new
        // index; for example, Next at contador 3 loads challenge 4.
        contador += p;
        json_image = json["challenge_set"][contador]["fields"]["image"].str;
        Debug.Log(json_image);
        var answer = json["challenge_set"][contador]["fields"]["textual_answer"].str;
        Debug.Log(answer);

        wwwImage = new WWW(API_URL + json_image);
        yield return wwwImage;

        // The previously downloaded texture is destroyed before it is replaced, so it does not
        // stay in memory.
        Destroy(card.texture);
        card.texture = wwwImage.texture;
        card.SetNativeSize();

    }

    public void btn_replay()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void btn_back_intermediate_a_menu()
    {
        SceneManager.LoadScene("intermediate_menu_a");
    }

    public void btn_show_keyboard()
    {
        if (open == 0)
        {
            open = 1;

            teclado.SetActive(true);

            txt_op_x = GameObject.Find("txt_phrase").GetComponent<InputField>().transform.position.x;
            txt_op_y = GameObject.Find("txt_phrase").GetComponent<InputField>().transform.position.y;
            // Raises the input field to 175 pixels below the top of the screen while the keyboard
            // is open; the original x and y saved just above are restored by btn_hide_keyboard.
            GameObject.Find("txt_phrase").GetComponent<InputField>().transform.position = new Vector3(txt_op_x, Screen.height - 175, 0);
        }
    }

    public void btn_tecla(string tecla)
    {
        Debug.Log(tecla);

        GameObject txt_phrase = GameObject.Find("txt_phrase");

        // The first letter typed into an empty field is uppercased; later letters are appended as
        // given.
        if (txt_phrase.GetComponent<InputField>().text.Length < 1)
        {
            txt_phrase.GetComponent<InputField>().text += tecla.ToUpper();
        }
        else
        {
            txt_phrase.GetComponent<InputField>().text += tecla;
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
        GameObject txt_phrase = GameObject.Find("txt_phrase");
        string newstring = txt_phrase.GetComponent<InputField>().text;

        // Does nothing on an empty field; otherwise it drops the last character.
        if (newstring.Length > 0)
        {
            GameObject.Find("txt_phrase").GetComponent<InputField>().text = newstring.Remove(newstring.Length - 1, 1);
        }
    }

}
