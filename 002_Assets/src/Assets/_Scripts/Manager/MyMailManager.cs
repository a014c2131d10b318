/*
 * Holds the player's mailbox as MailItem wrappers and a single unread flag. InitMailList replaces
 * the list with server data and AddMail appends one mail. The read and attachment-fetch handlers
 * update the matching mail, may remove it, and then rescan for unread mail. When the flag flips, a
 * Mailbox track point is queued, and InitTrackDetector registers HasMailUnread so the track point
 * manager can query it.
 */
using System;
using System.Collections.Generic;

using Misc.Core;
using proto;
using GameEvents;
using QTimer = Misc.Core.QTimer<string>; // make alias for generic type to separate namspace

public class MyMailManager : mySingleton<MyMailManager> 
{
	private bool _new_mail_contains = false;
	private readonly List<MailItem> _mailList = new List<MailItem>();
	private bool _sorting_dirty = false;

	public void InitMailList(List<t_mail_one> list)
	{
		_sorting_dirty = true;
		_mailList.Clear();
		foreach(t_mail_one mail in list)
		{
			MailItem item = new MailItem();
			item.content = mail;
			_mailList.Add(item);
		}
		CheckNewMail();
	}

    public void AddMail(t_mail_one mail)
    {
        // The flag is raised without looking at the new mail's is_read value.
        SetNewMailContains(true);
        _sorting_dirty = true;
        MailItem item = new MailItem();
        item.content = mail;
        _mailList.Add(item);
    }

	public void CheckNewMail()
	{
		foreach(MailItem mail in _mailList)
		{
			if(mail.content.is_read == 0)
			{
				SetNewMailContains(true);
				return;
			}
		}

		SetNewMailContains(false);
	}

	public void SetNewMailContains(bool value)
	{
		// Only an actual change queues a track point, so repeated calls with the same value queue
		// nothing.
		if(_new_mail_contains != value)
		{
			_new_mail_contains = value;
            MyTrackPointManager.Instance.EnqueueType(TrackPointType.Mailbox);
		}
	}

	public void CheckOnRead(int id, bool remove)
	{
		// The count is read once. The break right after RemoveAt keeps the loop from indexing past
		// the shortened list. If no id matches, nothing is changed, but the rescan below still
		// runs.
		for(int i=0, size=_mailList.Count; i<size; i++)
		{
			MailItem item = _mailList[i];
			if(item.content.id == id)
			{
				item.content.is_read = 1;
				if(remove)
				{
					_mailList.RemoveAt(i);
				}
				break;
			}
		}
		// The rescan turns the flag off once the last unread mail has been read or removed.
		CheckNewMail();
	}

	public void CheckOnFetchAttachments(int id, bool remove)
	{
		for(int i=0, size=_mailList.Count; i<size; i++)
		{
			MailItem item = _mailList[i];
			if(item.content.id == id)
			{
                // This empties the cached nodes and the server goods list and zeroes coin and
                // gold; is_read is left as it was.
                item.ClearAttachments();
				if(remove)
				{
					_mailList.RemoveAt(i);
				}
				break;
			}
		}
		CheckNewMail();
	}

	/// <summary>
	/// Returns the live list, so callers that edit it change the manager's state.
	/// </summary>
	public List<MailItem> GetMailList()
	{
		return _mailList;
	}

    /// <summary>
    /// The parameter is ignored; it exists only to match the detector signature used in
    /// registration.
    /// </summary>
    public bool HasMailUnread(int param = 0)
    {
        return _new_mail_contains;
    }

	#region tracking
    public void InitTrackDetector()
    {
        MyTrackPointManager.Instance.RegisterDetector(TrackPointType.Mailbox, HasMailUnread);
    }
	#endregion
}

public class MailItem : IGridDataHolder
{
	public t_mail_one content;

    private List<GoodsNode> _attachments;

    public DateTime SendDateTime { get { return GameUtility.GetDateTime(content.send_time); } }

    public List<GoodsNode> GetAttachments()
    {
        // The list is built once from mail_goods on first use. After that, only ClearAttachments
        // keeps it in step with content.
        if (_attachments == null)
        {
            _attachments = new List<GoodsNode>();
            foreach (t_mail_goods_one node in content.mail_goods)
            {
                _attachments.Add(new GoodsNode() { TypeId = node.goods_tid, Number = node.goods_num });
            }
        }
        return _attachments;
    }

    public void ClearAttachments()
    {
        if (_attachments != null)
        {
            _attachments.Clear();
        }
        content.mail_goods.Clear();
        content.coin = 0;
        content.gold = 0;
    }

    public bool HasAttachments()
    {
        // Example: gold 0, coin 0 and two goods entries gives true. After ClearAttachments all
        // three checks fail, so it gives false.
        return this.content.gold != 0 || this.content.coin != 0 || this.GetAttachments().Count > 0;
    }

    public bool HasRead()
    {
        return this.content.is_read == 1;
    }
}
