/*
 * Runs a grid puzzle in which the player drops blocks into slots to connect a start row on the
 * left to an end row on the right. Each stage builds a 6x6 or 8x8 grid of cloned slot objects,
 * marks hurdle cells from fixed tables, and deals block types from a fixed per-stage sequence into
 * a current block and three previews. Every placement goes through SetBridgeBlockToSlot, which
 * advances the block queue and then retraces the path from the start cell. A completed path or a
 * timer expiry ends the stage and adds a BridgeRecord. After the last stage the collected records
 * are posted as JSON.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using DG.Tweening;

public class Bridge : MonoBehaviour {

    public GameObject bridgeSlot;
    /// <summary>
    /// World-space size of one slot sprite, read once in Start; all grid, hurdle and start/end
    /// positions step by this amount per column and row.
    /// </summary>
    private Vector3 sizeSlot;

    public GameObject[] bridgeNextBlock;
    public GameObject bridgeBlock;
    public GameObject bridgeHurdle;
    public GameObject bridgeStartBlock;
    public GameObject bridgeEndBlock;
    public GameObject objTitleTimer;
    
    /// <summary>
    /// The clone the player is currently placing; it is replaced by a fresh clone of bridgeBlock
    /// each time a block is dealt.
    /// </summary>
    private GameObject currectBlock;
    
    /// <summary>
    /// Always allocated 8x8 and indexed [column, row]; on 6x6 stages only the first six columns and
    /// rows are filled, and the rest stay null.
    /// </summary>
    private GameObject[,] bridgeMapSlots;
    public int stage;
    /// <summary>
    /// Grid edge length, either 6 or 8, chosen in createBridgeBlock from the stage number.
    /// </summary>
    private int size;

    /// <summary>
    /// Lets the test-mode "a" key trigger the loading popup only once.
    /// </summary>
    private bool isSkipGame = true;
    /// <summary>
    /// Play stops once stage exceeds maxStage - 1; StartTutorialEndReadyIn can change both this and
    /// the starting stage.
    /// </summary>
    private int maxStage = 7;
    
    /// <summary>
    /// Per stage, up to ten hurdle cells as {column, row}; {9, 9} entries are padding that can
    /// never match a cell, since coordinates stay below 8.
    /// </summary>
    private int[,,] mapHurdle = new int[,,] { {{1, 3}, {9, 9}, {9, 9}, {9, 9}, {9, 9}, {9, 9}, {9, 9}, {9, 9}, {9, 9}, {9, 9}},
                                                  {{2, 0}, {3, 5}, {9, 9}, {9, 9}, {9, 9}, {9, 9}, {9, 9}, {9, 9}, {9, 9}, {9, 9}},
                                                  {{3, 3}, {3, 4}, {4, 3}, {4, 4}, {9, 9}, {9, 9}, {9, 9}, {9, 9}, {9, 9}, {9, 9}},
                                                  {{2, 1}, {6, 2}, {1, 5}, {5, 6}, {9, 9}, {9, 9}, {9, 9}, {9, 9}, {9, 9}, {9, 9}},
                                                  {{2, 0}, {5, 0}, {2, 3}, {5, 3}, {2, 4}, {5, 4}, {2, 7}, {5, 7}, {9, 9}, {9, 9}},
                                                  {{2, 2}, {4, 2}, {3, 3}, {5, 3}, {4, 5}, {6, 5}, {3, 6}, {5, 6}, {9, 9}, {9, 9}},
                                                  {{2, 1}, {2, 2}, {5, 2}, {5, 3}, {3, 3}, {3, 4}, {1, 4}, {1, 5}, {4, 5}, {4, 6}}};
    /// <summary>
    /// Per stage, {start row, end row}; the start is on the left edge and the end on the right
    /// edge.
    /// </summary>
    private int[,] mapStartEnd = new int[,] { {0, 5}, {0, 5}, {4, 3}, {1, 6}, {4, 3}, { 6, 1 }, { 1, 6 } };

    /// <summary>
    /// Position within the current stage's row of randomBlock; it wraps at 21 and is reset to 0 by
    /// nextStage.
    /// </summary>
    private int index_random;
    public bool isEnable;
    /// <summary>
    /// Fixed block-type sequence of 21 entries per stage, so every run of a stage deals the same
    /// order; values 1 to 6 are two-sided pieces and 7 is the cross.
    /// </summary>
    private int[,] randomBlock = new int[,] {
    		{ 1, 2, 6, 7, 6, 3, 7, 5, 7, 3, 1, 5, 7, 7, 1, 4, 7, 2, 1, 3, 6 },
            { 1, 2, 7, 3, 5, 6, 4, 3, 2, 5, 7, 6, 4, 1, 5, 4, 7, 2, 1, 3, 6 },
            { 7, 1, 6, 3, 4, 5, 2, 1, 5, 4, 2, 6, 7, 3, 2, 3, 1, 7, 5, 6, 4 },
            { 1, 3, 7, 6, 2, 5, 4, 5, 2, 6, 3, 4, 7, 1, 6, 5, 4, 7, 2, 1, 3 },
            { 4, 7, 5, 2, 3, 6, 1, 7, 1, 3, 2, 5, 6, 4, 3, 7, 6, 4, 5, 1, 2 },
            { 4, 1, 7, 2, 6, 3, 5, 2, 7, 4, 5, 6, 1, 3, 7, 5, 1, 4, 3, 2, 6 },
            { 3, 5, 1, 6, 4, 7, 2, 5, 1, 2, 4, 7, 3, 6, 7, 2, 1, 4, 5, 3, 6 }
    }; // [stage,index]

    private BridgeRecordList recordList;
    /// <summary>
    /// Accumulates tryCount and correctCount for the stage in progress; they are copied into a new
    /// BridgeRecord when the stage ends.
    /// </summary>
    private BridgeRecord tempRecord;

    /// <summary>
    /// Passed to the timer bar as its target, and used as the elapsed time for a timed-out stage.
    /// </summary>
    private float maxTimerTime = 180;
    /// <summary>
    /// Set when a stage is solved or times out, so later placements and timer callbacks are ignored
    /// until nextStage clears it.
    /// </summary>
    private bool isGameOver;

    private TitleTimeBar objTitleTimer_TitleBar;

    /// <summary>
    /// Slots are created later in createBridgeBlock, so this only caches the timer component, the
    /// slot size and the empty record list.
    /// </summary>
    void Start() {
        objTitleTimer_TitleBar = objTitleTimer.GetComponent<TitleTimeBar>();
        objTitleTimer_TitleBar.setTargetTimer(maxTimerTime);

        sizeSlot = bridgeSlot.GetComponent<SpriteRenderer>().bounds.size;

        bridgeMapSlots = new GameObject[8,8];
        stage = 0;
        recordList = new BridgeRecordList();
        recordList.recordResult = new List<BridgeRecord>();
        tempRecord = new BridgeRecord();
    }


    // Update is called once per frame
    void Update() {
        // Test-only keys: escape quits, and "a" fades in the loading popup once.
        if (GameData.Instance.isTest) {
            if (Input.GetKey("escape")) {
                Application.Quit();
            }
            else if(Input.GetKey("a")) {
                if (isSkipGame) {
                    isSkipGame = false;
                    DOTween.Play("LoadingPopup_FadeIn");
                }
            }
        }
    }

    public void StartTutorialStage() {
        StartCoroutine(createBridgeBlock());
    }

    /// <summary>
    /// Stage 0 plays the fade-in tween for the first time; later stages restart it with its delay
    /// included, so it replays from the beginning.
    /// </summary>
    public void StartStage() {
        if (size == 8) {
            if (stage == 0) {
                DOTween.Play("BridgeMap8xFadeIn"); // first start pattern
            }
            else {
                DOTween.Restart("BridgeMap8xFadeIn", true); // next pcs
            }
        } else {
            if (stage == 0) {
                DOTween.Play("BridgeMap6xFadeIn"); // first start pattern
            }
            else {
                DOTween.Restart("BridgeMap6xFadeIn", true); // next pcs
            }
        }

        isEnable = true;
    }

    /// <summary>
    /// Reads the next type from the current stage's row. For example, stage 0 deals 1, 2, 6, 7 as
    /// its first four values.
    /// </summary>
    private int getRandomBlock() {
        int result = randomBlock[stage, index_random];
        index_random++;

        // Wraps after the 21st value, so the sequence repeats rather than running past the row.
        if (index_random >= 21) {
            index_random = 0;
        }

        return result;
    }

    /// <summary>
    /// Takes four values: the first goes to the current block template, the next three fill the
    /// previews in order.
    /// </summary>
    private void InitNextBlocks() {
        bridgeBlock.GetComponent<BridgeBlock>().SetTypeBlock(getRandomBlock());

        for (int i = 0; i < 3; i++) {
            int type = getRandomBlock();
            bridgeNextBlock[i].GetComponent<BridgeNextBlock>().SetTypeBlock(type);
        }

        bridgeBlock.GetComponent<SpriteRenderer>().DOPlay();
        // The clone, not the template, becomes the placeable block; the template keeps serving as
        // the source for later clones.
        currectBlock = Instantiate(bridgeBlock);
        currectBlock.GetComponent<BridgeBlock>().SetSprBlock();
    }

    /// <summary>
    /// Advances the queue: preview 0 becomes the current block, previews 1 and 2 shift down, and
    /// only the last preview draws a new type.
    /// </summary>
    public void NextNextBlock() {
        int nextTypeBlock = bridgeNextBlock[0].GetComponent<BridgeNextBlock>().typeBlock;
        bridgeBlock.GetComponent<BridgeBlock>().SetTypeBlock(nextTypeBlock);
        bridgeBlock.GetComponent<SpriteRenderer>().DOPlay();

        currectBlock = Instantiate(bridgeBlock);
        currectBlock.GetComponent<BridgeBlock>().SetSprBlock();

        // The ascending order matters: each preview reads its right neighbour before that
        // neighbour is overwritten.
        for (int i = 0; i < 3; i++) {
            int type = 0;

            if (i == 2) {
                type = getRandomBlock();
            }
            else {
                type = bridgeNextBlock[i + 1].GetComponent<BridgeNextBlock>().typeBlock;
            }

            bridgeNextBlock[i].GetComponent<BridgeNextBlock>().SetTypeBlock(type);
        }
    }

    /// <summary>
    /// 블록맵 초기화
    /// </summary>
    private IEnumerator createBridgeBlock() {
        // Counts restart for each stage built; tryCount grows on every placement and correctCount
        // is recomputed on each trace.
        tempRecord.tryCount = 0;
        tempRecord.correctCount = 0;

        InitNextBlocks();

        // stage set
        if (stage == 0 || stage == 1) {
            size = 6;
        }
        else {
            size = 8;
        }

        // Top-left slot centre for each grid size; columns advance along +x and rows along -y from
        // here.
        float offset_x = 0;
        float offset_y = 0;
        if (size == 8) {
            offset_x = -2.44f;
            offset_y = 1.72f;
        }
        else if (size == 6) {
            offset_x = -1.758884f;
            offset_y = 1.049f;
        }

        StringBuilder objName = new StringBuilder();

        for (int x = 0; x < size; x++) {
            for (int y = 0; y < size; y++) {
                // The slot template itself is renamed and reconfigured before each Instantiate, so
                // every clone copies the values set at that moment.
                objName.Length = 0;
                objName.AppendFormat("Bridge_Slot_{0}_{1}", x, y);
                bridgeSlot.name = objName.ToString();

                // The delay equals the column number, so slots in the same column share it.
                bridgeSlot.GetComponent<BridgeSlot>().delay = x;
                // Row-major index; on a 6x6 grid, column 2 and row 3 give 2 + 3 * 6 = 20.
                bridgeSlot.GetComponent<BridgeSlot>().index = x + y * size;

                bridgeMapSlots[x, y] = null;

                // hurdle set
                for (int i = 0; i < 10; i++) {
                    // Scans the stage's ten pairs and stops at the first match; a cell that
                    // matches none ends with isHurdle false from the last comparison.
                    if (mapHurdle[stage, i, 0] == x && mapHurdle[stage, i, 1] == y) { // hurdle
                        bridgeSlot.GetComponent<BridgeSlot>().objHurdle = Instantiate(bridgeHurdle, new Vector3(offset_x + x * sizeSlot.x, offset_y - y * sizeSlot.y, 10), Quaternion.identity);
                        bridgeSlot.GetComponent<BridgeSlot>().isHurdle = true;
                        break;
                    }
                    else {
                        bridgeSlot.GetComponent<BridgeSlot>().isHurdle = false;
                    }
                }

                // hurdle set (case 8x8)
                if (size == 8) {
                    // On 8x8 stages, column 0 of the start row and column 7 of the end row are
                    // flagged as hurdles; the trace then starts at column 1 and finishes on
                    // reaching column 7.
                    if (x == 0 && mapStartEnd[stage, 0] == y) {
                        bridgeSlot.GetComponent<BridgeSlot>().isHurdle = true;
                    }

                    if (x == (size - 1) && mapStartEnd[stage, 1] == y) {
                        bridgeSlot.GetComponent<BridgeSlot>().isHurdle = true;
                    }
                }

                // The clone is placed at the same position the hurdle sprite for this cell would
                // use, at z = 10.
                bridgeMapSlots[x, y] = Instantiate(bridgeSlot, new Vector3(offset_x + x * sizeSlot.x, offset_y - y * sizeSlot.y, 10), Quaternion.identity);
            }
        }

        // start/end setting
        float offset_start_x = -2.790f;
        // Start and end blocks sit just outside the grid's left and right edges and are moved down
        // by their table row times the slot height.
        float offset_end_x = 2.809999f;
        float offset_startend_y = 1.72f;
        if (size == 6) {
            offset_start_x = -2.80555440f;
            offset_end_x = 2.78444580f;
            offset_startend_y = 1.05018210f;
        }

        bridgeStartBlock.GetComponent<Transform>().position = new Vector3(offset_start_x, offset_startend_y - (mapStartEnd[stage, 0] * sizeSlot.y), 10);
        bridgeEndBlock.GetComponent<Transform>().position = new Vector3(offset_end_x, offset_startend_y - (mapStartEnd[stage, 1] * sizeSlot.y), 10);

        // Same first-play versus restart pattern as StartStage, so the hurdle fade replays for
        // every later stage.
        if (stage == 0) {
            DOTween.Play("BridgeHurdleFadeIn"); // first start pattern
        }
        else {
            DOTween.Restart("BridgeHurdleFadeIn", true); // next pcs
        }

        // Everything above runs synchronously when the coroutine is started, so the grid exists as
        // soon as StartCoroutine returns.
        yield return null;
    }

    /// <summary>
    /// Traces the path from the start cell after each placement, lighting matched slots, and ends
    /// the stage when the path reaches the exit. Clearing all slot sprites first means only the
    /// current path stays lit.
    /// </summary>
    public void startConntectBridge() {
        if (isGameOver) {
            return;
        }

        tempRecord.tryCount++;
        tempRecord.correctCount = 0;

        // Indexed by block type; each row holds the two sides a piece connects, using the same
        // direction codes as the trace. Row 0 is unused, since type 0 breaks the loop.
        int[,] blockType = new int[,] { {0, 0}, {1, 4}, {2, 4}, {2, 3}, {1, 3}, {1, 2}, {3, 4} };

        for (int x = 0; x < size; x++) {
            for (int y = 0; y < size; y++) {
                bridgeMapSlots[x, y].GetComponent<BridgeSlot>().SetBlockSpr(false);
            }
        }

        // The trace starts one column in on 8x8 grids, because column 0 of the start row is
        // blocked there.
        int x_index = 0; // forward
        int y_index;
        int index;
        bool isCorrect = false;

        if (size == 8) {
            x_index = 1; // forward
        }

        // start
        index = 2; // 1=up, 2=down, 3=left, 4=right
        // The trace always enters the first cell moving in direction 2, which increases the
        // column.
        y_index = mapStartEnd[stage, 0]; // 경로 시작점

        // end
        bool isEnd = false;
        // The goal lies just past column 5 on a 6x6 grid, and at column 7, the blocked end cell,
        // on an 8x8 grid.
        int xEnd = 6; // 도착 x 좌표
        int yEnd = mapStartEnd[stage, 1]; // 도착위치 좌표
        if (size == 8) {
            xEnd = 7;
        }

        isEnd = false;
        bridgeStartBlock.GetComponent<BridgeStartBlock>().SetSprBlock(0);
        bridgeEndBlock.GetComponent<BridgeEndBlock>().SetSprBlock(0);

        // Each pass checks one cell and moves one step; the loop leaves on a mismatch, an empty
        // cell, leaving the grid, or success.
        while (true) {
            // The bounds check happens only at the top of a pass, so a move onto the goal column
            // is tested for success first; on 6x6 that is column 6, outside the grid.
            if (x_index < 0 || x_index >= size || y_index < 0 || y_index >= size) {
                isCorrect = false;
                break;
            } // base

            int bridgeType = bridgeMapSlots[x_index, y_index].GetComponent<BridgeSlot>().GetTypeBlock();
            isCorrect = false;

            Debug.Log("start blockType: " + bridgeType.ToString() + ", index: " + index.ToString());

            int xx = x_index;
            int yy = y_index;

            // A cross passes straight through: direction 1 decreases the column, 2 increases it, 3
            // decreases the row, and 4 increases the row.
            if(bridgeType == 7) { // cross block
                isCorrect = true;

                if (index == 1) { // 1=up, 2=down, 3=left, 4=right
                    x_index--;
                }
                else if (index == 2) {
                    x_index++;
                }
                else if (index == 3) {
                    y_index--;
                }
                else if (index == 4) {
                    y_index++;
                }

                bridgeMapSlots[xx, yy].GetComponent<BridgeSlot>().SetBlockSpr(isCorrect);
            }
            else if(bridgeType > 0 && bridgeType < 7) {
                // Tests each side of the piece against the opposite of the entry direction (1
                // against 2, 3 against 4); the other side becomes the exit.
                int nextIndex = 0;
                for(int j=0; j<2; j++) {
                    int side = blockType[bridgeType, j]; // j=0 before block, j=1 next block
                    if(index == 1 && side == 2) { // 1=up, 2=down, 3=left, 4=right
                        isCorrect = true;
                    }
                    else if(index == 2 && side == 1) {
                        isCorrect = true;
                    }
                    else if(index == 3 && side == 4) {
                        isCorrect = true;
                    }
                    else if(index == 4 && side == 3) {
                        isCorrect = true;
                    }
                    else {
                        nextIndex = side;
                    }

                    // If side 0 matches, index briefly becomes 0, then side 1 is recorded and
                    // copied. For example, entering with 2 into type 4 {1, 3} leaves index 3, so
                    // the next step decreases the row.
                    if(isCorrect) {
                        index = nextIndex;
                    }

                    bridgeMapSlots[xx, yy].GetComponent<BridgeSlot>().SetBlockSpr(isCorrect);
                }

                // This moves even when neither side matched; the pass then ends at the !isCorrect
                // break, so the moved position is never used.
                if(nextIndex == 1) {
                    x_index--;
                }
                else if(nextIndex == 2) {
                    x_index++;
                }
                else if(nextIndex == 3) {
                    y_index--;
                }
                else if(nextIndex == 4) {
                    y_index++;
                }
            }
            else {
                // Type 0, meaning no block in the slot, or any other value outside 1 to 7, ends
                // the trace as a failure.
                isCorrect = false;
                break;
            }

            Debug.Log("end blockType: " + bridgeType.ToString() + ", index: " + index.ToString());

            // The start block lights once, on the first cell that connects.
            if (isCorrect && !isEnd) {
                bridgeStartBlock.GetComponent<BridgeStartBlock>().SetSprBlock(1);
                isEnd = true;
            }

            // Counts connected cells on this trace only, since it is reset to 0 at every call.
            if (isCorrect) {
                tempRecord.correctCount++;
            }

            // Success means the step out of a connected cell lands on the goal column and end row
            // while still moving in direction 2.
            if (isCorrect && xEnd == x_index && yEnd == y_index && index == 2) { // index=2, down way
                isGameOver = true;
                isEnable = false;
                bridgeEndBlock.GetComponent<BridgeEndBlock>().SetSprBlock(1);

                objTitleTimer_TitleBar.StopTimer();
                // Stage 0 is solved without adding a record or playing the "Good" tween.
                if (stage > 0) {
                    BridgeRecord bData = new BridgeRecord();
                    bData.No = stage;
                    bData.isCorrect = 1;
                    // Elapsed time is the target minus the bar's current time; for example, 180 -
                    // 130 = 50.
                    bData.elapsedTime = (int)maxTimerTime - objTitleTimer_TitleBar.getCurrentTime();
                    bData.tryCount = tempRecord.tryCount;
                    bData.correctCount = tempRecord.correctCount;
                    recordList.recordResult.Add(bData);

                    DOTween.Play("GoodFadeIn");
                    DOTween.Restart("GoodFadeIn", true);
                }
                break;
            }
            
            // A failed cell stops the trace, leaving lit only the cells before it.
            if(!isCorrect) {
                break;
            }
        }
    }

    /// <summary>
    /// Uses the same play-first, restart-later pattern, keyed on stage 0 and the current grid size.
    /// </summary>
    public void ObjectFadeOut() {
        if (stage == 0) {
            DOTween.Play("BlockSlotFadeOut");

            if (size == 8) {
                DOTween.Play("BridgeMap8xFadeOut"); // first start pattern
            }
            else {
                DOTween.Play("BridgeMap6xFadeOut"); // first start pattern
            }
        }
        else {
            DOTween.Restart("BlockSlotFadeOut", true); // next pcs
            if (size == 8) {
                DOTween.Restart("BridgeMap8xFadeOut", true); // next pcs
            }
            else {
                DOTween.Restart("BridgeMap6xFadeOut", true); // next pcs
            }
        }
    }

    /// <summary>
    /// Destroys the placed blocks, hurdles and slots of the finished grid, then either finishes the
    /// session or sets up the next stage.
    /// </summary>
    public void nextStage() {
        Destroy(currectBlock);

        for (int x = 0; x < size; x++) {
            for (int y = 0; y < size; y++) {
                if (bridgeMapSlots[x, y]) {
                    if (bridgeMapSlots[x, y].GetComponent<BridgeSlot>().objBlock) {
                        Destroy(bridgeMapSlots[x, y].GetComponent<BridgeSlot>().objBlock);
                        bridgeMapSlots[x, y].GetComponent<BridgeSlot>().objBlock = null;
                    }

                    if (bridgeMapSlots[x,y].GetComponent<BridgeSlot>().objHurdle) {
                        Destroy(bridgeMapSlots[x, y].GetComponent<BridgeSlot>().objHurdle);
                        bridgeMapSlots[x,y].GetComponent<BridgeSlot>().objHurdle = null;
                    }

                    Destroy(bridgeMapSlots[x,y]);
                    bridgeMapSlots[x, y] = null;
                }
            }
        }

        bridgeStartBlock.GetComponent<BridgeStartBlock>().SetSprBlock(0);
        bridgeEndBlock.GetComponent<BridgeEndBlock>().SetSprBlock(0);

        // Each stage deals from the start of its own row of randomBlock.
        index_random = 0;
        stage++;

        // Once the last stage is passed, every collected record is serialized with JsonUtility and
        // handed to NetworkHttp.
        if(stage > (maxStage - 1)) {
            string json = JsonUtility.ToJson(recordList);
            Debug.Log(json);
            NetworkHttp.Instance.SetPostJsonData(json);

            DOTween.Play("LoadingPopup_FadeIn");
        }
        else {
            isGameOver = false;

            // From stage 2 on, the next grid follows the ready delay; stage 1, right after stage
            // 0, returns control to the tutorial object instead.
            if (stage > 1) {
                StartCoroutine("startReadyIn");
            }
            else {
                GameObject.Find("Tutorial").GetComponent<Bridge_Tutorial>().CallbackBlank();
            }
        }
    }

    /// <summary>
    /// Package 2 plays stages 1 to 4 and package 3 plays stages 3 to 6; other packages keep the
    /// current stage and maxStage.
    /// </summary>
    public void StartTutorialEndReadyIn() {
        if(GameData.Instance.GetPackage() == 2) {
            stage = 1;
            maxStage = 5;
        }
        else if(GameData.Instance.GetPackage() == 3) {
            stage = 3;
            maxStage = 7;
        }

        StartCoroutine("startReadyIn");
    }

    /// <summary>
    /// Started by name through StartCoroutine. It waits one second, then resets the timer and
    /// builds the grid before playing the ready tween.
    /// </summary>
    private IEnumerator startReadyIn() {
        yield return new WaitForSeconds(1.0f);
        objTitleTimer_TitleBar.InitTimer();
        StartCoroutine(createBridgeBlock());

        DOTween.Play("ReadyIn");
        DOTween.Restart("ReadyIn", true);
    }

    /// <summary>
    /// Marks the stage over and records a failure using the full timer length. Unlike success, this
    /// also records stage 0.
    /// </summary>
    public void timerOver() {
        if (isGameOver) {
            return;
        }

        isGameOver = true;
        isEnable = false;

        objTitleTimer_TitleBar.StopTimer();
        
        if (stage == 0) {
            DOTween.Play("TimeOver");
        }
        else {
            DOTween.Restart("TimeOver", true);
        }
        
        BridgeRecord bData = new BridgeRecord();
        bData.No = stage;
        bData.isCorrect = 0;
        bData.elapsedTime = (int)maxTimerTime;
        bData.tryCount = tempRecord.tryCount;
        bData.correctCount = tempRecord.correctCount;
        recordList.recordResult.Add(bData);
    }

    #region Sorting Layer

    /// <summary>
    /// In tutorial mode every slot moves to the "Tutorial" layer and is flagged isHurdle; switching
    /// back restores the layer and order but leaves those flags set.
    /// </summary>
    public void SetBridgeSlotSortingLayer(bool isTutorial) {
        for (int x =0; x<size; x++) {
            for(int y=0; y<size; y++) {
                if (bridgeMapSlots[x,y]) {
                    if (isTutorial) {
                        bridgeMapSlots[x, y].GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
                        bridgeMapSlots[x, y].GetComponent<SpriteRenderer>().sortingOrder = 2;

                        // Every slot is flagged this way; the overload below clears the flag one
                        // cell at a time.
                        bridgeMapSlots[x, y].GetComponent<BridgeSlot>().isHurdle = true;
                    }
                    else {
                        bridgeMapSlots[x, y].GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
                        bridgeMapSlots[x, y].GetComponent<SpriteRenderer>().sortingOrder = 1;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Tutorial mode clears isHurdle on one cell. Otherwise it sets the flag again and puts any
    /// block placed there on the "GameObject" layer at order 3.
    /// </summary>
    public void SetBridgeSlotSortingLayer(int x, int y, bool isTutorial) {
        if (bridgeMapSlots[x,y]) {
            if (isTutorial) {
                bridgeMapSlots[x, y].GetComponent<BridgeSlot>().isHurdle = false;
            }
            else {
                bridgeMapSlots[x, y].GetComponent<BridgeSlot>().isHurdle = true;

                if(bridgeMapSlots[x,y].GetComponent<BridgeSlot>().objBlock) {
                    bridgeMapSlots[x,y].GetComponent<BridgeSlot>().objBlock.GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
                    bridgeMapSlots[x,y].GetComponent<BridgeSlot>().objBlock.GetComponent<SpriteRenderer>().sortingOrder = 3;
                }
            }
        }
    }

    /// <summary>
    /// Both modes use order 3; only the layer name differs.
    /// </summary>
    public void SetBridgeBlockSortingLayer(bool isTutorial) {
        if (currectBlock) {
            if (isTutorial) {
                currectBlock.GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
                currectBlock.GetComponent<SpriteRenderer>().sortingOrder = 3;
            }
            else {
                currectBlock.GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
                currectBlock.GetComponent<SpriteRenderer>().sortingOrder = 3;
            }
        }
    }

    #endregion

    /// <summary>
    /// A null slot, such as a cell beyond 6 on a 6x6 stage, is ignored; indices outside 0 to 7
    /// throw, because the array is 8x8.
    /// </summary>
    public void SetBridgeBlockToSlot(int x, int y) {
        if (bridgeMapSlots[x, y]) {
            currectBlock.transform.position = bridgeMapSlots[x, y].transform.position;
            bridgeMapSlots[x, y].GetComponent<BridgeSlot>().objBlock = currectBlock;
            currectBlock.GetComponent<BridgeBlock>().isEnable = false;
            // The placed block is kept by the slot and disabled before a new current block is
            // dealt; the trace then runs against the updated grid.
            NextNextBlock();
            startConntectBridge();
        }
    }
}
