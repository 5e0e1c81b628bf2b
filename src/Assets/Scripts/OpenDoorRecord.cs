/*
 * Serializable data classes: one round's result with a try count, and a list wrapper for JSON.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class OpenDoorRecord
{
    public int No;
    public int isCorrect;
    public int elapsedTime;
    public int tryCount; // 시도 횟수
}

[Serializable]
public class OpenDoorRecordList
{
    public List<OpenDoorRecord> recordResult;
}
