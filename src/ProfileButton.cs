/*
 * Drives one save-slot button in the profile menu, identified by ID; the slot's file path comes
 * from GameManager.FormatPathID. On Start it wires the click handler and shows one of two panels:
 * the "existing" panel, filled from the slot's saved ProfileData, or the "new" panel. Clicking an
 * empty slot opens the difficulty panel and selects the slot's path. Clicking a filled slot goes
 * through ConfirmProfilePanel before the slot is deleted and reused. The menu's profile buttons
 * are disabled while a confirmation is pending and re-enabled by either answer.
 */
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;

public class ProfileButton : UIButton
{
    public string ID;
    [SerializeField] Text title;
    [SerializeField] Text date;
    [SerializeField] Text difficulty;

    [SerializeField] CanvasGroup newContent;
    [SerializeField] CanvasGroup existentContent;

    public void SetCurrentProfileId ()
    {
        GameManager.MyInstance.SetCurrentSavePath(GameManager.MyInstance.FormatPathID(ID));
    }

    //Para funciones que necesitan de la inicializacion previa a su uso
    void Start()
    {
        buttonComp = GetComponent<Button>();
        buttonComp.onClick.AddListener(() =>
        {
            if (SaveSystem.PathExists(GameManager.MyInstance.FormatPathID(ID)))
            {
                ConfirmToReplace();
                return;
            }
            MenuManager.MyInstance.ShowDifficultyPanel();
            GameManager.MyInstance.SetCurrentSavePath(GameManager.MyInstance.FormatPathID(ID));
        });
        UpdateProfile();
    }

    void Update()
    {
        // Every enabled ProfileButton runs this check, so a single press of X removes each of
        // their save files and refreshes each button.
        if(Input.GetKeyDown(KeyCode.X)){
            DeleteMyPath();
        }
    }
    
    void UpdateProfile(){
        if (SaveSystem.PathExists(GetMyPath())){
            // The whole save file is deserialized just to read its ProfileData for the title, the
            // last-saved day/month/year and the difficulty labels.
            ProfileData pData = SaveManager.MyInstance.Load(GetMyPath()).MyProfileData;
            title.text = pData.MyName+" "+ID;
            date.text = "Ultima vez guardado: "+pData.MyDay+"/"+pData.MyMonth+"/"+pData.MyYear;
            difficulty.text = "Dificultad: "+pData.MyDifficulty;

            HideContent(newContent);
            ShowContent(existentContent);

            return;
        }

        HideContent(existentContent);
        ShowContent(newContent);
    }

    public void DeleteMyPath()
    {
        // If no file exists, SaveSystem only logs an error; the refresh still switches the slot to
        // its new-game panel.
        SaveSystem.DeletePath(GetMyPath());
        UpdateProfile();
    }



    public void ConfirmToDelete (){

        MenuManager.MyInstance.DisableProfileButtons();

        // The panel is configured first and then faded. Each answer also calls Fade and re-enables
        // the profile buttons disabled above.
        ConfirmProfilePanel.MyInstance.SetComponents(
                title:"¿Estas seguro que quieres borrar la partida "+ID+"?",
                onYes: ()=>{
                    DeleteMyPath();
                    
                    ConfirmProfilePanel.MyInstance.Fade();

                    MenuManager.MyInstance.EnableProfileButtons();
                },
                onNo: ()=>{
                    MenuManager.MyInstance.EnableProfileButtons();
                    ConfirmProfilePanel.MyInstance.Fade();
                }
            );

        ConfirmProfilePanel.MyInstance.Fade();
    }

    public void ConfirmToReplace(){
        MenuManager.MyInstance.DisableProfileButtons();

        ConfirmProfilePanel.MyInstance.SetComponents(
                title:"¿Estas seguro que quieres reemplazar la partida "+ID+"?",
                onYes: ()=>{
                    // Replacing deletes the old file first, then follows the same steps as
                    // clicking an empty slot: open the difficulty panel and set the current save
                    // path.
                    DeleteMyPath();

                    

                    MenuManager.MyInstance.ShowDifficultyPanel();
                    GameManager.MyInstance.SetCurrentSavePath(GameManager.MyInstance.FormatPathID(ID));

                    ConfirmProfilePanel.MyInstance.Fade();
                    MenuManager.MyInstance.EnableProfileButtons();
                },
                onNo: ()=>{
                    MenuManager.MyInstance.EnableProfileButtons();

                    ConfirmProfilePanel.MyInstance.Fade();
                }
            );
        ConfirmProfilePanel.MyInstance.Fade();
    }

    string GetMyPath()
    {
        return GameManager.MyInstance.FormatPathID(ID);
    }

    void ShowContent(CanvasGroup content)
    {
        content.alpha = 1f;
        content.interactable = true;
        content.blocksRaycasts = true;
    }

    void HideContent(CanvasGroup content)
    {
        content.alpha = 0f;
        content.interactable = false;
        content.blocksRaycasts = false;
    }

    public void Disable()
    {
        // Unlike HideContent, this leaves the button half visible (alpha 0.5) while blocking
        // clicks.
        gameObject.GetComponent<CanvasGroup>().alpha = 0.5f;
        gameObject.GetComponent<CanvasGroup>().interactable = false;
        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void Enable()
    {
        gameObject.GetComponent<CanvasGroup>().alpha = 1f;
        gameObject.GetComponent<CanvasGroup>().interactable = true;
        gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
}
