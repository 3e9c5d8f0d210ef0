/*
 * Toggles a pause menu on Escape: pausing frees and shows the cursor and stops time, unpausing
 * locks and hides it and restores time. Inside the pause menu, an options panel edits
 * AudioListener volume and PlayerCam sensitivity through two sliders that Start fills from the
 * current values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public bool IsPaused;
    public GameObject PausePanel;
    public GameObject OptionsPanel;

    public Slider VolumeSlider;
    public Slider SensitivitySlider;

    private bool _optionMenuOpened;

    private PlayerCam _camReference;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object tagged MainCamera that carries PlayerCam, or Start throws.
        _camReference = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PlayerCam>();
        VolumeSlider.value = AudioListener.volume;
        SensitivitySlider.value = _camReference.sensitivity;
        IsPaused = false;
        PausePanel.SetActive(false);
        OptionsPanel.SetActive(false);
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Pausing the game while in game
        if (Input.GetKeyDown(KeyCode.Escape)) {

            if (IsPaused) {
                // With options open, Escape returns to the pause panel instead of resuming, so two
                // presses are needed.
                if (_optionMenuOpened) {
                    BackButton();
                }
                else {
                    Unpause();
                }
            }
            else {
                Pause();
            }
        }
    }

    public void Pause() {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        // At scale 0 deltaTime-based motion and physics stop, but Update still reads input, so
        // Escape can unpause.
        Time.timeScale = 0;
        IsPaused = true;

        if (PausePanel != null) {
            PausePanel.SetActive(true);
        }
    }

    public void OpenOptionsMenu() {
        PausePanel.SetActive(false);
        OptionsPanel.SetActive(true);
        _optionMenuOpened = true;
    }

    public void BackButton() {
        OptionsPanel.SetActive(false);
        PausePanel.SetActive(true);
        _optionMenuOpened = false;
    }

    public void Unpause() {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        Time.timeScale = 1;
        IsPaused = false;

        if (PausePanel != null)
        {
            PausePanel.SetActive(false);
        }
    }

    /// <summary>
    /// Reloading rebuilds this component, whose Start resets time scale to 1 and hides both panels.
    /// </summary>
    public void Restart() { 
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void AdjustAudio() {
        AudioListener.volume = VolumeSlider.value;
    }

    public void AdjustSensitivity() {
        _camReference.sensitivity = SensitivitySlider.value;
    }

    public void QuitGame() { 
        Application.Quit();
    }
}
