/*
 * Handles a yes or no button on a reconnect prompt. No hides the prompt; yes submits the score and
 * hides the prompt once the server reports it is connected, checking at once and then every frame.
 */
using UnityEngine;

//예 누른거 체크하는거

public class ReConnectServerYEs : MonoBehaviour
{
    public GameObject parentObject;
    public AudioClip sound;
    public bool isNo;

    /// <summary>
    /// Set while yes waits for a connection, so Update keeps polling until the server reports it is
    /// connected.
    /// </summary>
    bool yesClick;

    void OnMouseDown()
    {
        SharData.instance.PlayEffect(sound);

        if (!isNo)
        {
            SharData.instance.SubmitScore();
            yesClick = true;

            if(SharData.instance.isServerConnected)
            {
                parentObject.SetActive(false);
                yesClick = false;
            }
        }
        else
        {
            parentObject.SetActive(false);
        }

        
    }
    
    void Update()
    {
        if (yesClick)
        {
            if (SharData.instance.isServerConnected)
            {
                parentObject.SetActive(false);
                yesClick = false;
            } 
        } 
    }

}
