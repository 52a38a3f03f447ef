/*
 * Fetches a JSON challenge list from a web endpoint at startup, then shows each entry's image on a
 * RawImage and plays its audio, both downloaded from the media base URL plus paths read from the
 * JSON. Next and Prev move the shared index contador by one and run LoadMedia for the new entry.
 * Next does nothing until the JSON has loaded, and at the last allowed index it reveals the end,
 * replay and home objects instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainCamera : MonoBehaviour {

	string API_URL = "https://core.example/plat-media/";
	string url     = "https://core.example//games/1/ajax/";

	string json_image;
	string json_audio;

	Texture2D card_img;
	public RawImage card;
	/// <summary>
	/// Index into challenge_set; starts at 0, which is the entry Start shows.
	/// </summary>
	int contador;
	public GameObject final_img;
	public GameObject replay_img;
	public GameObject home_img;
	public GameObject loading_string;
    WWW wwwAudio;
	WWW wwwImage;

	AudioSource sAudio;

	JSONObject json;

	// Use this for initialization
	IEnumerator Start () {

		final_img.SetActive(false);
		replay_img.SetActive(false);
		home_img.SetActive(false);

		// Prev stays disabled at entry 0 until Next moves forward.
		GameObject.Find("btn_prev").GetComponent<Button>().interactable = false;

		WWW www = new WWW(url);

		yield return www;

		// On a failed request json stays null, so Next returns early.
		if (www.error == null) {

			json       = new JSONObject (www.text);
			json_image = json["challenge_set"][0]["fields"]["image"].str;
			json_audio = json["challenge_set"][0]["fields"]["audio"].str;

			wwwImage = new WWW(string.Format("{0}{1}", API_URL, json_image));

            Debug.Log(string.Format("{0}{1}",API_URL,json_image));

			yield return wwwImage;

			loading_string.SetActive(false);
			
			card.texture = wwwImage.texture;

            card.SetNativeSize();

            wwwAudio = new WWW(string.Format("{0}{1}", API_URL, json_audio));

			yield return wwwAudio;

			sAudio = GetComponent<AudioSource>();
		    sAudio.clip = wwwAudio.GetAudioClip(false, false);

			if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
             {
                 sAudio.Play();
             }

        } else {

			Debug.Log ("ERROR: " + www.error);

		}

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Next(){

		if(json == null){
			return;
		}

		// At contador 97, Next loads entry 98; at 98 it shows the end objects instead.
		if(contador < 98){

			GameObject.Find("btn_prev").GetComponent<Button>().interactable = true;

			StartCoroutine(LoadMedia(1));

		}else{

			final_img.SetActive(true);
			replay_img.SetActive(true);
			home_img.SetActive(true);

		}

	}

	public void Prev(){

		// Disabled at 1 because this step returns to entry 0.
		if(contador == 1){
			GameObject.Find("btn_prev").GetComponent<Button>().interactable = false;
		}

		StartCoroutine(LoadMedia(-1));

	}

	IEnumerator LoadMedia(int p){

		contador += p;

		json_image = json["challenge_set"][contador]["fields"]["image"].str;
		json_audio = json["challenge_set"][contador]["fields"]["audio"].str;

		wwwImage = new WWW(string.Format("{0}{1}", API_URL, json_image));

		yield return wwwImage;

		// Frees the previous downloaded texture before it is replaced.
		Destroy(card.texture);
		card.texture = wwwImage.texture;

        card.SetNativeSize();

        wwwAudio = new WWW(string.Format("{0}{1}", API_URL, json_audio));

		yield return wwwAudio;

		sAudio = GetComponent<AudioSource>();
		sAudio.clip = wwwAudio.GetAudioClip(false, false);

		if (!sAudio.isPlaying && sAudio.clip.loadState == AudioDataLoadState.Loaded)
         {
             sAudio.Play();
         }

	}

	public void btn_back(){
		SceneManager.LoadScene("basic_a_games");
	}

	public void btn_replay(){
		// Reloading resets contador to 0 and fetches the JSON again through Start.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

}
