/*
 * Level-B menu: four scene-loading handlers plus a back handler to basic_menu. Nothing runs per
 * frame because Start and Update are empty, and each load replaces the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class basic_menu_b : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

    public void btn_basic_menu_b_1_click()
    {
        SceneManager.LoadScene("basico-b-1");
    }

    public void btn_basic_menu_b_2_click()
    {
        SceneManager.LoadScene("basico-b-2");
    }

    public void btn_basic_menu_b_3_click()
    {
        SceneManager.LoadScene("basico-b-3");
    }

    public void btn_basic_menu_b_4_click()
    {
        SceneManager.LoadScene("basico-b-4");
    }

    public void btn_back()
    {
        SceneManager.LoadScene("basic_menu");
    }

}
