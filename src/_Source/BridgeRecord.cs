/// <summary>
/// Serializable per-stage result row holding correctness, elapsed time, try count and correct
/// count.
/// </summary>
[System.Serializable]
public class BridgeRecord
{
    public int No;              // 몇 번째 스테이지인지
    public int isCorrect;       
    public int elapsedTime;
    public int tryCount;
    public int correctCount;
}
