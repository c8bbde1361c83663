using UnityEngine;
using UnityEngine.UI;

public class EnterPopup : MonoBehaviour
{
    //The popup's prompt, its done button and the player's answer
    public Text txtContent;
    public Button btnDone;
    public InputField playerInput;
}
