/*
 * Serializable wrapper around a list of CarpetFindRecord entries, which stays null until it is
 * assigned.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CarpetFindRecordList
{
    public List<CarpetFindRecord> recordResult;
}
