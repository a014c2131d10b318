/*
 * Routes Unity's Awake, OnEnable, OnDisable, Start and OnDestroy messages into protected virtual
 * hooks, so subclasses override those hooks instead of declaring the messages themselves.
 */
using UnityEngine;

public class AbstractDisplayBase : MonoBehaviour 
{
	protected virtual void _Awake(){}
	protected virtual void _OnDisable(){}
	protected virtual void _OnEnable(){}
	protected virtual void _Start(){}
	protected virtual void _OnDestroy(){}

	void Awake()
	{
		_Awake();
	}

	void OnDisable()
	{
		_OnDisable();
	}

	void OnEnable()
	{
		_OnEnable();
	}

	void OnDestroy()
	{
		_OnDestroy();
	}

	void Start()
	{
		_Start();
	}
}
