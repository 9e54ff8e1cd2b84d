/*
 * Handles a tap on a leaf. A leaf with one of four game-ending tags ends the round: the frog falls
 * in the water or is removed, and a game-over panel appears a second later. Any other leaf is
 * accepted only if its entry in Constant's stageOfLeaf is true; the frog then jumps to it, the
 * LocalPos object and spawner height rise by 2.5, a new row is spawned and the next stage entry is
 * made true. With timeTrial false, the fiftieth jump switches to placing the finish ground instead
 * of spawning. checkOnceClick allows one jump per press, and OnMouseUp clears it.
 */
using UnityEngine;
using System.Collections;

public class OnLeafEvent : MonoBehaviour
{
    private GameObject frog;

    private bool isMouseDown;
    /// <summary>
    /// Position in leafSpawner of the tapped leaf; keeps its previous value when the tapped object
    /// is not in the list.
    /// </summary>
    private int indexOfArrayLeaf;

    private bool timeTrial;
    public AudioClip soundEffect;
    
    // Use this for initialization
    void Start ()
    {
        frog = GameObject.FindGameObjectWithTag("Frog");

        // Same rule as GameManager: levelKey 0 means false, any other value true.
        if(PlayerPrefs.GetInt(Constant.levelKey) == 0)
        {
            timeTrial = false;
        }
        else
        {
            timeTrial = true;
        }
            
    }

    void Update ()
    {
    }

    void OnMouseDown()
    {
        // checkOnceClick is raised by a normal jump and cleared in OnMouseUp, so a held press
        // cannot jump twice before release.
        if(Constant.checkOnceClick == 0 && !Constant.isGameOver)
        {
            GameObject touchTutorial;
            touchTutorial = GameObject.Find("Tap");

            // With a zero direction the 2D raycast only reports the collider under the pointer's
            // world position.
            var ray = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var hit = Physics2D.Raycast(ray, Vector2.zero);  
            
            if(hit.collider.gameObject != null)
            {
                GameObject constants;
                constants = GameObject.Find("Constants");
                // Linear search of leafSpawner; no match leaves indexOfArrayLeaf unchanged.
                for (int i = 0; i < constants.GetComponent<Constant>().leafSpawner.Count; i++)
                {
                    if (hit.collider.gameObject.Equals(constants.GetComponent<Constant>().leafSpawner[i]))
                    {
                        indexOfArrayLeaf = i;
                    }
                }

                if(hit.collider.gameObject.tag == "LaRach" || hit.collider.gameObject.tag =="LaAnThit" ||
		            hit.collider.gameObject.tag =="XoayNuoc" || hit.collider.gameObject.tag =="LaRong")
                {

                    if (PlayerPrefs.GetInt(Constant.soundKey) == 1)
                    {
                        GetComponent<AudioSource>().PlayOneShot(soundEffect);
                    }
                    if (touchTutorial != null)
                    {
                        Destroy(touchTutorial);
                    }

                    // Water-type tags keep the frog and play its OnWater animation where this leaf
                    // is.
                    if(hit.collider.gameObject.tag == "LaRong")
                    {
                        frog.transform.position = transform.position;
			            frog.GetComponent<Animator>().SetBool("OnWater",true);
			            Invoke("GameOver",1f);
			            Constant.isGameOver = true;
                    }
                    else if (hit.collider.gameObject.tag =="XoayNuoc")
                    {
                        Debug.Log("Xoaynuoc");
                        frog.transform.position = transform.position;
			            frog.GetComponent<Animator>().SetBool("OnWater",true);
			            Invoke("GameOver",1f);
			            Constant.isGameOver = true;
                    }
                    else
                    {
                        // The other two tags remove the frog and start this leaf's own Animator.
                        isMouseDown = true;
			            Invoke("GameOver",1f);
			            Constant.isGameOver = true;
			            Destroy(frog);
			            gameObject.GetComponent<Animator>().enabled = true;
                    }
                    Invoke("GameOver",1f);
                    Constant.isGameOver = true;
                    
                }
                else
                {
                    // Only a leaf whose stage entry is true can be landed on; a false one ignores
                    // the tap.
                    isMouseDown = constants.GetComponent<Constant>().stageOfLeaf[indexOfArrayLeaf];
                    if(isMouseDown)
                    {
                        if (PlayerPrefs.GetInt(Constant.soundKey) == 1)
                        {
                            GetComponent<AudioSource>().PlayOneShot(soundEffect);
                        }
                        if (touchTutorial != null)
                        {
                            Destroy(touchTutorial);
                        }

                        Constant.isGameStart = true;
                        frog.GetComponent<Animator>().SetBool("Jump", true);

                        GameObject localPos;
                        localPos = GameObject.FindGameObjectWithTag("LocalPos");
                        var localPosYValue = localPos.transform.position.y;
                        Vector3 cameraPos;
                        cameraPos = localPos.transform.position;
                        // EndJump clears the Jump flag 0.05 seconds later so the animation can
                        // fire again on the next jump.
                        StartCoroutine("EndJump");

                        if (timeTrial)
                        {

                        // numJump counts every accepted jump; in this mode it is the score UIScale
                        // saves when the countdown ends.
                        Constant.numJump++;
                            localPosYValue += 2.5f;
                            Constant.spawnerYPos += 2.5f;
                            // spawnerYPos is raised first so the new row lands 2.5 units above the
                            // last one.
                            GameObject.FindGameObjectWithTag("Spawner").GetComponent<SpawnerLeaf>().SpawnerLeafStarting();
                            cameraPos.y = localPosYValue;
                            localPos.transform.position = cameraPos;
                            Constant.checkOnceClick++;
                            frog.transform.position = transform.position;

                            Constant.indexOfLeaf +=1;

                            // Marks the next stage entry true and appends a false one; the append
                            // lengthens the list, but later indexes are past indexOfLeaf so
                            // nothing else changes.
                            for (int i = 0; i < constants.GetComponent<Constant>().stageOfLeaf.Count; i++)
                            {
                                if(i == Constant.indexOfLeaf)
                                {
                                    constants.GetComponent<Constant>().stageOfLeaf[i] = true;
                                    constants.GetComponent<Constant>().stageOfLeaf.Add(false);
                                }
                            }
                        }
                        else
                        {
                            Constant.numJump++;
                            Debug.Log("NumOnJump" + Constant.numJump);
                            // numJump is already incremented, so jumps 1 to 49 spawn rows and the
                            // 50th goes to the finish branch.
                            if(Constant.numJump < 50)
                            {
                                localPosYValue += 2.5f;
                                Constant.spawnerYPos += 2.5f;
                                GameObject.FindGameObjectWithTag("Spawner").GetComponent<SpawnerLeaf>().SpawnerLeafStarting();
                                cameraPos.y = localPosYValue;
                                localPos.transform.position = cameraPos;
                                Constant.checkOnceClick++;
                                frog.transform.position = transform.position;

                                Constant.indexOfLeaf +=1;

                                for (int i = 0; i < constants.GetComponent<Constant>().stageOfLeaf.Count; i++)
                                {
                                    if(i == Constant.indexOfLeaf)
                                    {
                                        constants.GetComponent<Constant>().stageOfLeaf[i] = true;
                                        constants.GetComponent<Constant>().stageOfLeaf.Add(false);
                                    }
                                }

                            }
                            else
                            {
                                Constant.numJumpOnFinish++;
                                // The first two finishing jumps still raise LocalPos; from the
                                // third on, isLeafFinish lets OnFinishLeaf end the round.
                                if(Constant.numJumpOnFinish <=2)
                                {
                                    localPosYValue += 2.5f;
                                    cameraPos.y = localPosYValue;
                                    localPos.transform.position = cameraPos;
                                }
                                else
                                {
                                    Constant.isLeafFinish = true;
                                }
                                frog.transform.position = transform.position;

                                Vector2 posLeaf = Vector2.zero;
                                // The finish ground sits 0.8 above the last spawned row, at x 0.
                                posLeaf.y = Constant.spawnerYPos + 0.8f;

                                GameObject finishGround;
                                finishGround = GameObject.Find("FinishGround");
                                finishGround.transform.position = posLeaf;

                                Constant.indexOfLeaf +=1;

                                // No entry is appended here, so once indexOfLeaf passes the end of
                                // stageOfLeaf it moves on without marking anything.
                                for (int i = 0; i < constants.GetComponent<Constant>().stageOfLeaf.Count; i++)
                                {
                                    if(i == Constant.indexOfLeaf)
                                    {
                                        constants.GetComponent<Constant>().stageOfLeaf[i] = true;
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }
    }

    IEnumerator EndJump()
    {
        yield return new WaitForSeconds(.05f);
        frog.GetComponent<Animator>().SetBool("Jump", false);
    }

    void GameOver()
    {
        // Shows the interstitial, then grows the game-over panel to full size over 1.5 seconds.
        ConfigIdAdmob.interstitial.Show();

        GameObject PanelUI;
        PanelUI = GameObject.FindGameObjectWithTag("PanelUI");
        GameObject PanelParent;
        PanelParent = GameObject.FindGameObjectWithTag("PanelParent");
        PanelParent.GetComponent<UnityEngine.UI.Image>().enabled = true;
        iTween.ScaleTo(PanelUI, new Vector3(1f, 1f, 1f), 1.5f);
    }

    void OnMouseUp ()
    {
        Constant.checkOnceClick = 0;
    }
}
