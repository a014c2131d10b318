/*
 * Keeps a list of UIBase panels parented under this layer, ordered by their Index. Add and
 * RemoveFromList only mark the list dirty. The next GetTop, GetBottom or GetUIList call sorts the
 * list once and deactivates every active panel except the last one. RemoveAll calls DestroyUI on
 * every panel. RemoveOnSceneLoading disposes only the panels flagged DisposeWhenLevelLoading and
 * deactivates the rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class UILayer : MonoBehaviour {

    private readonly List<UIBase> _pool = new List<UIBase>();
    /// <summary>
    /// Set by every change to _pool and cleared by Sort, so repeated reads skip both the sort and
    /// the deactivation pass.
    /// </summary>
    private bool _sortingDirty = true;
	
    public void Add(UIBase ui) {
        ui.transform.parent = transform;
        // Zeroes x and y but keeps the panel's own z; the same panel can be added twice, since
        // nothing checks for duplicates.
        ui.transform.localPosition = new Vector3(0, 0, ui.transform.localPosition.z);
        _pool.Add(ui);
		_sortingDirty = true;
    }

    public void RemoveFromList(UIBase ui) {
        if (_pool.Contains(ui)) {
            _pool.Remove(ui);
			_sortingDirty = true;
        }
    }

    public int NumUI {
        get {
            return _pool.Count;
        }
    }

    public UIBase GetTop() {
        Sort();
        int len = _pool.Count;
        if (len > 0) {
            // Returns the last entry after the descending sort, which is the lowest Index; indices
            // 3, 1, 2 sort to 3, 2, 1, so Index 1 is returned.
            return _pool[_pool.Count - 1];
        }
        return null;
    }
	
	private void Sort() {
		if (_sortingDirty) {
			_pool.Sort(ComparisonFunc);
            int len = _pool.Count;
            // Starts at len - 2, so the panel that GetTop returns stays active.
            for (int i = len - 2; i >= 0; --i) {
                UIBase item = _pool[i];
                if (item.IsActived) {
                    item.DeactiveUI();
                }
            }
			_sortingDirty = false;
		}
	}
	
    public UIBase GetBottom() {
        Sort();
        if (_pool.Count > 0) {
            return _pool[0];
        }
        return null;
    }

	/// <summary>
	/// Sorts by Index, highest first; List.Sort is not stable, so panels with equal Index may swap
	/// places.
	/// </summary>
	private int ComparisonFunc(UIBase x, UIBase y)
	{
		return (int)y.Index - (int)x.Index;
	}
	
    public UIBase[] GetUIList() {
        Sort();
        return _pool.ToArray();
    }

    public UIBase GetUIByName(UIConfig name) {
        UIBase ui = null;
        foreach (UIBase c in _pool) {
            if (c.Name == name) {
                ui = c;
                break;
            }
        }
        return ui;
    }

    public void RemoveAll() {
        foreach (UIBase ui in _pool) {
            ui.DestroyUI();
        }
        _sortingDirty = true;
        _pool.Clear();
    }

    private List<UIBase> _removed = new List<UIBase>();
    public void RemoveOnSceneLoading() {
        // Flagged panels are collected first and removed in a second pass, because removing from
        // _pool while enumerating it would throw.
        IEnumerator<UIBase> enumerator = _pool.GetEnumerator();
        _removed.Clear();
        while (enumerator.MoveNext()) {
            if (enumerator.Current.DisposeWhenLevelLoading) {
                _removed.Add(enumerator.Current);
            } else if (enumerator.Current.IsActived) {
                enumerator.Current.DeactiveUI();
            }
        }

        enumerator = _removed.GetEnumerator();
        while (enumerator.MoveNext()) {
            _pool.Remove(enumerator.Current);
            enumerator.Current.Dispose();
			Destroy(enumerator.Current.gameObject);
        }  

        _sortingDirty = true;
    }
}
