/*
 * Steps through the main menu panels: the audio panel shows first, Continue opens the main menu,
 * instructions open and close from it, and LoadGame starts build scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
    public Slider VolumeSlider;

    public GameObject AudioAdjustPanel;
    public GameObject MainMenuPanel;
    public GameObject InstructionsPanel;
    // Start is called before the first frame update
    void Start()
    {
        // A scene load does not reset time scale, so a 0 left by pausing would persist; resetting
        // it and freeing the cursor keeps the menu usable.
        Time.timeScale = 1;
        Cursor.lockState = CursorLockMode.None;

        // Audio starts muted with the slider matched to it, so the player picks a level before
        // sounds play.
        AudioListener.volume = 0;
        VolumeSlider.value = AudioListener.volume;
        AudioAdjustPanel.SetActive(true);
        MainMenuPanel.SetActive(false);
        InstructionsPanel.SetActive(false);
    }

    public void Continue() {
        AudioAdjustPanel.SetActive(false);
        MainMenuPanel.SetActive(true);
    }

    public void OpenInstructions() {
        MainMenuPanel.SetActive(false);
        InstructionsPanel.SetActive(true);
    }

    public void BackButton() {
        MainMenuPanel.SetActive(true);
        InstructionsPanel.SetActive(false);
    }

    public void LoadGame() {

        

        SceneManager.LoadScene(1);
        Cursor.lockState = CursorLockMode.Locked;
        
    }

    public void SetVolume() {
        AudioListener.volume = VolumeSlider.value;
    }

    public void QuitGame() {
        Application.Quit();
    }

    public void TestAudio() {
        SoundManager.PlaySound(SoundManager.Sound.MenuClick, false);
    }
}
