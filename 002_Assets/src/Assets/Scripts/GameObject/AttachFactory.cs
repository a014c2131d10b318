/*
 * On Awake, hands this object to the factory named factoryName as its root at index, if that
 * factory exists.
 */
using UnityEngine;
using GlobalDefine;

public class AttachFactory:MonoBehaviour
{
	public int  index = 0;
	public  string factoryName = string.Empty;
	
	void Awake()
	{
		AbstractFactory factory = GameUtility.GetFactory(factoryName);
		if(factory != null)
			factory.AttachRoot(this.gameObject,index);
	}	
}
