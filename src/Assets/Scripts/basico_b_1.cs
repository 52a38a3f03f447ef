/*
 * A Unity game screen that downloads a set of challenges as JSON, shows the image of the current
 * one and checks the text the player types against that challenge's expected answer. Start fetches
 * the set and shows challenge 0. Next and Prev move contador through LoadMedia, which reloads the
 * image and json_answer for the new index. checkAnswer compares the input, updates marcador and
 * advances after a correct answer or a third wrong one. The on-screen keyboard buttons edit the
 * txt_verb field, and showing the keyboard moves that field up the screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class basico_b_1 : MonoBehaviour {

    /// <summary>
    /// Prefix joined with each challenge's image field to build the image download address.
    /// </summary>
    private string API_URL = "https://core.learning-platform.example/plat-media/";
    /// <summary>
    /// Requested once in Start; its response holds the challenge_set array that every later lookup
    /// indexes.
    /// </summary>
    private string url = "https://core.learning-platform.example/games/2/ajax/";

    private string json_image;
    private string json_answer;

    private Texture2D card_img;

    /// <summary>
    /// Index into challenge_set of the shown challenge; Next stops advancing at 19, so at most 20
    /// challenges (0 to 19) are used.
    /// </summary>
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

    /// <summary>
    /// Count of correct answers, shown as "marcador / 20".
    /// </summary>
    private int marcador;

    public GameObject score;

    public GameObject teclado;

    /// <summary>
    /// Wrong answers on the current challenge; reaching 3 moves on to the next one.
    /// </summary>
    private int attempts;
    /// <summary>
    /// Set to 1 while checkAnswer runs, so further submits are ignored until its animation ends.
    /// </summary>
    private int clicked;

    public GameObject final_score;

    /// <summary>
    /// Positions of txt_verb and bg_verb saved by btn_show_keyboard, so btn_hide_keyboard can move
    /// them back.
    /// </summary>
    private float txt_op_x;
    private float txt_op_y;
    private float bg_op_x;
    private float bg_op_y;

    public GameObject panel;

    IEnumerator Start(){
        panel.SetActive(false);
        attempts = 0;
        contador = 0;
        marcador = 0;

        score.GetComponent<Text>().text = string.Format("{0} / 20", marcador.ToString());

        teclado.SetActive(false);
        final_score.SetActive(false);

        // Disabled because play starts at index 0, where stepping back is impossible.
        GameObject.Find("btn_prev").GetComponent<Button>().interactable = false;

        WWW www = new WWW(url);

        yield return www;

        if(www.error == null){
            json = new JSONObject(www.text);

            Debug.Log(www.text);

            json_image = json["challenge_set"][0]["fields"]["image"].str;
            
            // The expected answer is always option 1's textual_option, and checkAnswer compares it
            // by exact string equality, so case and spacing must match.
            json_answer = json["challenge_set"][0]["option_set"][1]["fields"]["textual_option"].str;

            wwwImage = new WWW(string.Format("{0}{1}",API_URL, json_image));
            yield return wwwImage;

            // Assigned only after the download finishes, because the coroutine waits on wwwImage
            // first.
            img.texture = wwwImage.texture;
            img.SetNativeSize();

            Debug.Log(json_answer);

        }else{
            Debug.Log("ERROR: " + www.error);
        }

    }

    /// <summary>
    /// Returns at once until Start has parsed the JSON. At contador 19 it shows the final panel
    /// instead of loading, e.g. "14/20"; otherwise it loads contador + 1 and re-enables btn_prev.
    /// </summary>
    public void Next(){
        if(json == null){
            return;
        }
        attempts = 0;
        if(contador >= 19){
            Debug.Log("Fin del juego");
            panel.SetActive(true);
            final_score.SetActive(true);
            GameObject.Find("txt_final_score").GetComponent<Text>().text = string.Format("{0}/20", marcador.ToString());
        }else{
            GameObject.Find("btn_prev").GetComponent<Button>().interactable = true;
            StartCoroutine(LoadMedia(1));
        }
    }

    public void Prev(){
        // At index 1 the step below lands on 0, so btn_prev is disabled before moving.
        if(contador == 1){
            GameObject.Find("btn_prev").GetComponent<Button>().interactable = false;
        }
        StartCoroutine(LoadMedia(-1));
    }

    /// <summary>
    /// Shifts contador by p (+1 or -1) before reading, so the lookups use the new index.
    /// </summary>
    IEnumerator LoadMedia(int p){
        contador = contador + p;

        json_image = json["challenge_set"][contador]["fields"]["image"].str;
            
        json_answer = json["challenge_set"][contador]["option_set"][1]["fields"]["textual_option"].str;

        wwwImage = new WWW(string.Format("{0}{1}",API_URL, json_image));

        yield return wwwImage;

        // Destroys the previously downloaded texture before replacing it, so textures do not pile
        // up as the player moves between challenges.
        Destroy(img.texture);
        img.texture = wwwImage.texture;
        img.SetNativeSize();

        Debug.Log(json_answer);        
    }

    public void btn_replay(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void btn_submit_click(){
        if(json != null && clicked == 0){
            clicked = 1;
            StartCoroutine(checkAnswer());
        }
    }

    public void btn_back(){
        SceneManager.LoadScene("basic_b_games");
    }

    /// <summary>
    /// On a match: plays nice, shows the correct animation for one second, adds one to marcador,
    /// clears the field and calls Next. On a miss: plays bad, counts the attempt, shows wrong for
    /// one second and clears the field. clicked is cleared only at the end, after the one-second
    /// wait.
    /// </summary>
    IEnumerator checkAnswer(){
        sAudio = GetComponent<AudioSource>();
        txt_verb = GameObject.Find("txt_verb").GetComponent<InputField>().text;
        if(json_answer == txt_verb){
            sAudio.clip = nice;
            // Plays only when the source is idle and the clip is loaded; otherwise the answer is
            // judged without sound.
            if(!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded){
                 sAudio.Play();
            }
            correct.gameObject.SetActive(true);
            correct.GetComponent<Animator>().Play("correct");

            yield return new WaitForSeconds(1);

            correct.gameObject.SetActive(false);

            marcador = marcador + 1;

            score.GetComponent<Text>().text = string.Format("{0} / 20", marcador.ToString());

            GameObject.Find("txt_verb").GetComponent<InputField>().text = "";

            Next();
            attempts = 0;
        }else{
            sAudio.clip = bad;
            if(!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded){
                 sAudio.Play();
            }
            attempts ++;
            wrong.gameObject.SetActive(true);

            wrong.GetComponent<Animator>().Play("wrong");

            yield return new WaitForSeconds(1);

            wrong.gameObject.SetActive(false);

            GameObject.Find("txt_verb").GetComponent<InputField>().text = "";

            // For example, three misses in a row take attempts 1, 2, 3, then it resets and skips
            // ahead without scoring.
            if(attempts == 3){
                attempts = 0;
                Next();
            }
        }
        clicked = 0;
    }

    public void btn_show_keyboard(){
        // The guard stops a second press from overwriting the saved positions with the already
        // moved ones.
        if(!teclado.activeSelf){
            teclado.SetActive(true);
            txt_op_x = GameObject.Find("txt_verb").GetComponent<InputField>().transform.position.x;
            txt_op_y = GameObject.Find("txt_verb").GetComponent<InputField>().transform.position.y;

            bg_op_x = GameObject.Find("bg_verb").transform.position.x;
            bg_op_y = GameObject.Find("bg_verb").transform.position.y;
            
            // Centers the field horizontally, 150 pixels below the top of the screen, with its
            // background 30 pixels lower.
            GameObject.Find("txt_verb").GetComponent<InputField>().transform.position = new Vector3(Screen.width / 2, Screen.height - 150, 0);
            GameObject.Find("bg_verb").transform.position = new Vector3(Screen.width / 2, Screen.height - 180, 0);
        }
    }

    public void btn_hide_keyboard(){
        teclado.SetActive(false);
        // Restores the positions saved by the last btn_show_keyboard call.
        GameObject.Find("txt_verb").GetComponent<InputField>().transform.position = new Vector3(txt_op_x, txt_op_y, 0);
        GameObject.Find("bg_verb").transform.position = new Vector3(bg_op_x, bg_op_y, 0);
    }

    public void btn_tecla(string tecla){
        Debug.Log(tecla);
        GameObject.Find("txt_verb").GetComponent<InputField>().text = GameObject.Find("txt_verb").GetComponent<InputField>().text + tecla;
    }

    public void btn_backspace(){
        string input_text = GameObject.Find("txt_verb").GetComponent<InputField>().text;
        // Does nothing on an empty field; otherwise drops the last character.
        if(input_text.Length > 0){
            GameObject.Find("txt_verb").GetComponent<InputField>().text = input_text.Remove(input_text.Length -1, 1);
        }
    }

    
}
