/*
 * Shows a sequence of images fetched from a web API, one challenge at a time. Start downloads a
 * JSON list of challenges, keeps it in json and shows the image of challenge_set[0]. Next and Prev
 * move the shared index contador and reload that challenge's image, while check_option swaps the
 * card between the challenge image and the images of its second and third options. Every image
 * download follows the same path: API_URL plus the relative image path, then the downloaded
 * texture replaces the card texture and the card takes its native size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Intermediate_A_1 : MonoBehaviour
{

    /// <summary>
    /// Hidden by Start and shown by Next once contador has reached its last value.
    /// </summary>
    public GameObject final_img;

    string API_URL = "https://core.example/plat-media/";
    string url = "https://core.example/games/10/ajax/";
    //URL de petición de imágenes
    private string json_image;
    private string json_answer;
    /// <summary>
    /// Stays null until Start parses the response, so Next and check_option ignore clicks until the
    /// data has arrived or if the request failed.
    /// </summary>
    private JSONObject json;
    private WWW wwwImage;
    public RawImage card;
    /// <summary>
    /// Index into challenge_set shared by every loader; starts at 0, and Next and Prev keep it
    /// between 0 and 98.
    /// </summary>
    private int contador;


    /// <summary>
    /// Buttons pass "A" to reload the current challenge image, "B" for option_set[1] and "C" for
    /// option_set[2]; any other value does nothing.
    /// </summary>
    public void check_option(string option) {
        if (json == null) {
            return;
        }
        switch (option)
        {
            case "A":
                Debug.Log("Entra A");
                StartCoroutine(reloadPresent());
                break;
            case "B":
                Debug.Log("Entra Pasado");
                StartCoroutine(setImage(1));
                break;
            case "C":
                Debug.Log("Entra C");
                StartCoroutine(setImage(2));
                break;
            default:
                break;
        }
                        
    }

    // Start is called before the first frame update
    IEnumerator Start()
    {
        final_img.SetActive(false);
        GameObject.Find("btn_prev").GetComponent<Button>().interactable = false;

        //Hacemos un request www a la URL de json.
        WWW www = new WWW(url);
        //esperamos a la respuesta del www
        yield return www;
        //validar errores
        if (www.error == null)
        {
            json = new JSONObject(www.text);
            //Sacamos el url del JSON
            json_image = json["challenge_set"][0]["fields"]["image"].str;
            //Agregar URL a API DJango
            wwwImage = new WWW(string.Format("{0}{1}", API_URL, json_image));
            yield return wwwImage;
            card.texture = wwwImage.texture;
            card.SetNativeSize();
        }
        else {
            Debug.Log("ERROR: " + www.error);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Loads the image of option_set[1] for the current challenge, the same request setImage(1)
    /// makes.
    /// </summary>
    IEnumerator pastVerb() {
        Debug.Log(json_image);
        string temp_img = json["challenge_set"][contador]["option_set"][1]["fields"]["image"].str;
        wwwImage = new WWW(string.Format("{0}{1}", API_URL, temp_img));
        yield return wwwImage;
        Destroy(card.texture);
        card.texture = wwwImage.texture;
        card.SetNativeSize();

    }

    public void Next()
    {
        if (json == null)
        {
            return;
        }
        // With contador at 97 a press loads index 98; at 98 a press only shows final_img, so 99
        // challenges (0 to 98) can be viewed.
        if (contador < 98)
        {
            GameObject.Find("btn_prev").GetComponent<Button>().interactable = true;
            StartCoroutine(LoadMedia(+1));
        }
        else {
            final_img.SetActive(true);
        }

    }

    public void Prev()
    {
        // Checked before the step back, so going from 1 to 0 leaves the button disabled at the
        // first challenge.
        if (contador == 1)
        {
            GameObject.Find("btn_prev").GetComponent<Button>().interactable = false;
        }
        StartCoroutine(LoadMedia(-1));
    }

    /// <summary>
    /// p is the step, +1 from Next or -1 from Prev.
    /// </summary>
    IEnumerator LoadMedia(int p) {
        // The index changes before the download finishes, so a fast second click steps again from
        // the new value.
        contador += p;
        Debug.Log(json["challenge_set"][contador]["fields"]["image"].str);
        json_image = json["challenge_set"][contador]["fields"]["image"].str;
        //Agregar URL a API DJango
        wwwImage = new WWW(string.Format("{0}{1}", API_URL, json_image));
        yield return wwwImage;
        // Destroying the previous texture before the new one is assigned frees it, since nothing
        // else holds it once the card shows the next image.
        Destroy(card.texture);
        card.texture = wwwImage.texture;
        card.SetNativeSize();

    }

    IEnumerator reloadPresent() {
        string temp_img = json["challenge_set"][contador]["fields"]["image"].str;
        wwwImage = new WWW(string.Format("{0}{1}", API_URL, temp_img));
        yield return wwwImage;
        Destroy(card.texture);
        card.texture = wwwImage.texture;
        card.SetNativeSize();

    }

    IEnumerator setImage(int i)
    {
        Debug.Log(json_image);
        string temp_img = json["challenge_set"][contador]["option_set"][i]["fields"]["image"].str;
        wwwImage = new WWW(string.Format("{0}{1}", API_URL, temp_img));
        yield return wwwImage;
        Destroy(card.texture);
        card.texture = wwwImage.texture;
        card.SetNativeSize();

    }

    public void btn_back_intermediate_a_menu()
    {
        SceneManager.LoadScene("intermediate_menu_a");
    }


    
}
