/*
 * Level-A menu: four handlers each load one game scene by name, and btn_back returns to
 * basic_menu. Each load replaces the current scene, and Start and Update are empty, so nothing
 * runs per frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class basic_menu_a : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

    public void btn_basic_menu_a_1_click()
    {
        SceneManager.LoadScene("basico-a");
    }

    public void btn_basic_menu_a_2_click()
    {
        SceneManager.LoadScene("basico-a-2");
    }

    public void btn_basic_menu_a_3_click()
    {
        SceneManager.LoadScene("basico-a-3");
    }

    public void btn_basic_menu_a_4_click()
    {
        SceneManager.LoadScene("basico-a-4");
    }

    public void btn_back()
    {
        SceneManager.LoadScene("basic_menu");
    }

}
