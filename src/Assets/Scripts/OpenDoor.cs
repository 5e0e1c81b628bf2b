/*
 * Runs a number-grid puzzle. Each stage lays out a 3x3 board of fixed numbers and open slots, and
 * the player drags numbered tiles into the slots until every row and every column adds up to the
 * stage's target. createOpenDoorNumber builds the board from mapNumber and fills the nine tiles
 * from tierNumberList. OpenDoorButton calls checkCorrect after each drop, and either checkCorrect
 * or timerOver closes the stage and may append an OpenDoorRecord. nextStage then tears the board
 * down and advances stage. It builds the next board, hands stage 1 to OpenDoor_Tutorial, or
 * serializes all records for NetworkHttp once stage passes maxStage - 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class OpenDoor : MonoBehaviour
{
    /// <summary>
    /// Static, so the value TutorialStartReadyIn writes is shared by every OpenDoor and outlives
    /// this instance; nextStage ends the run once stage reaches it.
    /// </summary>
    static int maxStage = 9;

    public GameObject DoorSlot;
    public GameObject DoorNumber;
    public GameObject objTitleTimer;
    public GameObject[] objTotalNumber;
    public GameObject[] objNumberButton;
    /// <summary>
    /// Shared drag flag: OpenDoorButton clears it when a tile is picked up and sets it after a drop
    /// into an occupied slot, and while it is true a tile leaving a slot trigger keeps its drop
    /// target.
    /// </summary>
    public bool isSwapping;

    private int stage;
    private bool isGameOver;
    /// <summary>
    /// Cells are indexed [x, y] (column, row), while mapNumber is read as [stage, y, x]; for each
    /// cell one of doorNumberSlots and doorNumberNumber holds the spawned object and the other is
    /// null.
    /// </summary>
    private GameObject[,] doorNumberSlots;
    private GameObject[,] doorNumberNumber;

    /// <summary>
    /// Target sum per stage, shown in both total texts and compared against each row and each
    /// column in checkCorrect.
    /// </summary>
    private int[] questionNumber = new int[] {12, 12, 12, 15, 15, 15, 15, 15, 30};

    /// <summary>
    /// Board layout as [stage, row, column]; -1 marks an open slot the player fills, any other
    /// value is a fixed number counted as is. Example: stage 0 row 1 is 3 + slot + 7, so the slot
    /// needs 2 to reach the target 12, and column 1 gives 6 + slot + 4, which also needs 2.
    /// </summary>
    private int[,,] mapNumber = new int[,,]{
        {
            {1, 6, 5},
            {3, -1, 7},
            {8, 4, 0}
        },
        {
            {1, 8, 3},
            {6, 4, 2},
            {5, 0, -1}
        },
        {
            {7, 2, 3},
            {0, 4, 8},
            {5, -1, -1}
        },
        {
            {4, 8, 3},
            {9, 1, -1},
            {2, -1, 7}
        },
        {
            {7, -1, 2},
            {3, 8, -1},
            {5, -1, 9}
        },
        {
            {1, -1, 9},
            {-1, 3, -1},
            {6, -1, 2}
        },
        {
            {2, -1, 9},
            {-1, -1, -1},
            {6, -1, 1}
        },
        {
            {3, -1, -1},
            {-1, 1, -1},
            {4, -1, -1}
        },
        {
            {16, -1, 12},
            {-1, -1, -1},
            {6, -1, 14}
        }        
    };

    /// <summary>
    /// Values of the nine draggable tiles for each tier from GetCurrentTier; row 0 covers stages 0
    /// to 2, row 1 stages 3 to 7, row 2 stage 8 and later.
    /// </summary>
    private int[,] tierNumberList = new int[,] {
        {0, 1, 2, 3, 4, 5, 6, 7, 8},
        {1, 2, 3, 4, 5, 6, 7, 8, 9},
        {2, 4, 6, 8, 10, 12, 14, 16, 18}
    };

    public bool isEnable;
    /// <summary>
    /// In stage 0 only the tile whose number equals this value reacts to input.
    /// </summary>
    public int tutorialMoveEnableNumber = 2;
    /// <summary>
    /// Lets the test-mode 'a' shortcut fire the loading popup only once.
    /// </summary>
    private bool isSkipGame = true;

    private float maxTimerTime = 120f;
    /// <summary>
    /// Read from the DoorNumber template sprite in Start: its bounds give the cell spacing and its
    /// position gives the top-left cell of the board.
    /// </summary>
    private Vector3 sizeNumber;
    private Vector3 postionNumber;

    private TitleTimeBar objTitleTimer_TitleBar;

    private OpenDoorRecordList recordList;
    /// <summary>
    /// Starts at 1 and rises by one for each completely filled but wrong board; nextStage resets it
    /// to 1.
    /// </summary>
    private int tryCount = 1;
    /// <summary>
    /// True once a drop has been checked since the stage began or since the last wrong full board;
    /// timerOver uses it to take back a try the player never acted on.
    /// </summary>
    private bool isFirstMove;

    // Start is called before the first frame update
    void Start()
    {
        objTitleTimer_TitleBar = objTitleTimer.GetComponent<TitleTimeBar>();
        objTitleTimer_TitleBar.setTargetTimer(maxTimerTime);

        sizeNumber = DoorNumber.GetComponent<SpriteRenderer>().bounds.size;
        postionNumber = DoorNumber.GetComponent<SpriteRenderer>().transform.position;

        doorNumberSlots = new GameObject[3,3];
        doorNumberNumber = new GameObject[3,3];

        stage = 0;

        recordList = new OpenDoorRecordList();
        recordList.recordResult = new List<OpenDoorRecord>();

        // A coroutine runs synchronously up to its first yield, and this one yields only at its
        // end, so the board exists as soon as StartCoroutine returns.
        StartCoroutine(createOpenDoorNumber());
    }

    /// <summary>
    /// Builds four records with random values (No 1 to 4, elapsed 20 to 79 because the int overload
    /// of Random.Range excludes its maximum, isCorrect 0 or 1), appends them to recordList and
    /// posts the JSON as an OpenDoor result.
    /// </summary>
    void TestServerSend()
    {
        for(int i = 1; i < 5; i++)
        {
            OpenDoorRecord openDoorRecord = new OpenDoorRecord();
            openDoorRecord.No = i;
            openDoorRecord.elapsedTime = UnityEngine.Random.Range(20, 80);
            openDoorRecord.isCorrect = UnityEngine.Random.Range(0, 2);
            recordList.recordResult.Add(openDoorRecord);
        }

        string json = JsonUtility.ToJson(recordList);
        Debug.Log(json);
        NetworkHttp.Instance.SetPostJsonData(json);
        NetworkHttp.Instance.PostGameResult((int)Loading_SendData.MinigameType.OpenDoor);
    }

    public int GetStage()
    {
        return stage;
    }

    public int GetCurrentTier()
    {
        // Example: stage 5 falls in tier 1, so the tiles get the values 1 to 9.
        if(stage <= 2)
            return 0;
        else if(stage <= 7)
            return 1;
        else
            return 2;
    }

    public void SetEnableButtons()
    {
        isEnable = true;
    }

    public void StartStage()
    {
        // The first stage plays the tween; later stages restart it so it runs again from its
        // start.
        if(stage == 0)
            DOTween.Play("OpenDoorFadeIn");
        else
            DOTween.Restart("OpenDoorFadeIn");
    }

    IEnumerator createOpenDoorNumber()
    {
        StringBuilder objName = new StringBuilder();
        
        for(int y = 0; y < 3; y++)
        {
            for(int x = 0; x < 3; x++)
            {
                int number = mapNumber[stage, y, x];

                if (number == -1)
                {
                    // Setting Length to 0 empties the one StringBuilder reused for every cell
                    // name.
                    objName.Length = 0;
                    objName.AppendFormat("DoorSlot{0}_{1}", x, y);
                    // The template prefab itself is renamed and its OpenDoorSlot fields are set
                    // before Instantiate, so each clone copies that cell's name and indices. index
                    // is row-major: the cell at x 2, y 1 gets 5.
                    DoorSlot.name = objName.ToString();
                    DoorSlot.GetComponent<OpenDoorSlot>().index = x + y * 3;
                    DoorSlot.GetComponent<OpenDoorSlot>().index_x = x;
                    DoorSlot.GetComponent<OpenDoorSlot>().index_y = y;

                    // Cells step right by the sprite width and down by its height from the
                    // template position, with z fixed at 10.
                    GameObject target = Instantiate(DoorSlot, new Vector3(postionNumber.x + x * sizeNumber.x, postionNumber.y - y * sizeNumber.y, 10.0f), Quaternion.identity);
                    doorNumberSlots[x, y] = target;
                    doorNumberNumber[x, y] = null;
                }
                else
                {
                    objName.Length = 0;
                    objName.AppendFormat("DoorNumber{0}_{1}", x, y);
                    DoorNumber.name = objName.ToString();
                    DoorNumber.GetComponent<OpenDoorNumber>().number = number;

                    GameObject target = Instantiate(DoorNumber, new Vector3(postionNumber.x + x * sizeNumber.x, postionNumber.y - y * sizeNumber.y, 10.0f), Quaternion.identity);
                    // 처음 숫자 세팅
                    target.GetComponent<OpenDoorNumber>().SetSprNumber();

                    doorNumberSlots[x, y] = null;
                    doorNumberNumber[x, y] = target;
                }
            }
        }

        // 예시 3행(가로) 합이 총합
        objTotalNumber[0].GetComponent<Text>().text = questionNumber[stage].ToString();
        // 예시 3열(세로) 합이 총합
        objTotalNumber[1].GetComponent<Text>().text = questionNumber[stage].ToString();

        // 하단 숫자 세팅
        for(int i = 0; i < 9; i++)
        {
            // Example: in tier 2 tile i gets 2 * (i + 1), from 2 to 18.
            objNumberButton[i].GetComponent<OpenDoorButton>().number = tierNumberList[GetCurrentTier(), i];
            objNumberButton[i].GetComponent<OpenDoorButton>().SetSprImage();
        }

        yield return null;
    }

    /// <summary>
    /// Sends every tile back to its tray position and frees its slot, then re-enables input;
    /// nextStage disables input again right after calling it.
    /// </summary>
    public void InitNumberButtons()
    {
        for(int i = 0; i < 9; i++)
        {
            objNumberButton[i].GetComponent<OpenDoorButton>().InitButton();
        }

        isEnable = true;
    }

    // 정답 체크 콜백
    public void checkCorrect()
    {
        // Once a stage is solved or timed out, further drops are ignored until nextStage clears
        // isGameOver.
        if(isGameOver == true)
        {
            return;
        }

        isFirstMove = true;

        // Stays true only if all three rows and all three columns hit the target.
        bool isClear = true;

        // Stays true only while every open slot holds a tile; any slot reporting -1 from
        // GetNumberBlock clears it.
        bool isEmptySlot = true;

        // 오른쪽 예시 체크
        // 처음 row_1 계산
        for(int row = 0; row < 3; row++)
        {
            int sum = 0;

            for(int col = 0; col < 3; col++)
            {
                int number = mapNumber[stage, row, col];

                if(number == -1)
                {
                    if(doorNumberSlots[col, row] != null)
                    {
                        // The value of the tile seated in this slot is added to the row sum, and
                        // -1 is reported when the slot holds none.
                        int currentSlotNumber = doorNumberSlots[col, row].GetComponent<OpenDoorSlot>().GetNumberBlock();
                        sum += currentSlotNumber;

                        if(currentSlotNumber == -1)
                        {
                            isEmptySlot = false;
                        }
                    }
                }
                else
                {
                    sum += number;
                }
            }

            // Example: stage 0 row 0 is 1 + 6 + 5 = 12, so it matches without any tile.
            if(sum != questionNumber[stage])
            {
                isClear = false;
            }
        }

        // 왼쪽 예시 체크
        // 처음 col_1 계산
        for(int col = 0; col < 3; col++)
        {
            // Same sum as above, walking down each column instead of across each row.
            int sum = 0;

            for(int row = 0; row < 3; row++)
            {
                int number = mapNumber[stage, row, col];

                if(number == -1)
                {
                    if(doorNumberSlots[col, row] != null)
                    {
                        int currentSlotNumber = doorNumberSlots[col, row].GetComponent<OpenDoorSlot>().GetNumberBlock();
                        sum += currentSlotNumber;

                        if(currentSlotNumber == -1)
                        {
                            isEmptySlot = false;
                        }
                    }
                }
                else
                {
                    sum += number;
                }
            }

            if(sum != questionNumber[stage])
            {
                isClear = false;
            }
        }

        // 정답입니다.
        if(isClear)
        {
            isGameOver = true;
            isEnable = false;
            objTitleTimer_TitleBar.StopTimer();

            // A solved stage 0 is not recorded.
            if(stage > 0)
            {
                OpenDoorRecord openDoorRecord = new OpenDoorRecord();
                openDoorRecord.No = stage;
                // Elapsed time derived from the timer: if getCurrentTime returned 45, the record
                // holds 120 - 45 = 75.
                openDoorRecord.elapsedTime = (int)(maxTimerTime - objTitleTimer_TitleBar.getCurrentTime());
                openDoorRecord.isCorrect = 1;
                openDoorRecord.tryCount = tryCount;
                recordList.recordResult.Add(openDoorRecord);
                Debug.Log("tryCount: " + tryCount.ToString());
            }

            DOTween.Play("GoodFadeIn");
            // Restart rewinds the tween and plays it again, so it runs from its beginning on every
            // stage.
            DOTween.Restart("GoodFadeIn");
        }
        // 정답 아님
        else if(isEmptySlot)
        {
            tryCount++;
            isEnable = false;
            isFirstMove = false;
            DOTween.Play("Retry_FadeIn");
            DOTween.Restart("Retry_FadeIn");
        }

        Debug.Log("checkCorrect");
    }

    public void timerOver()
    {
        if(isGameOver == true)
        {
            return;
        }
        
        isGameOver = true;
        isEnable = false;

        // Example: one wrong full board raises tryCount to 2 and clears isFirstMove; if the timer
        // then runs out with no further drop, the record stores 1.
        if(!isFirstMove)
        {
            tryCount--;
        }

        // Unlike a solve, a timeout is recorded for any stage, with the full timer length as
        // elapsed time.
        OpenDoorRecord openDoorRecord = new OpenDoorRecord();
        openDoorRecord.No = stage;
        openDoorRecord.elapsedTime = (int)maxTimerTime;
        openDoorRecord.isCorrect = 0;
        openDoorRecord.tryCount = tryCount;
        recordList.recordResult.Add(openDoorRecord);
        Debug.Log("tryCount: " + tryCount.ToString());

        DOTween.Play("TimeOver");
        DOTween.Restart("TimeOver");
    }

    public void nextStage()
    {
        // The UnityEngine.Object bool check skips cells whose entry is null or already destroyed.
        for(int y = 0; y < 3; y++)
        {
            for(int x = 0; x < 3; x++)
            {
                if(doorNumberSlots[x, y])
                {
                    Destroy(doorNumberSlots[x, y]);
                    doorNumberSlots[x, y] = null;
                }

                if(doorNumberNumber[x, y])
                {
                    Destroy(doorNumberNumber[x, y]);
                    doorNumberNumber[x, y] = null;
                }
            }
        }

        InitNumberButtons();

        isEnable = false;
        isGameOver = false;
        tryCount = 1;
        isFirstMove = false;

        stage++;

        // Example: with maxStage 5 the run ends when stage reaches 5; the records go to
        // NetworkHttp, and the timer is not restarted because of the early return.
        if(stage > maxStage - 1)
        {
            string json = JsonUtility.ToJson(recordList);
            Debug.Log(json);
            NetworkHttp.Instance.SetPostJsonData(json);
            DOTween.Play("LoadingPopup_FadeIn");
            return;
        }

        // Stages 2 and up build their board after a 1.2 second delay; reaching stage 1 calls the
        // tutorial's CallbackBlank instead of building a board here.
        if(stage > 1)
        {
            StartCoroutine("startReadyIn");
        }
        else
        {
            GameObject.Find("Tutorial").GetComponent<OpenDoor_Tutorial>().CallbackBlank();
        }
        
        objTitleTimer_TitleBar.InitTimer();
    }

    IEnumerator startReadyIn()
    {
        yield return new WaitForSeconds(1.2f);
        
        StartCoroutine(createOpenDoorNumber());
        DOTween.Restart("ReadyIn");
    }

    public void TutorialStartReadyIn()
    {
        // Each package starts at a different stage and plays four stages before nextStage ends the
        // run: package 2 plays stages 3 to 6 and ends when stage reaches 7. Any other package
        // value keeps the current stage and maxStage.
        if(GameData.Instance.GetPackage() == 1)
        {
            stage = 1;
            maxStage = 5;
        }
        else if(GameData.Instance.GetPackage() == 2)
        {
            stage = 3;
            maxStage = 7;
        }
        else if(GameData.Instance.GetPackage() == 3)
        {
            stage = 5;
            maxStage = 9;
        }

        StartCoroutine(createOpenDoorNumber());
        DOTween.Restart("ReadyIn");
    }

    /// <summary>
    /// Moves every spawned cell onto the "Tutorial" sorting layer at order 3, or back to
    /// "GameObject", where numbers get order 1 so they draw above slots at order 0.
    /// </summary>
    public void SetTutorialNumberSlotLayer(bool isTutorial)
    {
        for(int y = 0; y < 3; y++)
        {
            for(int x = 0; x < 3; x++)
            {
                if(doorNumberSlots[x, y])
                {
                    if(isTutorial)
                    {
                        doorNumberSlots[x, y].GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
                        doorNumberSlots[x, y].GetComponent<SpriteRenderer>().sortingOrder = 3;
                    }
                    else
                    {
                        doorNumberSlots[x, y].GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
                        doorNumberSlots[x, y].GetComponent<SpriteRenderer>().sortingOrder = 0;
                    }
                }

                if(doorNumberNumber[x, y])
                {
                    if(isTutorial)
                    {
                        doorNumberNumber[x, y].GetComponent<SpriteRenderer>().sortingLayerName = "Tutorial";
                        doorNumberNumber[x, y].GetComponent<SpriteRenderer>().sortingOrder = 3;
                    }
                    else
                    {
                        doorNumberNumber[x, y].GetComponent<SpriteRenderer>().sortingLayerName = "GameObject";
                        doorNumberNumber[x, y].GetComponent<SpriteRenderer>().sortingOrder = 1;
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Test builds only: escape quits, and 'a' opens the loading popup once.
        if(GameData.Instance.isTest == true)
        {
            if(Input.GetKey("escape"))
            {
                Application.Quit();
            }
            else if(Input.GetKey("a"))
            {
                if (isSkipGame)
                {
                    isSkipGame = false;
                    DOTween.Play("LoadingPopup_FadeIn");
                }
            }
        }
    }
}
