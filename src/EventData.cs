/// <summary>
/// Serializable pair of an event ID and whether that event has already been shown.
/// </summary>
[System.Serializable]
public class EventData
{
    public int MyID { get; set; }
    
    public bool IsAlreadyShown { get; set; }

    public EventData(int ID, bool alreadyShown)
    {
        this.MyID = ID;

        this.IsAlreadyShown = alreadyShown;
    }
}
