/*
 * Adds a bolt sprite under the block's Roto child, offset -0.1 on z; BlockControll calls it for
 * type 2.
 */
using UnityEngine;

public class FixedCreator : MonoBehaviour 
{
    public GameObject boltHead;
    private GameObject boltBlock;

    public void Create()
    {
        boltBlock = Instantiate(boltHead) as GameObject;
        boltBlock.transform.parent = transform.FindChild("Roto");
        boltBlock.transform.localPosition = new Vector3(0, 0, -0.1f);
    }
}
