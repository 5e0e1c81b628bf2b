/*
 * Serializable record of one trial: its number, correctness, elapsed time and the selected
 * numbers.
 */
using System;
      
[Serializable]
public class CarpetFindRecord
{
    public int No               = new int();
    public int isCorrect        = new int();
    public int elapsedTime      = new int();
    public int selectNumber     = new int();
    public string selectNumbers = string.Empty;
}
