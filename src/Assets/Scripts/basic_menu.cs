/*
 * Top menu for the basic level. Each handler loads one of three level menus by scene name, and
 * btn_back returns to the scene named menu. LoadScene by name works only for scenes added to the
 * build settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class basic_menu : MonoBehaviour
{

    void Start()
    {
       
    }

    public void btn_basic_a_click()
    {
        SceneManager.LoadScene("basic_a_games");
    }

    public void btn_basic_b_click()
    {
        SceneManager.LoadScene("basic_b_games");
    }

    public void btn_basic_c_click()
    {
        SceneManager.LoadScene("basic_c_games");
    }

  

    void Update()
    {
        
    }

    public void btn_back()
    {
        SceneManager.LoadScene("menu");
    }

}
