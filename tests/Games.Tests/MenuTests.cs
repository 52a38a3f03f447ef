/*
 * Checks that each menu button requests its scene: every button is written as method=scene, and
 * the menu is started again before each click because a scene request ends the player.
 */
using Xunit;

public class MenuTests : Play
{
    [Theory]
    [InlineData("menu", "btn_basic_click=basic_menu", "btn_intermediate_click=intermediate_menu")]
    [InlineData("basic_menu", "btn_basic_a_click=basic_a_games", "btn_basic_b_click=basic_b_games", "btn_basic_c_click=basic_c_games", "btn_back=menu")]
    [InlineData("basic_menu_a", "btn_basic_menu_a_1_click=basico-a", "btn_basic_menu_a_2_click=basico-a-2", "btn_basic_menu_a_3_click=basico-a-3", "btn_basic_menu_a_4_click=basico-a-4", "btn_back=basic_menu")]
    [InlineData("basic_menu_b", "btn_basic_menu_b_1_click=basico-b-1", "btn_basic_menu_b_2_click=basico-b-2", "btn_basic_menu_b_3_click=basico-b-3", "btn_basic_menu_b_4_click=basico-b-4", "btn_back=basic_menu")]
    [InlineData("basic_menu_c", "btn_basic_menu_c_1_click=basico-c-1", "btn_basic_menu_c_2_click=basico-c-2", "btn_basic_menu_c_3_click=basico-c-4", "btn_back=basic_menu")]
    public void Each_button_requests_its_scene(string menu, params string[] buttons)
    {
        foreach (string button in buttons)
        {
            // Splitting btn_back=menu clicks btn_back and expects a scene: menu line.
            string[] click = button.Split('=');
            player.Start(menu);
            Assert.Contains("scene: " + click[1] + "\n", player.Do(click[0]));
            // The player must report ended once the scene is requested.
            Assert.True(player.Ended);
        }
    }
}
