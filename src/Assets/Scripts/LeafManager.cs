using UnityEngine;

public class LeafManager : MonoBehaviour
{
    public GameObject[] PosOfLeaf;
    private int arrayOfLeaf;
    public GameObject[] leaf;

    public bool isLeafStart;

    // Use this for initialization
	void Start ()
    {
        if(isLeafStart)
        {
            arrayOfLeaf =1;
            for (int i = 0; i < PosOfLeaf.Length; i++)
            {
                if(i == arrayOfLeaf)
                {
                    GameObject constantPrsc = GameObject.Find("Constants");
                    constantPrsc.GetComponent<Constant>().leafSpawner.Add(Instantiate(leaf[0],PosOfLeaf[i].transform.position,Quaternion.identity) as GameObject);
                    if(constantPrsc.GetComponent<Constant>().leafSpawner.Count == 2)
                    {
                        constantPrsc.GetComponent<Constant>().stageOfLeaf.Add(true);
                    }
                    else
                    {
                        constantPrsc.GetComponent<Constant>().stageOfLeaf.Add(false);
                    }

                }
                else
                {
                    Instantiate(leaf[Random.Range(1,leaf.Length)],PosOfLeaf[i].transform.position,Quaternion.identity);
                }
            }
            return;
        }
        else
        {
            arrayOfLeaf = Random.Range(0,3);
            for (int i = 0; i < PosOfLeaf.Length; i++)
            {
                if(i == arrayOfLeaf)
                {
                    GameObject constantPrsc = GameObject.Find("Constants");
                    constantPrsc.GetComponent<Constant>().leafSpawner.Add(Instantiate(leaf[0],PosOfLeaf[i].transform.position,Quaternion.identity) as GameObject);
                    if(constantPrsc.GetComponent<Constant>().leafSpawner.Count == 2)
                    {
                        constantPrsc.GetComponent<Constant>().stageOfLeaf.Add(true);
                    }
                    else
                    {
                        constantPrsc.GetComponent<Constant>().stageOfLeaf.Add(false);
                    }

                }
                else
                {
                    Instantiate(leaf[Random.Range(1,leaf.Length)],PosOfLeaf[i].transform.position,Quaternion.identity);
                }
            }
        }
    }
}
