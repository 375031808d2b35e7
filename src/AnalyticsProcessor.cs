/*
 * Sends a CSV string to a remote endpoint. PostData wraps it in an AnalyticsObject, and the Upload
 * coroutine posts it as JSON.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public class AnalyticsProcessor : MonoBehaviour
{

    public string data = "";

    [System.Serializable]
    public class AnalyticsObject
    {
        public string csvString;
    }

    public void PostData(string data)
    {
        AnalyticsObject obj = new AnalyticsObject();
        obj.csvString = data;
        StartCoroutine(Upload(obj));
    }

    IEnumerator Upload(AnalyticsObject obj)
    {
        UnityWebRequest request = new UnityWebRequest("http://analytics.example/collect/analytics.php", "POST");
        // The body is JsonUtility's form of the object, a single csvString field, encoded as
        // UTF-8.
        byte[] rawData = Encoding.UTF8.GetBytes(JsonUtility.ToJson(obj));
        request.uploadHandler = new UploadHandlerRaw(rawData);
        request.SetRequestHeader("Content-Type", "application/json");

        yield return request.SendWebRequest();

        // The outcome is only logged, with status code and error on failure; nothing retries.
        if (request.isNetworkError || request.isHttpError)
        {
            Debug.Log(request.responseCode);
            Debug.Log(request.error);
        }
        else
        {
            Debug.Log("Analytics upload complete!");
        }
    }
}
