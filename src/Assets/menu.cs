using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene names must match scenes added to the build.
/// </summary>
public class menu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	public void btn_basic_click(){

		SceneManager.LoadScene("basic_menu");

	}

	public void btn_intermediate_click(){

		SceneManager.LoadScene("intermediate_menu");

	}

	// Update is called once per frame
	void Update () {
		
	}

}
