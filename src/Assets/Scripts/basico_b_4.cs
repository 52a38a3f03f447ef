/*
 * Pages through picture challenges downloaded as JSON. Start fetches the list and shows challenge
 * 0's image on the card, Next and Prev shift contador by one and load that challenge's image, and
 * check_option replaces the card with the picture of option A, B or C of the current challenge.
 * Each later load destroys the previous card texture before assigning the new one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SimpleJSON;
using UnityEngine.SceneManagement;
public class basico_b_4 : MonoBehaviour {
    private string API_URL = "https://core.learning.example/platform-media/";
    private string url = "https://core.learning.example/games/1/ajax/";
    public GameObject final_img;
    private string json_image;
    private string json_answer;
    private JSONObject json;
    private WWW wwwImage;
    public RawImage card;
    private int contador;
    // Use this for initialization
    IEnumerator Start() {
        final_img.SetActive(false);
        GameObject.Find("btn_prev").GetComponent<Button>().interactable = false;
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            json = new JSONObject(www.text);
            json_image = json["challenge_set"][contador]["fields"]["image"].str;
            wwwImage = new WWW(string.Format("{0}{1}", API_URL, json_image));
            yield return wwwImage;
            card.texture = wwwImage.texture;
            card.SetNativeSize();
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }

    }

    public void check_option(string option)
    {
        if (json == null)
        {
            return;
        }
        switch (option)
        {
            case "A":
                Debug.Log("Entra A");
                StartCoroutine(setImage(0));
                break;
            case "B":
                Debug.Log("Entra Pasado");
                StartCoroutine(setImage(1));
                break;
            case "C":
                Debug.Log("Entra C");
                StartCoroutine(setImage(2));
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Next()
    {
        if (json == null)
        {
            return;
        }
        // Once contador reaches 98 Next shows final_img instead of advancing, so index 98 is the
        // last challenge reachable.
        if (contador < 98)
        {
            GameObject.Find("btn_prev").GetComponent<Button>().interactable = true;
            StartCoroutine(LoadMedia(1));
        }
        else
        {
            final_img.SetActive(true);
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
        
        // contador changes before the download, so option clicks made after this read the options
        // of the new challenge.
        contador = contador + p;
        Debug.Log(json["challenge_set"][contador]["fields"]["image"].str);
        json_image = json["challenge_set"][contador]["fields"]["image"].str;
        wwwImage = new WWW(string.Format("{0}{1}", API_URL, json_image));
        yield return wwwImage;
        // The old texture is destroyed before the new one is assigned so replaced images do not
        // stay in memory.
        Destroy(card.texture);
        card.texture = wwwImage.texture;
        card.SetNativeSize();
    }
    IEnumerator setImage(int i)
    {
        Debug.Log(json_image);
        // Options A, B and C map to option_set indices 0, 1 and 2 of the current challenge.
        string tmp_img = json["challenge_set"][contador]["option_set"][i]["fields"]["image"].str;

        wwwImage = new WWW(string.Format("{0}{1}", API_URL, tmp_img));
        yield return wwwImage;
        Destroy(card.texture);
        card.texture = wwwImage.texture;
        card.SetNativeSize();
    }
    public void btn_back_basic_b_menu()
    {
        SceneManager.LoadScene("basic_b_games");
    }
}
