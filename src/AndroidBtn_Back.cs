/*
 * Each release of Escape, which Unity also reports for the Android back key, opens the shared
 * yes/no panel; yes quits the application and no just closes the panel.
 */
using UnityEngine;

public class AndroidBtn_Back : MonoBehaviour
{
    [Header("Exit Confirmation Dialog")]
    public string title = "Exit Game";
    public string message = "Are you sure you want to exit?";
    public string yesButton = "Yes";
    public string noButton = "No";
       
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ShowTip.Instance.ShowPanelGetResult(message, delegate{
                Application.Quit();
            }, null, title, yesButton, noButton);
        } 
    } 
}
