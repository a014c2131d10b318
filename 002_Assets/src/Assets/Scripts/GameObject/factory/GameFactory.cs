/*
 * Pools game-text and battle-item objects, one stack per prefab index, so they are reused instead
 * of instantiated each time. The instance is found lazily by the GameFactory tag, and its stacks
 * are created on that first access, so callers must reach it through Instance. The Create calls
 * pop or instantiate an object and parent it under root[0], which AttachFactory must attach first.
 * The Destroy calls push it back, move it under pool and deactivate it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using GlobalDefine;

[Serializable()]
public class GameFactory : AbstractFactory
{
	public GameObject[] battleItemPrefabs;
	private Stack<GameObject>[] battleItemArray;


	public GameObject pool;

	public GameObject[] textPrefab;
	private Stack<GameObject>[] textStackArray;
	
	

	private static GameFactory instance;
	public GameFactory(){
	}

    private static string TAG = "GameFactory";

    public static GameFactory Instance
    {
        get
        {
            if (instance == null)
            {
                // Returns null when no object carries the tag, and the lookup is tried again on
                // the next access.
                GameObject entry = GameObject.FindGameObjectWithTag(TAG);
                if (entry != null)
                {
					int length = 0;
					instance = entry.GetComponent<GameFactory>();

					length = instance.textPrefab.Length;
					instance.textStackArray = new Stack<GameObject>[length];
					for(int i = 0; i < length; i++)
					{
						instance.textStackArray[i] = new Stack<GameObject>();
					}




					length = instance.battleItemPrefabs.Length;
					instance.battleItemArray = new Stack<GameObject>[length];
					for(int i = 0; i < length; i++)
					{
						instance.battleItemArray[i] = new Stack<GameObject>();
					}
                }
            }
            return instance;
        }
    }

	public GameObject CreateGameText(GameText type)
	{
		GameObject obj = null;
		// The enum value is used as the prefab index, so it must be below textPrefab.Length.
		Stack<GameObject> s = textStackArray[(int)type];
		
		if (s.Count > 0)
		{
			obj = s.Pop();
		}
		else
		{
			obj = GameObject.Instantiate(textPrefab[(int)type]) as GameObject;
		}
		
		if (obj != null)
		{
			obj.transform.parent = root[0].transform;
			obj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			obj.transform.localPosition = Vector3.zero;
			obj.SetActive(true);
			GameTextUnit unit = obj.GetComponent<GameTextUnit>();
			// Stamping the type lets DestroyGameText find the stack to return the object to.
			unit.Index = type;
		}
		
		return obj;
	}

    public GameObject CreateBattleItem(GameUtility.BattleItem item)
    {
        GameObject obj = null;
        Stack<GameObject> s = battleItemArray[(int)item];

        if (s.Count > 0)
        {
            obj = s.Pop();
        }
        else
        {
            obj = GameObject.Instantiate(battleItemPrefabs[(int)item]) as GameObject;
        }

        if (obj != null)
        {
            obj.transform.parent = root[0].transform;
            obj.transform.localPosition = Vector3.zero;
            obj.SetActive(true);
        }

        return obj;
    }

    public void DestroyBattleItem(GameObject obj)
    {
        if (obj != null)
        {
            BattleItemUnit cacheUnit = obj.GetComponent<BattleItemUnit>();
            // The stack comes from the Type that the object's BattleItemUnit carries, because
            // CreateBattleItem does not set it.
            Stack<GameObject> s = battleItemArray[(int)cacheUnit.Type];
            s.Push(obj);
            obj.transform.parent = pool.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.SetActive(false);
        }
    }

    public void CreateBattleItemCache(GameUtility.BattleItem item,int num)
    {
        GameObject[] temp = new GameObject[num];

            // All objects are created before any is returned. Returning each one at once would let
            // the next create pop the same object again. For example, num 3 on an empty stack
            // leaves three pooled objects.
            for (int j = 0; j < num; j++)
            {
                GameObject go = CreateBattleItem(item);
                temp[j] = go;
            }

            for (int j = 0; j < num; j++)
            {
                DestroyBattleItem(temp[j]);
            }
    }
	
	public void CreateGameTextCache(GameText type,int num)
	{
		GameObject[] temp = new GameObject[num];
		
		for (int j = 0; j < num; j++)
		{
			GameObject go = CreateGameText(type);
			temp[j] = go;
		}
		
		for (int j = 0; j < num; j++)
		{
			DestroyGameText(temp[j]);
		}
	}
	
	public void DestroyGameText(GameObject obj)
	{
		if (obj != null)
		{
			GameTextUnit cacheUnit = obj.GetComponent<GameTextUnit>();
			Stack<GameObject> s = textStackArray[(int)cacheUnit.Index];
			s.Push(obj);
			obj.transform.parent = pool.transform;
			obj.SetActive(false);
		}
	}

    public override void Dispose()
    {
		// Only the text stacks are dropped. After this, CreateGameText and DestroyGameText throw a
		// NullReferenceException.
		textStackArray = null;
	}
}
