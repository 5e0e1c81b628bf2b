using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Same shape as HardepQuestionRecord, with correctCount in place of selectNumber.
/// </summary>
[System.Serializable]
public class LostMemoryRecord
{
    public int No;                   //문제 번호
    public int isCorrect;            //문제 결과 ( 정답 : 1, 오답 : 0)
    public int elapsedTime;          //소비 시간
    public int correctCount;         //맞춘 조각 수 (설계)

}

[System.Serializable]
public class LostMemoryRecordList
{
    public List<LostMemoryRecord> recordResult;
}
