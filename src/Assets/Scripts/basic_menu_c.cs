/*
 * Level-C menu: three handlers load game scenes by name, and btn_back returns to basic_menu. Start
 * and Update are empty, so the class holds no state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class basic_menu_c : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

    public void btn_basic_menu_c_1_click()
    {
        SceneManager.LoadScene("basico-c-1");
    }

    public void btn_basic_menu_c_2_click()
    {
        SceneManager.LoadScene("basico-c-2");
    }

    public void btn_basic_menu_c_3_click()
    {
        SceneManager.LoadScene("basico-c-4");
    }

    public void btn_back()
    {
        SceneManager.LoadScene("basic_menu");
    }

}
