/*
 * A serializable snapshot of the player's world position and last movement direction, taken when
 * the object is built. SaveManager creates one for each save, and LoadScript reads it back to
 * place the player.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData {

    private float pos_x;
    private float pos_y;
    private float pos_z;

    public float MyPos_x
    {
        get
        {
            return pos_x;
        }

        set
        {
            pos_x = value;
        }
    }

    public float MyPos_y
    {
        get
        {
            return pos_y;
        }

        set
        {
            pos_y = value;
        }
    }

    public float MyPos_z
    {
        get
        {
            return pos_z;
        }

        set
        {
            pos_z = value;
        }
    }

    public float MyDir_x
    {
        get; set;
    }

    public float MyDir_y
    {
        get; set;
    }

    public PlayerData(){
        // With no PlayerController in the scene, fixed fallback coordinates and a zero direction
        // are stored instead.
        if(PlayerController.MyInstance != null){
            // The world position is stored here, while LoadScript writes the value back to
            // localPosition.
            pos_x = PlayerController.MyInstance.gameObject.transform.position.x;
            pos_y = PlayerController.MyInstance.gameObject.transform.position.y;
            pos_z = PlayerController.MyInstance.gameObject.transform.position.z;

            MyDir_x = PlayerController.MyInstance.MyLastMovement.x;
            MyDir_y = PlayerController.MyInstance.MyLastMovement.y;
        }else
        {            
            pos_x = -1.55f;
            pos_y = 0.67f;
            pos_z = 0;

            MyDir_x = 0;
            MyDir_y = 0;
        }
    }
}
