using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource audioSource;

    [Header("Dialogue Sounds")]
    public AudioClip violetSound;
    public AudioClip playerSound;

    /// <summary>
    /// Plays the sound of whoever sent the message
    /// </summary>
    /// <param name="dialogueType">Who sent the message; None plays nothing.</param>
    public void PlayDialogueSound(UIController.DialogueEnum dialogueType)
    {
        switch (dialogueType)
        {
            case UIController.DialogueEnum.Violet:
                audioSource.PlayOneShot(violetSound);
                break;
            case UIController.DialogueEnum.Player:
                audioSource.PlayOneShot(playerSound);
                break;
        }
    }
}
