/*
 * Reveals groups of hidden child items when a matching trigger ID is broadcast. On enable it
 * indexes each child TriggerDisplayItem by ID and then by ItemID, hides them and subscribes to the
 * event. On disable it unsubscribes, so broadcasts sent while it is disabled are missed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TriggerDisplayGroup : MonoBehaviour
{
    /// <summary>
    /// Keeps the listener from being added or removed twice.
    /// </summary>
    private bool _bInitListener;

    private Dictionary<int, Dictionary<int, TriggerDisplayItem>> _dictTriggerDisplay = new Dictionary<int, Dictionary<int, TriggerDisplayItem>>();

    void OnEnable()
    {
        InitData();
        AddListener();
    }

    void OnDisable()
    {
        RemoveListener();
    }

    void InitData()
    {
        _dictTriggerDisplay.Clear();
        int nCount = transform.childCount;
        for (int i = 0; i < nCount; ++i)
        {
            Transform item = transform.GetChild(i);
            if (item != null)
            {
                TriggerDisplayItem cell = item.GetComponent<TriggerDisplayItem>();
                if (cell != null)
                {
                    // When an ID and ItemID pair repeats, the first child is kept, but every
                    // indexed child is still hidden below.
                    if (_dictTriggerDisplay.ContainsKey(cell.ID))
                    {
                        if (!_dictTriggerDisplay[cell.ID].ContainsKey(cell.ItemID))
                        {
                            _dictTriggerDisplay[cell.ID].Add(cell.ItemID, cell);
                        }
                    }
                    else
                    {
                        Dictionary<int, TriggerDisplayItem> dictTemp = new Dictionary<int, TriggerDisplayItem>();
                        dictTemp.Add(cell.ItemID, cell);
                        _dictTriggerDisplay.Add(cell.ID, dictTemp);
                    }
                    cell.gameObject.SetActive(false);
                }
            }
        }
    }

    void AddListener()
    {
        if (_bInitListener)
        {
            return;
        }
        _bInitListener = true;
        Messenger.AddListener<int>(Display, SystemEventType.EN_TRIGGERDISPLAY);
    }

    void RemoveListener()
    {
        if (!_bInitListener)
        {
            return;
        }
        _bInitListener = false;
        Messenger.RemoveListener<int>(Display, SystemEventType.EN_TRIGGERDISPLAY);
    }

    void Display(int nID)
    {
        // Each broadcast starts its own coroutine, so repeated broadcasts run side by side.
        StartCoroutine(DisplayDelay(nID));
    }

    IEnumerator DisplayDelay(int nID)
    {
        if (_dictTriggerDisplay.ContainsKey(nID))
        {
            Dictionary<int, TriggerDisplayItem> dict = _dictTriggerDisplay[nID];
            int nCount = dict.Count;
            // ItemIDs are looked up as 1 through Count, so they must run from 1 without gaps; with
            // ItemIDs 1, 2 and 4, Count is 3 and item 4 never appears.
            for (int i = 1; i <= nCount; ++i)
            {
                if (dict.ContainsKey(i))
                {
                    // Each wait starts only after the previous item has shown, so the delays add
                    // up: with the default 0.2 s, items appear at 0.2 s, 0.4 s and 0.6 s.
                    yield return new WaitForSeconds(dict[i].WaitForTime);
                    dict[i].Display(null);
                }
            }
        }
    }
}
