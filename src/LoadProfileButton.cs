/*
 * A save-slot button. If a save file exists for its ID, it shows the saved profile's name, save
 * date and difficulty; otherwise it shows an empty-slot layout. Clicking a slot that has a save
 * sets it as the current save path, plays video 0 and loads the World scene when the video ends.
 * Clicking an empty slot does nothing here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LoadProfileButton : UIButton
{
    public string ID;

    [SerializeField] private Text title;
    [SerializeField] private Text date;
    [SerializeField] private Text difficulty;
    [SerializeField] private CanvasGroup newContent;
    [SerializeField] private CanvasGroup existentContent;
   
    #region Initializers 

    /// <summary>
    /// Stores this slot's save path as the current one without starting the game.
    /// </summary>
    public void SetCurrentProfileId()
    {
        GameManager.MyInstance.SetCurrentSavePath(GameManager.MyInstance.FormatPathID(ID));
    }

    void Start()
    {
        buttonComp = GetComponent<Button>();
        buttonComp.onClick.AddListener(delegate
        {
            // Existence is checked at click time, so a save file present by then is loaded even if
            // the slot was drawn as empty.
            if(SaveSystem.PathExists(GetMyPath()))
            {
                GameManager.MyInstance.SetCurrentSavePath(GameManager.MyInstance.FormatPathID(ID));
                VideoManager.MyInstance.PlayVideo(0, delegate
                {
                    // The cover is turned on only when the video finishes, just before the scene
                    // changes.
                    MenuManager.MyInstance.screenCover.SetActive(true);
                    SceneChanger.MyInstance.ChangeScene("World");
                });
            }
        });

        // The display is read only here, at Start.
        UpdateProfile();
    }

    private void UpdateProfile()
    {
        if(SaveSystem.PathExists(GetMyPath()))
        {
            ProfileData profileData = SaveManager.MyInstance.Load(GetMyPath()).MyProfileData;
            // For ID "2", the title is the profile name, a space, then 2.
            title.text =  profileData.MyName + " " + ID;
            date.text = "Ultima vez guardado: " + profileData.MyDay + "/" + profileData.MyMonth + "/" + profileData.MyYear;
            difficulty.text = "Dificultad: " + profileData.MyDifficulty;

            // Only one of the two layouts is visible and clickable at a time.
            HideContent(newContent);
            ShowContent(existentContent);

        }
        else
        {
            HideContent(existentContent);
            ShowContent(newContent);
        }
    }

    #endregion

    #region Content Manager 

    string GetMyPath()
    {
        return GameManager.MyInstance.FormatPathID(ID);
    }

    private void ShowContent(CanvasGroup content)
    {
        content.alpha = 1f;
        content.interactable = true;
        content.blocksRaycasts = true;
    }

    private void HideContent(CanvasGroup content)
    {
        content.alpha = 0f;
        content.interactable = false;
        content.blocksRaycasts = false;
    }

    #endregion
}
