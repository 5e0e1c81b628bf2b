/*
 * A persistent singleton that sends the game's HTTP requests and routes each reply to a scene
 * callback chosen by rData.type. The three request methods reset rData, tag it with type 1, 2 or 3
 * and call GET or POST. These start both the request coroutine and a seven-second timeout, and
 * whichever finishes first fills rData and calls ReceiveDataComplete. Only one request is tracked
 * at a time, since rData and coroutine are shared fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class NetworkHttp : MonoBehaviour
{
    /// <summary>
    /// The base URL comes from the SOM2_BASE_URL environment variable when it is set, and from the
    /// built-in default otherwise.
    /// </summary>
    static string strBaseUrl = Environment.GetEnvironmentVariable("SOM2_BASE_URL") ?? "http://game-server.example/Test/SOM2/";      // Seoul

    private static NetworkHttp instance;

    private Coroutine coroutine;
    public ReceiveData rData;
    private string strJsonData = string.Empty;

    public static NetworkHttp Instance
    {
        get
        {
            return instance;
        }
    }

    public struct ReceiveData {
        public bool isDone, isError;
        public string data, error;
        public int type;

        /// <summary>
        /// isError starts true, so a request counts as failed until WaitForRequest sees a response
        /// with no error.
        /// </summary>
        public void InitData() {
            isDone = false;
            isError = true;

            data = string.Empty;
            error = string.Empty;
            type = 0;
        }
    }

    void Awake() {
        // A second instance, e.g. one in a scene loaded later, destroys its own GameObject so that
        // Instance keeps pointing at the first.
        if(instance != null && instance != this) {
            Destroy(this.gameObject);
            return;
        }

        rData = new ReceiveData();

        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void CheckSerialCode(string serial) {
        string path = strBaseUrl + "UserInfo.aspx?TSerial=" + serial;

        rData.InitData();
        rData.type = 1; // 고유코드 확인

        GET(path);
    }

    public void PostUserInformaion(Dictionary<string, string> post) {
        string path = strBaseUrl + "UserInfo.aspx";

        rData.InitData();
        rData.type = 2; // 이름, 학년 확인

        POST(path, post);
    }

    public void PostGameResult(int gamecode) {  // gamecode 는 1부터 시작
        string path = strBaseUrl + "GameInfo.aspx";
        Dictionary<string, string> post = new Dictionary<string, string>();
        post.Add("PRO", "save");
        // sid and hid come from GameData.Instance.data, which a successful type 1 reply fills in.
        post.Add("sid", GameData.Instance.data.SID.ToString());
        post.Add("hid", GameData.Instance.data.HID.ToString());
        post.Add("GAMECODE", gamecode.ToString());
        // RECORD carries whatever SetPostJsonData stored last, so the JSON must be set before this
        // call.
        post.Add("RECORD", strJsonData);
        post.Add("NEW", "1");   // 1: 새로 시작, 아닌경우 1이상의 값 (이어하기)

        rData.InitData();
        rData.type = 3; // 게임 기록 보낼 때

        POST(path, post);
    }

    private void ReceiveDataComplete() {
        string data = string.Empty;

        // On failure every callback receives "Error"; a body of exactly "False" is also marked as
        // an error but is passed on as "False".
        if(rData.isError) {
            data = "Error";
        } else {
            data = rData.data;
            if (data == "False")
            {
                rData.isError = true;
            }
        }

        if (rData.type == 1) {              // 고유코드 체크
            Title tObject = GameObject.Find("Main Camera").GetComponent<Title>();
            if(tObject) {
                // Only a successful reply overwrites GameData.Instance.data with the parsed body.
                if(!rData.isError) {
                    // 결과 저장
                    GameData.Instance.data = JsonUtility.FromJson<Data>(rData.data);
                }

                tObject.Callback_ClickCodeInput(data);
            }
        } else if(rData.type == 2) {        // 이름, 생년월일 입력
            Title tObject = GameObject.Find("Main Camera").GetComponent<Title>();
            if (tObject)
            {
                tObject.Callback_ClickInformationInput(data);
            }

            Debug.Log("ReceiveDataComplete");
        }
        else if (rData.type == 3) {         // 게임 기록 보낼 때
            Loading_SendData tObject = GameObject.Find("LoadingWindow").GetComponent<Loading_SendData>();
            if(tObject) {
                tObject.Callback_SendData(data);
            }

            Debug.Log("ReceiveDataComplete");
        }
    }

    public void GET(string url) {
        WWW www = new WWW(url);
        coroutine = StartCoroutine(WaitForRequest(www));
        StartCoroutine("WaitForData");
    }

    public void POST(string url, Dictionary<string, string> post) {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> post_arg in post) {
            form.AddField(post_arg.Key, post_arg.Value);
        }

        WWW www = new WWW(url, form);
        coroutine = StartCoroutine(WaitForRequest(www));
        StartCoroutine("WaitForData");
    }

    public void SetPostJsonData(string jData) {
        strJsonData = jData;
    }

    IEnumerator WaitForData() {
        yield return new WaitForSeconds(7.0f);

        if(!rData.isDone) {
            rData.isDone = true;
            rData.isError = true;
            rData.error = "TimeOver";

            ReceiveDataComplete();

            // Stopping the request coroutine keeps a late reply from calling ReceiveDataComplete a
            // second time.
            StopCoroutine(coroutine);
        }
    }

    IEnumerator WaitForRequest(WWW www) {
        yield return www;

        if (www.error == null) {
            Debug.Log("WWW Ok!: " + www.text);

            rData.isError = false;
            rData.data = www.text.Trim();

            // Stripping brackets turns a one-element array reply such as [{...}] into a single
            // object that JsonUtility.FromJson can read; brackets inside the body are removed as
            // well.
            rData.data = rData.data.Replace("[", string.Empty);
            rData.data = rData.data.Replace("]", string.Empty);
            rData.data = rData.data.Replace("\r\n", string.Empty);

        } else {
            Debug.Log("WWW Error: " + www.error);

            rData.isError = true;
            rData.error = www.text.Trim();
        }

        rData.isDone = true;

        // The timeout is cancelled before the callback so it cannot report TimeOver after a real
        // reply.
        StopCoroutine("WaitForData");
        ReceiveDataComplete();
    }
}
