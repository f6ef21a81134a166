using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles delete mode for a list of message rows, which are this object's children.
/// StartDeleteButton and CancelPickDeleteAll set each row's toggle. TotalPickedDelete collects the
/// message ids of checked rows into pmid and count, the form GetinfoSocketMess.DeleteMessenger
/// takes.
/// </summary>
public class MessengerSetPerButtonDelete : MonoBehaviour
{
    public GetinfoSocketMess getinfo;
    public int count;
    public long[] pmid = new long[0];

    public void StartDeleteButton(bool pickAll)
    {
        foreach (Transform mess in transform)
        {
            // Hides each row's second Button, inactive ones included, so every row needs at least
            // two buttons.
            mess.GetComponentsInChildren<Button>(true)[1].gameObject.SetActive(false);
            mess.GetComponentInChildren<Toggle>().isOn = pickAll;
        }
    }

    public void CancelPickDeleteAll()
    {
        foreach (Transform mess in transform)
        {
            mess.GetComponentInChildren<Toggle>().isOn = false;
        }
    }

    public void TotalPickedDelete()
    {
        List<long> picked = new List<long>();
        foreach (Transform mess in transform)
        {
            if (mess.GetComponentInChildren<Toggle>().isOn)
            {
                // The first run of digits in the row name indexes getinfo.ids, so a row named
                // "Mess3" yields ids[3]. A name with no digits makes int.Parse throw.
                picked.Add(getinfo.ids[int.Parse(Regex.Match(mess.name, @"\d+").Value)]);
            }
        }
        count = picked.Count;
        pmid = picked.ToArray();
    }
}
