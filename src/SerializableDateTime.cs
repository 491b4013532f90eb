using UnityEngine;
using System;
using Common;

/// <summary>
/// Stores a date and time as six separate integers so it can be saved to and loaded from the tiny
/// XML format through IXmlPersistable. SetDate, also used by the DateTime constructor, copies the
/// fields from a DateTime. ToDateTime rebuilds a DateTime from them. Load and Save use the same six
/// element names, so a saved object can be read back.
/// </summary>
public class SerializableDateTime : IXmlPersistable
{
    private int day;
    private int month;
    private int year;
    private int hours;
    private int minutes;
    private int seconds;

    //----------------------------
    public SerializableDateTime()
    {
    }
    //----------------------------
    public SerializableDateTime(DateTime d)
    {
        SetDate(d);
    }

    //--------------------------------------------
    public int Day
    {
        get { return day; }
        set { day = value; }
    }

    //--------------------------------------------
    public int Month
    {
        get { return month; }
        set { month = value; }
    }


    //--------------------------------------------
    public int Year
    {
        get { return year; }
        set { year = value; }
    }

    //--------------------------------------------
    public int Hours
    {
        get { return hours; }
        set { hours = value; }
    }


    //--------------------------------------------
    public int Minutes
    {
        get { return minutes; }
        set { minutes = value; }
    }

    //--------------------------------------------
    public int Seconds
    {
        get { return seconds; }
        set { seconds = value; }
    }

    //--------------------------------------------
    public void Load(TinyXmlReader reader)
    {

        bool bRes = reader.ReadInt("ItD", out day);
        bRes = reader.ReadInt("ItM", out month);
        bRes = reader.ReadInt("ItY", out year);

        bRes = reader.ReadInt("ItHr", out hours);
        bRes = reader.ReadInt("ItMs", out minutes);
        bRes = reader.ReadInt("ItSs", out seconds);

    }

    //--------------------------------------------
    public void Save(TinyXmlWriter writer)
    {
        // These tags must match the ones Load reads.
        writer.WriteElement("ItD", Day);
        writer.WriteElement("ItM", Month);
        writer.WriteElement("ItY", Year);

        writer.WriteElement("ItHr", Hours);
        writer.WriteElement("ItMs", Minutes);
        writer.WriteElement("ItSs", Seconds);

    }

    //--------------------------------------------
    static public DateTime ToDateTime(SerializableDateTime d)
    {
        // Throws ArgumentOutOfRangeException when the fields are not a valid date. For example, a
        // default-constructed object has Year, Month and Day all set to 0.
        DateTime theTime = new DateTime(d.Year, d.Month, d.Day, d.Hours, d.Minutes, d.Seconds);

        return theTime;
    }

    //--------------------------------------------
    public void SetDate(DateTime d)
    {
        // Only whole seconds are kept: 10:15:30.750 is stored as 10, 15, 30. Milliseconds and Kind
        // are lost.
        day = d.Day;
        month = d.Month;
        year = d.Year;

        hours = d.Hour;
        minutes = d.Minute;
        seconds = d.Second;
    }

}
