/*
 * Builds one row of leaves when the object starts: one position gets the prefab leaf[0], which is
 * recorded in Constant's leafSpawner list with a matching entry in stageOfLeaf, and every other
 * position gets a random prefab from the rest of leaf.
 */
using UnityEngine;

public class LeafManager : MonoBehaviour
{
    public GameObject[] PosOfLeaf;
    private int indexOfGoodLeaf;
    /// <summary>
    /// Index 0 is the prefab registered in leafSpawner; indexes 1 and up are picked at random for
    /// the other spots, so at least two prefabs are needed.
    /// </summary>
    public GameObject[] leaf;

    public bool isLeafStart;

    // Use this for initialization
	void Start ()
    {
        if(isLeafStart)
        {
            // The starting row always puts that leaf at position 1.
            indexOfGoodLeaf =1;
            for (int i = 0; i < PosOfLeaf.Length; i++)
            {
                if(i == indexOfGoodLeaf)
                {
                    GameObject constants = GameObject.Find("Constants");
                    constants.GetComponent<Constant>().leafSpawner.Add(Instantiate(leaf[0],PosOfLeaf[i].transform.position,Quaternion.identity) as GameObject);
                    // Only the leaf that makes leafSpawner's count exactly 2 starts with stage
                    // true, so it is the first one OnLeafEvent accepts; the others start false.
                    if(constants.GetComponent<Constant>().leafSpawner.Count == 2)
                    {
                        constants.GetComponent<Constant>().stageOfLeaf.Add(true);
                    }
                    else
                    {
                        constants.GetComponent<Constant>().stageOfLeaf.Add(false);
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
            // Random.Range with ints excludes the upper bound, giving position 0, 1 or 2.
            indexOfGoodLeaf = Random.Range(0,3);
            for (int i = 0; i < PosOfLeaf.Length; i++)
            {
                if(i == indexOfGoodLeaf)
                {
                    GameObject constants = GameObject.Find("Constants");
                    constants.GetComponent<Constant>().leafSpawner.Add(Instantiate(leaf[0],PosOfLeaf[i].transform.position,Quaternion.identity) as GameObject);
                    if(constants.GetComponent<Constant>().leafSpawner.Count == 2)
                    {
                        constants.GetComponent<Constant>().stageOfLeaf.Add(true);
                    }
                    else
                    {
                        constants.GetComponent<Constant>().stageOfLeaf.Add(false);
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
