/*
 * Runs a two-lane reaction game in which water and oil objects fall down lane 0 or lane 1 in the
 * order given by objProblemList, and the left or right mouse button judges what is in the matching
 * lane. StartCreateProblem begins a self-rescheduling CreateProblemObject coroutine that spawns
 * one object per step into the eight-slot objList. Update passes presses to CheckCollObject, which
 * scores Great, Good or Bad, plays feedback and destroys the object. Results go to record in the
 * normal round and to record2 in a faster second round that only packages from PACK_2 up reach.
 * StartLoadingData turns both into JSON for NetworkHttp.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tally of judgments for one round. JsonUtility writes these field names as JSON keys, so renaming
/// a field changes the posted payload.
/// </summary>
[System.Serializable]
public class StopEngineRecord
{
    public int great;
    public int good_click;
    public int good_noclick;
    public int bad;
    public int no;
}

/// <summary>
/// Payload built by StartLoadingData: tryCount and engineRecord describe the normal round, and
/// tryCount2 and engineRecord2 describe the high-speed round.
/// </summary>
[System.Serializable]
public class StopEngineRecordList
{
    public int tryCount;
    public int tryCount2;
    public List<StopEngineRecord> engineRecord;
    public List<StopEngineRecord> engineRecord2;
}

public class StopEngine : MonoBehaviour
{
    // 배경 물, 기름
    public GameObject[] OilWater;

    /// <summary>
    /// Indexed by lane (typeValve 0 or 1). Only a correct press rotates its lane's valve.
    /// </summary>
    public GameObject[] objValve; // 물 or 기름을 끊어줄 밸브
    /// <summary>
    /// Indexed by mouse button, so entry 0 is animated for button 0 and entry 1 for button 1.
    /// </summary>
    public GameObject[] objButton; // 버튼 누름에 따른 함수 호출 하려고

    /// <summary>
    /// Index 0 is the spawn point of lane 0 and index 1 of lane 1, whichever prefab is spawned.
    /// Both are read from the OilWater objects in Start.
    /// </summary>
    private Vector3[] basePosition;               // OilWater 생성 위치 값

    public GameObject objGood;

    public GameObject objBad;

    public GameObject objGreat;


    // Audio 관련
    public AudioClip[] audioClip;

    public GameObject objComboBox;

    // 타이틀 타이머
    public GameObject objTitleTimer;

    /// <summary>
    /// Gates all mouse input in Update. Each CreateProblemObject step sets it true, timerOver
    /// clears it, and the tutorial toggles it.
    /// </summary>
    public bool isEnable;

    private int[] countList = new int[4] { 35, 35, 35, 35 };
    /// <summary>
    /// Pool of at most eight live falling objects. A slot frees itself once its object is
    /// destroyed, because Unity's overloaded null check then treats it as null.
    /// </summary>
    private GameObject[] objList = new GameObject[8];
    private Vector3[] positionGood;
    private Vector3[] positionBad;

    /// <summary>
    /// Used as the duration argument of DOLocalMoveY, so it means seconds per fall, not speed. The
    /// value 7.6 s is lowered to 5.43 s for the high-speed round, which makes objects fall faster.
    /// </summary>
    private float dropSpeed = 7.6f;

    private TitleTimeBar objTitleTimer_TitleBar;

    /// <summary>
    /// countProblem stops at 99, so each round reads only rows 0 to 99 of objProblemList.
    /// </summary>
    private int maxProblemCount = 100;

    /// <summary>
    /// In column 0, values 1 and 3 spawn OilWater[1] (water) and values 2 and 4 spawn OilWater[0]
    /// (oil); values 1 and 2 use lane 0, and 3 and 4 use lane 1. Column 1 scales the wait before
    /// the next spawn, as traced in CreateProblemObject.
    /// </summary>
    private int[,] objProblemList =
    {
        // indexType, indexBlankTime
        {1, 0}, {3, 4}, {1, 0}, {3, 2}, {2, 0}, {4, 2}, {1, 3}, {1, 0}, {3, 4}, {1, 3},
        {2, 0}, {4, 4}, {3, 2}, {1, 0}, {4, 4}, {1, 0}, {3, 2}, {2, 0}, {4, 2}, {1, 0},
        {4, 2}, {1, 0}, {3, 2}, {1, 0}, {3, 2}, {2, 0}, {4, 3}, {3, 2}, {2, 0}, {4, 2},
        {1, 3}, {3, 3}, {1, 1}, {4, 1}, {2, 0}, {4, 2}, {2, 0}, {3, 2}, {1, 3}, {3, 3},
        {4, 2}, {2, 0}, {3, 2}, {2, 3}, {1, 0}, {4, 3}, {3, 1}, {1, 0}, {4, 2}, {2, 0},

        {3, 2}, {2, 3}, {1, 0}, {4, 3}, {4, 3}, {3, 2}, {2, 0}, {4, 2}, {2, 3}, {1, 0},
        {4, 3}, {3, 2}, {1, 0}, {4, 2}, {2, 0}, {3, 2}, {2, 3}, {1, 0}, {4, 3}, {4, 3},
        {3, 2}, {2, 0}, {4, 2}, {2, 3}, {1, 0}, {4, 3}, {3, 2}, {1, 0}, {4, 2}, {2, 0},
        {3, 2}, {2, 3}, {1, 0}, {4, 3}, {4, 3}, {3, 2}, {2, 0}, {4, 2}, {2, 3}, {1, 0},
        {4, 2}, {3, 2}, {1, 0}, {4, 2}, {2, 0}, {3, 2}, {2, 3}, {1, 0}, {4, 3}, {4, 3},
        {3, 2}, {2, 0}, {4, 4}
    };

    /// <summary>
    /// While true, only tutorialMouseButton is accepted, and StartGoodAnimation and AddRecordResult
    /// do nothing.
    /// </summary>
    public bool isTutorial = true;
    public bool isProblem = true;
    public int tutorialMouseButton = 0;

    /// <summary>
    /// Row read by the next CreateProblemObject step. It is reset to 0 when the high-speed round
    /// starts.
    /// </summary>
    private int countProblem;

    private int recordTotalCount;
    private int recordTotalCount2;

    private StopEngineRecordList recordList;
    private StopEngineRecord record;
    private StopEngineRecord record2;

    private AudioSource audioSource;

    private bool isSkipGame = true;

    /// <summary>
    /// Set by StartHighSpeedProblem. It routes records to record2 and switches CreateProblemObject
    /// to shorter waits and a timer-based stop.
    /// </summary>
    private bool isHighLevelMode = false;

    // Start is called before the first frame update
    private void Start()
    {
        // The title bar's target time is 286 s for packages from PACK_2 up and 180 s otherwise.
        objTitleTimer_TitleBar = objTitleTimer.GetComponent<TitleTimeBar>();

        // 패키지 선 택여부에 따라서 시간 다름
        if (GameData.Instance.GetPackage() >= (int) EnumPackageSet.PACK_2)
        {
            objTitleTimer_TitleBar.setTargetTimer(286.0f);
        }
        else
        {
            objTitleTimer_TitleBar.setTargetTimer(180.0f);
        }

        // 랜덤 시드
        Random.InitState((int) System.DateTime.Now.Ticks);

        // Spawn points are copied once from the current positions of the two OilWater objects.
        basePosition = new Vector3[2];
        basePosition[0] = OilWater[0].GetComponent<Transform>().position;
        basePosition[1] = OilWater[1].GetComponent<Transform>().position;

        positionGood = new Vector3[2];
        positionGood[0] = new Vector3(-2.57f, -1.29f, 10.0f);
        positionGood[1] = new Vector3(2.60f, -1.29f, 10.0f);

        positionBad = new Vector3[2];
        positionBad[0] = new Vector3(2.22f, -1.29f, 10.0f);
        positionBad[1] = new Vector3(-2.21f, -1.29f, 10.0f);

        audioSource = GetComponent<AudioSource>();

        // These objects must exist before the first press, because AddRecordResult writes into
        // record and record2 directly.
        recordList = new StopEngineRecordList();
        recordList.engineRecord = new List<StopEngineRecord>();
        recordList.engineRecord2 = new List<StopEngineRecord>();
        record = new StopEngineRecord();
        record2 = new StopEngineRecord();

        isProblem = true;
    }

    private void TestServerSend()
    {
        record.great = Random.Range(0, 20);
        record.good_click = Random.Range(0, 20);
        record.good_noclick = Random.Range(0, 20);
        record.bad = Random.Range(0, 20);
        record.no = Random.Range(0, 20);

        recordList.tryCount = 100;
        recordList.engineRecord.Add(record);

        string jsonData = JsonUtility.ToJson(recordList);
        Debug.Log(jsonData);

        NetworkHttp.Instance.SetPostJsonData(jsonData);
        NetworkHttp.Instance.PostGameResult((int)Loading_SendData.MinigameType.StopEngine);
    }

    // Update is called once per frame
    private void Update()
    {
        if (GameData.Instance.isTest)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.Quit();
            }
            else if (Input.GetKey(KeyCode.A) && isSkipGame)
            {
                isSkipGame = false;
                Cursor.visible = true;
                DOTween.Play("LoadingPopup_FadeIn");
            }
        }

        if (!isEnable)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            // During the tutorial, only the button the tutorial asks for is accepted; afterwards
            // both buttons are.
            if ((isTutorial && tutorialMouseButton == 0) || !isTutorial)
            {
                objButton[0].GetComponent<StopEngineButton>().StartPressButton();

                CheckCollObject(0);
            }
        }
        else if (Input.GetMouseButtonDown(1))
        {
            if ((isTutorial && tutorialMouseButton == 1) || !isTutorial)
            {
                objButton[1].GetComponent<StopEngineButton>().StartPressButton();

                CheckCollObject(1);
            }
        }
    }


    /// <summary>
    /// Shows Great or Good at the lane's positionGood, plays audioClip[0] and raises the combo.
    /// Calling Play followed by Restart(id, true) replays the tween from its start even if it
    /// already ran.
    /// </summary>
    public void StartGoodAnimation(int typeValve, bool isGreat)
    {
        if (isTutorial)
            return;

        if (isGreat)
        {
            objGreat.transform.position = positionGood[typeValve];
            DOTween.Play("StopEngineGreatFadeIn");
            DOTween.Restart("StopEngineGreatFadeIn", true);
        }
        else
        {
            objGood.transform.position = positionGood[typeValve];
            DOTween.Play("StopEngineGoodFadeIn");
            DOTween.Restart("StopEngineGoodFadeIn", true);
        }

        audioSource.clip = audioClip[0];
        audioSource.Play();

        objComboBox.GetComponent<StopEngineCombo>().AddComboCount();
    }

    /// <summary>
    /// The argument is a display index, not the pressed lane. CheckCollObject swaps it, so a wrong
    /// press in lane 0 shows Bad at positionBad[1] (x -2.21), on the same side as positionGood[0]
    /// (x -2.57). This method has no tutorial check, and it resets the combo.
    /// </summary>
    public void StartBadAnimation(int typeValve)
    {
        objBad.transform.position = positionBad[typeValve];
        DOTween.Play("StopEngineBadFadeIn");
        DOTween.Restart("StopEngineBadFadeIn", true);

        audioSource.clip = audioClip[1];
        audioSource.Play();

        objComboBox.GetComponent<StopEngineCombo>().ResetComboCount();
    }

    /// <summary>
    /// Judges every live object in the pressed lane, so one press can score several objects. An
    /// object inside the circle zone scores Great, and otherwise one inside the box zone scores
    /// Good, provided its typeObject equals the lane; a mismatch in either zone scores Bad. Objects
    /// outside both zones keep falling, so a press on an empty lane changes nothing.
    /// </summary>
    private void CheckCollObject(int typeValve)
    {
        for (int i = 0; i < objList.Length; i++)
        {
            if (objList[i])
            {
                StopEngineObject obj = objList[i].GetComponent<StopEngineObject>();

                if (obj.typeValve == typeValve)
                {
                    // The circle is tested first, so an object touching both zones scores Great.
                    if (obj.collCircle)
                    {
                        if (typeValve == obj.typeObject)
                        {
                            objValve[typeValve].GetComponent<StopEngineValve>().StartRotateValve();

                            StartGoodAnimation(typeValve, true);

                            AddRecordResult((int)StopEngineResult.RESULT_GREAT);
                        }
                        else
                        {
                            AddRecordResult((int)StopEngineResult.RESULT_BAD);

                            if (typeValve == 0)
                            {
                                StartBadAnimation(1);
                            }
                            else if (typeValve == 1)
                            {
                                StartBadAnimation(0);
                            }
                        }

                        // The object is flagged before Destroy, which Unity completes after the
                        // current frame; after that the objList slot reads as null.
                        objList[i].GetComponent<StopEngineObject>().isDelete = true;
                        Destroy(objList[i]);
                    }
                    else if (obj.collBox)
                    {
                        if (typeValve == obj.typeObject)
                        {
                            objValve[typeValve].GetComponent<StopEngineValve>().StartRotateValve();

                            StartGoodAnimation(typeValve, false);

                            AddRecordResult((int)StopEngineResult.RESULT_GOOD);
                        }
                        else
                        {
                            AddRecordResult((int)StopEngineResult.RESULT_BAD);

                            if (typeValve == 0)
                            {
                                StartBadAnimation(1);
                            }
                            else if (typeValve == 1)
                            {
                                StartBadAnimation(0);
                            }
                        }

                        objList[i].GetComponent<StopEngineObject>().isDelete = true;
                        Destroy(objList[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides the cursor and starts spawning after the 1.5 s wait in DealyAfterCreateProblemObject.
    /// The coroutines are started by name, so renaming those methods requires changing these
    /// strings.
    /// </summary>
    public void StartCreateProblem()
    {
        Cursor.visible = false;
        StartCoroutine("DealyAfterCreateProblemObject");
    }

    IEnumerator DealyAfterCreateProblemObject()
    {
        yield return new WaitForSeconds(1.5f);
        StartCoroutine("CreateProblemObject");
    }

    /// <summary>
    /// Spawns like CreateProblemObject, but the object falls to targetY over dSpeed seconds and is
    /// not destroyed. When it lands, it calls CallbackBlank on the object named Tutorial, advancing
    /// that step sequence. _obj is returned unchanged only when indexType is outside 1 to 4.
    /// </summary>
    public GameObject CreateTutorialObject(GameObject _obj, int indexType, float targetY, float dSpeed)
    {
        GameObject obj = _obj;
        Vector3 posObject = new Vector3(0.0f, 0.0f, 0.0f);

        // 물
        if (indexType == 1 || indexType == 3)
        {
            if (indexType == 1)
            {
                posObject = basePosition[0];
                // typeValve is set on the source object before Instantiate so that the clone
                // copies it. The source keeps the last lane written.
                OilWater[1].GetComponent<StopEngineObject>().typeValve = 0;
            }
            else if (indexType == 3)
            {
                posObject = basePosition[1];
                OilWater[1].GetComponent<StopEngineObject>().typeValve = 1;
            }

            obj = Instantiate(OilWater[1], posObject, Quaternion.identity);
            objList[GetEmptyGameObjectListIndex()] = obj;

            obj.transform.DOLocalMoveY(targetY, dSpeed).SetEase(Ease.Linear).SetAutoKill(true).OnComplete(() =>
            {
                GameObject _Tutorial = GameObject.Find("Tutorial");
                _Tutorial.GetComponent<StopEngine_Tutorial>().CallbackBlank();
            });
        }
        // 기름
        else if (indexType == 2 || indexType == 4)
        {
            if (indexType == 2)
            {
                posObject = basePosition[0];
                OilWater[0].GetComponent<StopEngineObject>().typeValve = 0;
            }
            else if (indexType == 4)
            {
                posObject = basePosition[1];
                OilWater[0].GetComponent<StopEngineObject>().typeValve = 1;
            }

            obj = Instantiate(OilWater[0], posObject, Quaternion.identity);
            objList[GetEmptyGameObjectListIndex()] = obj;

            obj.transform.DOLocalMoveY(targetY, dSpeed).SetEase(Ease.Linear).SetAutoKill(true).OnComplete(() =>
            {
                GameObject _Tutorial = GameObject.Find("Tutorial");
                _Tutorial.GetComponent<StopEngine_Tutorial>().CallbackBlank();
            });
        }

        return obj;
    }

    /// <summary>
    /// One step of a round: spawns row countProblem, picks the wait, then advances or ends the
    /// round. It restarts itself after the wait as long as isProblem is still true.
    /// </summary>
    private IEnumerator CreateProblemObject()
    {
        int indexType = 0; // 0번이 나오면 잘못된 것

        indexType = objProblemList[countProblem, 0];

        Vector3 posObject = new Vector3(0.0f, 0.0f, 0.0f);


        isEnable = true;

        // 물
        if (indexType == 1 || indexType == 3)
        {
            if (indexType == 1)
            {
                posObject = basePosition[0];
                OilWater[1].GetComponent<StopEngineObject>().typeValve = 0;
            }
            else if (indexType == 3)
            {
                posObject = basePosition[1];
                OilWater[1].GetComponent<StopEngineObject>().typeValve = 1;
            }

            GameObject obj = Instantiate(OilWater[1], posObject, Quaternion.identity);
            objList[GetEmptyGameObjectListIndex()] = obj;

            // The object falls to local y -3.2 in dropSpeed seconds and destroys itself unless a
            // press removed it first.
            obj.transform.DOLocalMoveY(-3.2f, dropSpeed).SetEase(Ease.Linear).SetAutoKill(true).OnComplete(() =>
            {
                // 아이템이 삭제될 때 같이 삭제
                Destroy(obj);
            });
        }
        // 기름
        else if (indexType == 2 || indexType == 4)
        {
            if (indexType == 2)
            {
                posObject = basePosition[0];
                OilWater[0].GetComponent<StopEngineObject>().typeValve = 0;
            }
            else if (indexType == 4)
            {
                posObject = basePosition[1];
                OilWater[0].GetComponent<StopEngineObject>().typeValve = 1;
            }

            GameObject obj = Instantiate(OilWater[0], posObject, Quaternion.identity);
            objList[GetEmptyGameObjectListIndex()] = obj;

            obj.transform.DOLocalMoveY(-3.2f, dropSpeed).SetEase(Ease.Linear).SetAutoKill(true).OnComplete(() =>
            {
                // 아이템이 삭제될 때 같이 삭제
                Destroy(obj);
            });
        }

        float delayTime = 0.66f;

        if (!isHighLevelMode)
        {
            // In the normal round the wait is 0.66 s plus 0.66 s per unit; for example, column
            // value 4 gives 0.66 + 2.64 = 3.3 s, and 0 gives 0.66 s.
            delayTime = 0.66f + 0.66f * (objProblemList[countProblem, 1]);
        }
        else
        {
            // In the high-speed round each unit adds 0.2 s instead; for example, value 4 gives
            // 0.66 + 0.8 = 1.46 s.
            delayTime = 0.66f + 0.2f * (objProblemList[countProblem, 1]);
        }

        if (!isHighLevelMode)
        {
            // After row 99 has been spawned, the normal round ends and countProblem stays at 99.
            if (countProblem >= maxProblemCount - 1)
            {
                isProblem = false;

                // Only packages from PACK_2 up get the second round, which uses a 5.43 s fall and
                // starts from row 0 after 8 s.
                if (GameData.Instance.GetPackage() >= (int)EnumPackageSet.PACK_2 && !isHighLevelMode)
                {
                    dropSpeed = 5.43f;
                    StartCoroutine("StartHighSpeedProblem");
                }
            }
            else
            {
                countProblem++;
            }
        }
        else
        {
            // 타이머가 6을 넘지 않으면 

            // 문제 출력을 중지
            if (objTitleTimer_TitleBar.getCurrentTime() <= 6)
            {
                // Reached when the title bar's current time is 6 or less, which stops the
                // high-speed round even partway through the table.
                Debug.Log("문제 출력 중지");
                isProblem = false;
            }
            else
            {
                if (countProblem >= maxProblemCount - 1)
                {
                    Debug.Log($"고난이도 마지막 문제 출력: {objTitleTimer_TitleBar.getCurrentTime()}");
                    isProblem = false;
                }
                else
                {
                    countProblem++;
                }
            }
        }



        // The spawned object keeps falling during this wait, so several objects can be live at
        // once, limited by the eight objList slots.
        yield return new WaitForSeconds(delayTime);

        if (isProblem)
            StartCoroutine("CreateProblemObject");
    }

    /// <summary>
    /// Waits 8 s after the last normal spawn, then replays the table with isHighLevelMode on, so
    /// later judgments go to record2.
    /// </summary>
    private IEnumerator StartHighSpeedProblem()
    {
        yield return new WaitForSeconds(8.0f);

        countProblem = 0;
        isProblem = true;

        isHighLevelMode = true;

        StartCoroutine("CreateProblemObject");
    }

    /// <summary>
    /// Returns the first slot that is null or holds a destroyed object, or -1 when all eight slots
    /// are live.
    /// </summary>
    private int GetEmptyGameObjectListIndex()
    {
        for (int i = 0; i < objList.Length; i++)
        {
            if (objList[i] == null)
            {
                return i;
            }
        }

        return -1;
    }

    private int GetSelectProblemType()
    {
        int totalCount = 0;
        int selectType = 0;

        //1. 각 요소의 개수를 더해서 전체 표본 갯수를 계산함
        for (int i = 0; i < 4; i++)
        {
            totalCount = totalCount + countList[i];
        }

        //2. 전체 표본 갯수가 0이면 랜덤하게 리턴 0의 갯수가 남지 않을 수 있음
        if (totalCount == 0)
        {
            selectType = Random.Range(0, 4);
        }
        else
        {
            int randomPosition = Random.Range(0, totalCount);
            int startPosX = 0;
            int endPosX = countList[0];

            // 4개의 문제 중에서 선택
            for (int i = 0; i < 4; i++)
            {
                if (startPosX <= randomPosition && randomPosition < endPosX)
                {
                    selectType = i;

                    // 선택된 타입 감소시키기
                    countList[i] = countList[i] - 1;

                    if (countList[i] < 0) // 마이너스 인 것을 방지
                    {
                        countList[i] = 0;
                    }

                    break;
                }
                else
                {
                    if (i != 3)
                    {
                        startPosX = endPosX;
                        endPosX = startPosX + countList[i + 1];
                    }
                }
            }
        }

        return selectType;
    }

    /// <summary>
    /// Ends play by blocking further input, stopping the bar and starting the GoodFadeIn tween.
    /// </summary>
    public void timerOver()
    {
        isEnable = false;

        objTitleTimer_TitleBar.StopTimer();
        DOTween.Play("GoodFadeIn");
    }

    private IEnumerator StartTimerOver()
    {
        yield return new WaitForSeconds(5);

        DOTween.Play("GoodFadeIn"); // 로딩을 제외한 나머지 끝내기
    }

    /// <summary>
    /// Packs both rounds into one JSON payload for NetworkHttp, then starts the loading popup. Each
    /// call appends the same record and record2 objects again.
    /// </summary>
    public void StartLoadingData()
    {
        Cursor.visible = true;

        recordList.tryCount = recordTotalCount;
        recordList.tryCount2 = recordTotalCount2;

        recordList.engineRecord.Add(record);
        recordList.engineRecord2.Add(record2);

        string jsonData = JsonUtility.ToJson(recordList);
        Debug.Log(jsonData);

        NetworkHttp.Instance.SetPostJsonData(jsonData);

        // 로딩 시작
        DOTween.Play("LoadingPopup_FadeIn");
    }

    /// <summary>
    /// Codes 1 to 5 increment great, good_click, good_noclick, bad and no in that order. Every call
    /// outside the tutorial raises the active round's total, even with an unknown code, so tryCount
    /// counts calls rather than known results.
    /// </summary>
    public void AddRecordResult(int typeResult)
    {
        if (isTutorial)
            return;

        if (typeResult == 1)
        {
            if (!isHighLevelMode)
                record.great = record.great + 1;
            else
                record2.great = record2.great + 1;
        }
        else if (typeResult == 2)
        {
            if (!isHighLevelMode)
                record.good_click = record.good_click + 1;
            else
                record2.good_click = record2.good_click + 1;
        }
        else if (typeResult == 3)
        {
            if (!isHighLevelMode)
                record.good_noclick = record.good_noclick + 1;
            else
                record2.good_noclick = record2.good_noclick + 1;
        }
        else if (typeResult == 4)
        {
            if (!isHighLevelMode)
                record.bad = record.bad + 1;
            else
                record2.bad = record2.bad + 1;
        }
        else if (typeResult == 5)
        {
            if (!isHighLevelMode)
                record.no = record.no + 1;
            else
                record2.no = record2.no + 1;
        }

        if (!isHighLevelMode)
            recordTotalCount = recordTotalCount + 1;
        else
            recordTotalCount2 = recordTotalCount2 + 1;
    }
}
