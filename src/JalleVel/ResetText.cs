using UnityEngine;
using UnityEngine.UI;

public class ResetText : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        //テキストを空にしておく
        GetComponent<Text>().text = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
