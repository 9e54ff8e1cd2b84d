/*
 * Once OnLeafEvent has set Constant.isLeafFinish, a click here plays the frog's jump, moves it
 * onto this object and ends the round through GameManager.UIScale.
 */
using UnityEngine;

public class OnFinishLeaf : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
	}

    void OnMouseDown()
    {
        if(Constant.isLeafFinish)
        {
            GameObject frog = GameObject.FindGameObjectWithTag("Frog");
            frog.GetComponent<Animator>().SetBool("Jump",true);
            frog.transform.position = transform.position;
            GameObject.Find("GameManager").GetComponent<GameManager>().UIScale();
        }
    }
}
