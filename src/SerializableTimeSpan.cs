/*
 * Stores a time span as hours, minutes and seconds for the tiny XML format through
 * IXmlPersistable. It uses the same three element names as the time fields of
 * SerializableDateTime. Milliseconds are dropped.
 */
using UnityEngine;
using System;
using Common;

public class SerializableTimeSpan : IXmlPersistable
{
    private int hours;
    private int minutes;
    private int seconds;

    //----------------------------
    public SerializableTimeSpan()
    {
    }

    //----------------------------
    public SerializableTimeSpan(TimeSpan pTimeSpan)
    {
        // TotalHours is truncated, so whole days are folded into the hours: 1 day 2:30:15 gives
        // 26, 30, 15.
        hours = (int)pTimeSpan.TotalHours;
        minutes = pTimeSpan.Minutes;
        seconds = pTimeSpan.Seconds;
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


        bool bRes = reader.ReadInt("ItHr", out hours);
        bRes = reader.ReadInt("ItMs", out minutes);
        bRes = reader.ReadInt("ItSs", out seconds);

    }

    //--------------------------------------------
    public void Save(TinyXmlWriter writer)
    {

        writer.WriteElement("ItHr", Hours);
        writer.WriteElement("ItMs", Minutes);
        writer.WriteElement("ItSs", Seconds);

    }

    //--------------------------------------------
    static public TimeSpan ToTimeSpan(SerializableTimeSpan pSTimeSpan)
    {
        // Hours above 23 are carried into days by the TimeSpan constructor, so 26 hours becomes 1
        // day 2 hours.
        TimeSpan timeSpan = new TimeSpan(pSTimeSpan.Hours, pSTimeSpan.Minutes, pSTimeSpan.Seconds);

        return timeSpan;
    }

    //--------------------------------------------
    public void SetTime(TimeSpan pTimeSpan)
    {
        // Unlike the constructor, Hours here excludes days: 1 day 2:30:15 gives 2, 30, 15.
        hours = pTimeSpan.Hours;
        minutes = pTimeSpan.Minutes;
        seconds = pTimeSpan.Seconds;
    }

}
