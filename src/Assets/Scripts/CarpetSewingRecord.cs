/*
 * Two serializable data classes: one round's result fields, and a wrapper holding a list of them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[System.Serializable]
public class CarpetSewingRecord
{
    public int No;
    public int isCorrect;
    public int elapsedTime;
    public int correctCount;
}

[System.Serializable]
public class CarpetSewingRecordList
{
    public List<CarpetSewingRecord> recordResult;
}
