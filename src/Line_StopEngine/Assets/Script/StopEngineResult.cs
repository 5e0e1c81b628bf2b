// StopEngine.AddRecordResult() 의 typeResult
public enum StopEngineResult
{
    RESULT_GREAT = 1,
    RESULT_GOOD = 2,
    RESULT_BAD = 4
}
