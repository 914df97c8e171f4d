/*
 * Gives each tree a random sprite at start and turns trees placed at local x 4 to a fixed angle.
 */
using UnityEngine;

public class Tree_Ramdom : MonoBehaviour 
{
    tk2dBaseSprite TreeSprite;
    int tree_ram;

	void Start () 
    {
        TreeSprite = GetComponent<tk2dBaseSprite>();
        // Random.Range with ints excludes the maximum, so the result is 0, 1 or 2; with 1, the
        // sprite it already had stays.
        tree_ram = Random.Range(0, 3);

        if (transform.localPosition.x == 4)
        {
            transform.rotation = Quaternion.Euler(335, 180, 0);
        }

        if (tree_ram == 0)
        {
            TreeSprite.SetSprite("ki1");
        }

        else if (tree_ram == 2)
        {
            TreeSprite.SetSprite("ki2");
        }
	}
}
