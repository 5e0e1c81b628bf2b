/*
 * Holds the stage board: slot objects and number displays in parallel arrays, plus a marker for
 * the current stage. Awake adjusts the layout for package 1. InitBridgePage lights every cleared
 * stage and places the marker, and OnBridgePage lights one more.
 */
using UnityEngine;

public class Bridge_Stage : MonoBehaviour
{
    public GameObject objLocation;
    public GameObject[] objStage;
    public BridgeStageNumber[] stageNumber;

    void Awake()
    {
        
        //SOMII 총 스테이지를 6개로 수정, 별도에서는 스테이지 위치 강제 수정
        if(GameData.Instance.GetPackage()==1)
        {
            // Package 1 hides slot 6 and shifts the board right by 0.5. Slots 7–9 move left by 1.0
            // and are renumbered to their own index, so slot 7 shows 7 and the gap closes. Both
            // arrays need at least 10 entries.
            objStage[6].SetActive(false);
            transform.position = new Vector3(transform.position.x + 0.5f,transform.position.y, transform.position.z);
            for(int i = 7;i<10; i++) {
                objStage[i].transform.position = new Vector3(objStage[i].transform.position.x - 1.0f, objStage[i].transform.position.y, objStage[i].transform.position.z);
                stageNumber[i].SetNumber(false, i);
            }
        }
    }

    public void InitBridgePage(int stage)
    {
        for (int i=0;i< stage;i++)
        {
            objStage[i].GetComponent<Bridge_Slot>().SetOn();

            stageNumber[i].SetNumber(true);
        }
        // Example: stage 3 lights slots 0–2 and puts the marker on slot 2. Stage 0 gives index -1
        // and throws, so callers must pass at least 1.
        int startIndex = stage-1;
        // 스테이지 테두리 표시
        objLocation.transform.position = new Vector3(objStage[startIndex].transform.position.x, objStage[startIndex].transform.position.y, objLocation.transform.position.z);
    }

    public void OnBridgePage(int stage)
    {
        // The stage number is 1-based, so stage 4 lights slot 3.
        objStage[stage-1].GetComponent<Bridge_Slot>().SetOn();
        stageNumber[stage-1].SetNumber(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
