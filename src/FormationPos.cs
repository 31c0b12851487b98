/// <summary>
/// Two formation slots, front 0 and back 1.
/// </summary>
public enum FormationPos
{
    front = 0,
    back = 1,
}
