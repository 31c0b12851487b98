/*
 * A serializable profile header stored in each save, holding the date of its creation, a display
 * name and the chosen difficulty. SaveManager builds a fresh one on every save, so the stored date
 * is the last-save date that ProfileButton shows.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

//Todos los datos que quieres guardar de el perfil
[System.Serializable]
public class ProfileData
{
    private int day;
    private int month;
    private int year;

    private string name;

    private string difficulty;

    public int MyDay
    {
        get
        {
            return day;
        }

        set
        {
            day = value;
        }
    }

    public int MyMonth
    {
        get
        {
            return month;
        }

        set
        {
            month = value;
        }
    }

    public int MyYear
    {
        get
        {
            return year;
        }

        set
        {
            year = value;
        }
    }

    public string MyName
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }
    public string MyDifficulty
    {
        get
        {
            return difficulty;
        }

        set
        {
            difficulty = value;
        }
    }

    /// <summary>
    /// The date is read from the local clock at construction. Difficulty stays null until
    /// SetDifficulty is called.
    /// </summary>
    public ProfileData(){
        day = DateTime.Now.Day;
        month = DateTime.Now.Month;
        year = DateTime.Now.Year;
        name = "Partida";
    }


    public void SetDifficulty(string dif)
    {
        difficulty = dif;
    }
}
