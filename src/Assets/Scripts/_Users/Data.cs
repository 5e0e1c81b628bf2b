/*
 * Serializable profile and progress record for one player, read and filled in by Title. SID and
 * HID start with fixed values that Title sends in its save request.
 */
using System;

[Serializable]
public class Data
{
    public string schname;
    public string Name;
    public int SchYear;
    public int SchPart;
    public int SchNum;
    public int Finish;
    public int gamecode;
    public int Gender;
    public int SID = 9990005;
    public int HID = 1048;

    public Data()
    {
    }
}
