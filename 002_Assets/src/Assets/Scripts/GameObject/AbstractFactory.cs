/*
 * Base factory component that keeps rootNum root objects. AttachRoot sizes the array on its first
 * call, so each index must stay below rootNum.
 */
using UnityEngine;

public class AbstractFactory : MonoBehaviour {

    protected GameObject[] root = null;
	public int rootNum= 1;

    protected AbstractFactory()
    {
	}	

    public void AttachRoot(GameObject root,int index)
    {
        if (this.root == null)
        {
            this.root = new GameObject[rootNum];
        }
        this.root[index] = root;
    }

    public virtual void Dispose()
    {
    }
}
