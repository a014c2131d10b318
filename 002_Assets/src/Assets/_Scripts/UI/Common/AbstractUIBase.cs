/*
 * Adds an activation flag to display objects. ActiveUI and DeactiveUI set the flag before calling
 * their hooks, and Dispose clears it without calling _OnDeactived.
 */
using UnityEngine;

public abstract class AbstractUIBase:AbstractDisplayBase
{
	protected bool _isActived;

	public virtual void Dispose()
	{
		_isActived = false;
	}

	protected virtual void _OnActived(){}

	protected virtual void _OnDeactived(){}

	public void ActiveUI()
	{
		_isActived = true;
		_OnActived();
	}

	public void DeactiveUI()
	{
		_isActived = false;
		_OnDeactived();
	}

	public bool IsActived
	{
		get	{	return _isActived;	}
	}

}
