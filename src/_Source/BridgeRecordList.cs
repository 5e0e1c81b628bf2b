/*
 * Wraps BridgeRecord rows in a serializable class, because JsonUtility cannot serialize a bare
 * list at top level.
 */
using System.Collections.Generic;

[System.Serializable]
public class BridgeRecordList
{
    public List<BridgeRecord> recordResult;
}
